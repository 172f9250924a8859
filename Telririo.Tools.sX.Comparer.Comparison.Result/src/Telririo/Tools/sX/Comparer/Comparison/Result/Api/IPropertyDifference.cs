using System.Reflection;

namespace Telririo.Tools.sX.Comparer.Comparison.Result.Api;

/// <summary>
/// A property whose value differs between source and target.
/// </summary>
public interface IPropertyDifference : ICompareResult
{
    PropertyInfo PropertyInfo { get; }
    object SourceValue { get; }
    object TargetValue { get; }
}
