/*
 * Collects one file-set comparison: result collections keyed by file, plus the files found only in
 * the source or only in the target. Both flags are computed on each read, so they reflect later
 * dictionary additions or reassigned lists.
 */
using System.Collections.Generic;
using System.Linq;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api.FileInfo;

namespace Telririo.Tools.sX.Comparer.Comparison.Result;

public class FilesCompareResult : IFilesCompareResult
{
    /// <summary>
    /// An entry with an empty collection does not count, so one key mapped to an empty list with no
    /// unmatched files gives false.
    /// </summary>
    public bool HasCompareResult => CompareResultsByFile.Values.Any(val => val.Any()) 
    || FilesOnlyInSource.Any() 
    || FilesOnlyInTarget.Any();

    /// <summary>
    /// Counts any entry, even one with empty results, so that same example gives true here.
    /// </summary>
    public bool AnyFilesWereCompared => CompareResultsByFile.Values.Any() 
    || FilesOnlyInSource.Any() 
    || FilesOnlyInTarget.Any();

    public IReadOnlyCollection<IUniqueFileInfo> FilesOnlyInSource { get; set; } = new List<IUniqueFileInfo>();
    public IReadOnlyCollection<IUniqueFileInfo> FilesOnlyInTarget { get; set; } = new List<IUniqueFileInfo>();
    public IDictionary<string, IReadOnlyCollection<ICompareResult>> CompareResultsByFile { get; } =  new Dictionary<string, IReadOnlyCollection<ICompareResult>>();
}
