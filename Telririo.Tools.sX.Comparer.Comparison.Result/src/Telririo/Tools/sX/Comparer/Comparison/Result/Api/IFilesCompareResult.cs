/*
 * Describes the outcome of comparing two file sets: the files found on only one side, flags for
 * whether any comparison took place, and the results for each compared file keyed by a string.
 */
using System.Collections.Generic;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api.FileInfo;

namespace Telririo.Tools.sX.Comparer.Comparison.Result.Api;

/// <summary>
/// The result of comparing two sets of files.
/// </summary>
public interface IFilesCompareResult
{
    bool HasCompareResult { get; }
    bool AnyFilesWereCompared { get; }
    IReadOnlyCollection<IUniqueFileInfo> FilesOnlyInSource { get; }
    IReadOnlyCollection<IUniqueFileInfo> FilesOnlyInTarget { get; }
    IDictionary<string, IReadOnlyCollection<ICompareResult>> CompareResultsByFile { get; }
}
