/*
 * Immutable holder for one file name, used to list files that are present on only one compared
 * side.
 */
using Telririo.Tools.sX.Comparer.Comparison.Result.Api.FileInfo;

namespace Telririo.Tools.sX.Comparer.Comparison.Result.FileInfo;

public class UniqueFileInfo : IUniqueFileInfo
{
    public string FileName { get; }
    
    public UniqueFileInfo(string fileName)
    {
        FileName = fileName;
    }
}
