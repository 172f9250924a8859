/*
 * Maps an XMLUnit comparison type to the project's ComparisonType through the shared
 * ComparisonTypeCache. The alias keeps the two same-named enums apart.
 */
using Telririo.Tools.sX.Comparer.Comparison.Cache;
using ComparisonType = Telririo.Tools.sX.Comparer.Comparison.Result.Api.ComparisonType;

namespace Telririo.Tools.sX.Comparer.Comparison.Extensions
{
    public static class ComparisonTypeExtensions
    {
        public static ComparisonType ToComparisonType(this Org.XmlUnit.Diff.ComparisonType xmlUnitComparisonType)
        {
            return ComparisonTypeCache.Instance.GetComparisonType(xmlUnitComparisonType);
        }
    }
}
