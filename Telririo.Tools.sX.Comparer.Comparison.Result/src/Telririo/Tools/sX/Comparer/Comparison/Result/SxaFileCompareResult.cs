using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using System.Collections.Generic;
using System.Linq;

namespace Telririo.Tools.sX.Comparer.Comparison.Result;

/// <inheritdoc/>
public class SxaFileCompareResult : ISxaFileCompareResult
{
    /// <inheritdoc/>
    public bool HasDifferences => HlcBaseCompareResult.Any() 
        || CodFilesCompareResult.HasCompareResult 
        || ParFilesCompareResult.HasCompareResult;
    /// <inheritdoc/>
    public IReadOnlyCollection<IXmlDifference> HlcBaseCompareResult { get; init; } = new List<IXmlDifference>();
    /// <inheritdoc/>
    public IFilesCompareResult CodFilesCompareResult { get; init; } = new FilesCompareResult();
    /// <inheritdoc/>
    public IFilesCompareResult ParFilesCompareResult { get; init; } = new FilesCompareResult();
}
