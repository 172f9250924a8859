using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Api
{
    /// <summary>
    /// Compares two sets of files, pairing them by name.
    /// </summary>
    public interface IFilesComparer
    {
        IFilesCompareResult Compare(IReadOnlyCollection<IFileInfo> sourceFiles, IReadOnlyCollection<IFileInfo> targetFiles);
    }
}
