using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.CompareModel;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Api
{
    /// <summary>
    /// Compares two files by their file information.
    /// </summary>
    public interface IFileInfoComparer
    {
        IEnumerable<ICompareResult> Compare(IFileInfo source, IFileInfo target);
    }
}
