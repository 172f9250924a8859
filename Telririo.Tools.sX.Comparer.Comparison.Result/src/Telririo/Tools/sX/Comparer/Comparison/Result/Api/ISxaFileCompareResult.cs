using System.Collections.Generic;

namespace Telririo.Tools.sX.Comparer.Comparison.Result.Api;

/// <summary>
/// The result of comparing two SXA files.
/// </summary>
public interface ISxaFileCompareResult
{
    /// <summary>
    /// True when the hlc base or any file differs.
    /// </summary>
    bool HasDifferences { get; }
    IReadOnlyCollection<IXmlDifference> HlcBaseCompareResult { get; }
    IFilesCompareResult CodFilesCompareResult { get; }
    IFilesCompareResult ParFilesCompareResult { get; }
}
