/*
 * Contract for writing a PrintModel's main page into a printing document.
 */
using Telririo.Common.PrintingX.Document;
using Telririo.Tools.sX.Comparer.Printing.Model;

namespace Telririo.Tools.sX.Comparer.Printing.Printers
{
    public interface IMainPagePrinter
    {
        void Print(IPrintingDocument printingDocument, PrintModel printModel);
    }
}
