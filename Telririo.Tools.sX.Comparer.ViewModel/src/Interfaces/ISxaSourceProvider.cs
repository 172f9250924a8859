/*
 * Supplies an ISxaSource instance to callers that need one.
 */
using Telririo.Tools.sX.Comparer.CompareModel.Converter.Model.SxaSource;

namespace Telririo.Tools.sX.Comparer.ViewModel.Interfaces
{
    public interface ISxaSourceProvider
    {
        ISxaSource GetSxaSource();
    }
}
