/*
 * Contract for producing a printout of a PrintModel at a target file path.
 */
using Telririo.Tools.sX.Comparer.Printing.Model;

namespace Telririo.Tools.sX.Comparer.Printing.Handler
{
    public interface IPrintHandler
    {
        void PerformPrintout(string targetFilePath, PrintModel printModel);
    }
}
