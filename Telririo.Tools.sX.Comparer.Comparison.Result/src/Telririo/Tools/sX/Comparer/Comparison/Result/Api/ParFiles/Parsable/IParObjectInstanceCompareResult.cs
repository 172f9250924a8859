namespace Telririo.Tools.sX.Comparer.Comparison.Result.Api.ParFiles.Parsable;

/// <summary>
/// The result of comparing one instance of a par object.
/// </summary>
public interface IParObjectInstanceCompareResult : ICompareResult
{
    bool IsDifferent { get; }
    string ObjectName { get; }
    int InstanceNumber { get; }
}
