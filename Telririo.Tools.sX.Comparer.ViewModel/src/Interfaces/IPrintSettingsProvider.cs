/*
 * Produces print settings for a given print model.
 */
using Telririo.Tools.sX.Comparer.Printing.Model;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    public interface IPrintSettingsProvider
    {
        PrintSettings GetPrintSettings(PrintModel printModel);
    }
}
