/*
 * Immutable record of one reflected property with its source and target values, set only through
 * the constructor; values are held as object, so value types are stored boxed.
 */
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api.ParFiles;
using System.Reflection;

namespace Telririo.Tools.sX.Comparer.Comparison.Result;

public class PropertyDifference : IPropertyDifference
{
    public PropertyInfo PropertyInfo { get; }
    public object SourceValue { get; }
    public object TargetValue { get; }

    public PropertyDifference(PropertyInfo propertyInfo, object sourceValue, object targetValue)
    {
        SourceValue = sourceValue;
        TargetValue = targetValue;
        PropertyInfo = propertyInfo;
    }
}
