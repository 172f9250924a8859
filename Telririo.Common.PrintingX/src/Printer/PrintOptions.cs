/*
 * Carries the page width in inches that PrintDataToDocument passes on to Print.
 */
using Telririo.Common.PrintingX.Document;

namespace Telririo.Common.PrintingX.Printer
{
    public class PrintOptions
    {
        public Inches PageWidth { get; }

        public PrintOptions(Inches pageWidth)
        {
            PageWidth = pageWidth;
        }
    }
}
