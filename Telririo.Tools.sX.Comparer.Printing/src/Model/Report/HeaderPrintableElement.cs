/*
 * Holds the text both printers insert as a level-3 heading.
 */
namespace Telririo.Tools.sX.Comparer.Printing.Model.Report
{
    public class HeaderPrintableElement : IPrintableElement
    {
        public string Text { get; }

        public HeaderPrintableElement(string text)
        {
            Text = text;
        }
    }
}
