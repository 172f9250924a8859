namespace Telririo.Tools.sX.Comparer.Comparison.Result.Api.FileInfo;

/// <summary>
/// A file found on one side of the comparison only.
/// </summary>
public interface IUniqueFileInfo
{
    string FileName { get; }
}
