/*
 * Reports itself as not empty, yet RetrieveImage always returns null and Dispose does nothing.
 */
using System.Drawing;

namespace Telririo.Common.PrintingX.Model
{
    public class InvalidPrintImageSource : IPrintImageSource
    {
        public bool IsEmpty => false;

        public Image RetrieveImage()
        {
            return null;
        }

        public void Dispose()
        {
        }
    }
}
