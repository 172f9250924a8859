using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Api
{
    /// <summary>
    /// Compares the content of the files it can compare.
    /// </summary>
    public interface IFileComparer
    {
        bool CanCompare<T>(T source, T target) where T : IFileInfo;

        IEnumerable<ICompareResult> Compare<T>(T source, T target) where T : IFileInfo;
    }
}
