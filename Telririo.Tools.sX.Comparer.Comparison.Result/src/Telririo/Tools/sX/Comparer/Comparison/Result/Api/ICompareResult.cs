namespace Telririo.Tools.sX.Comparer.Comparison.Result.Api;

/// <summary>
/// One result of comparing a file.
/// </summary>
public interface ICompareResult
{
}
