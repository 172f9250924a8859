/*
 * Treats every property as comparable. Equality is decided by null checks and then the source
 * value's Equals, so two nulls match and a single null never does.
 */
using System.Reflection;
using Telririo.Tools.sX.Comparer.Comparison.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers
{
    public class DefaultValuesComparer : IValuesComparer
    {
        public bool CanCompareProperty(PropertyInfo propertyInfo)
        {
            return true;
        }

        public bool AreEqual(object sourceValue, object targetValue)
        {
            if (sourceValue == null && targetValue == null)
            {
                return true;
            }

            if (sourceValue == null)
            {
                return false;
            }

            if (targetValue == null)
            {
                return false;
            }

            // Both values are non-null here, and the source value's own Equals decides. A boxed 3
            // against a boxed 3 is equal because Int32.Equals compares content.
            return sourceValue.Equals(targetValue);
        }
    }
}
