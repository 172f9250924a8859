/*
 * Contract for comparing two SX file data sets, giving the hlc base differences and the results
 * for the cod and par file sets.
 */
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Api
{
    /// <summary>
    /// Compares two SXA files.
    /// </summary>
    public interface ISxaFilesComparer
    {
        ISxaFileCompareResult Compare(ISxFileData sourceSxa, ISxFileData targetSxa);
    }
}
