/*
 * Contract for writing a sequence of printable report elements, such as headers, categories and
 * tables, into a printing document.
 */
using System.Collections.Generic;
using Telririo.Common.PrintingX.Document;
using Telririo.Tools.sX.Comparer.Printing.Model.Report;

namespace Telririo.Tools.sX.Comparer.Printing.Printers
{
    public interface IChangesDetailPrinter
    {
        void Print(IPrintingDocument printingDocument, IEnumerable<IPrintableElement> printElements);
    }
}
