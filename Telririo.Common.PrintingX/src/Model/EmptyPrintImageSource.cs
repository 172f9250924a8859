/*
 * A shared singleton that marks a missing image. RetrieveImage throws NotSupportedException, so
 * callers must check IsEmpty before calling it.
 */
using System;
using System.Drawing;

namespace Telririo.Common.PrintingX.Model
{
    public class EmptyPrintImageSource : IPrintImageSource
    {
        private static readonly EmptyPrintImageSource INSTANCE = new EmptyPrintImageSource();
        public static EmptyPrintImageSource EMPTY => INSTANCE;

        public bool IsEmpty => true;

        public Image RetrieveImage()
        {
            throw new NotSupportedException();
        }

        public void Dispose()
        {
        }
    }
}
