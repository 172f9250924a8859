/*
 * Compares two objects of the same static type property by property, using the properties that
 * PropertyInfoCache returns for typeof(T) with ComparableAttribute. Each property must have a
 * simple type as TypeHelper defines it. A value comparer is picked per property from
 * ValuesComparers, falling back to DefaultValuesComparer, and a PropertyDifference is yielded for
 * each unequal pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Telririo.Tools.sX.Comparer.CompareModel.Attributes;
using Telririo.Tools.sX.Comparer.Comparison.Api;
using Telririo.Tools.sX.Comparer.Comparison.Cache;
using Telririo.Tools.sX.Comparer.Comparison.Result;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Comparers
{
    public class PropertiesComparer : IPropertiesComparer
    {
        public ICollection<IValuesComparer> ValuesComparers { get; } = new List<IValuesComparer>();

        private readonly IValuesComparer _defaultValuesComparer = new DefaultValuesComparer();

        /// <summary>
        /// This runs as an iterator, so nothing is checked until enumeration. Differences for
        /// properties before a non-simple one are yielded before the NotSupportedException is
        /// thrown.
        /// </summary>
        public IEnumerable<IPropertyDifference> Compare<T>(T sourceObject, T targetObject)
        {
            var comparableProperties = GetComparableProperties<T>();

            foreach (var comparableProperty in comparableProperties)
            {
                if (!IsSimpleType(comparableProperty))
                {
                    throw new NotSupportedException("Only simple type properties are comparable");
                }

                // The first registered comparer that accepts the property wins.
                // DefaultValuesComparer accepts everything, so it is used only when no registered
                // comparer accepts.
                var valuesComparer =
                    ValuesComparers.FirstOrDefault(comparer => comparer.CanCompareProperty(comparableProperty));

                if (valuesComparer == null)
                {
                    valuesComparer = _defaultValuesComparer;
                }

                var sourceValue = comparableProperty.GetValue(sourceObject);
                var targetValue = comparableProperty.GetValue(targetObject);
			
                if (!valuesComparer.AreEqual(sourceValue, targetValue))
                {
                    yield return new PropertyDifference(comparableProperty, sourceValue, targetValue);
                }
            }
        }

        private static bool IsSimpleType(PropertyInfo comparableProp)
        {
            return IsSimpleType(comparableProp.PropertyType);
        }

        private static bool IsSimpleType(Type type)
        {
            return TypeHelper.IsSimpleType(type);
        }

        private static IReadOnlyCollection<PropertyInfo> GetComparableProperties<T>()
        {
            return
                PropertyInfoCache.Instance.GetPropertiesWithAttribute(typeof(T), typeof(ComparableAttribute));
        }
    }
}
