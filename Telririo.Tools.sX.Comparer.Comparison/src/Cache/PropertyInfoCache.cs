/*
 * Finds the public properties of a type that carry a given attribute. The answer is remembered for
 * each pair of object type and attribute type, so reflection runs once per pair.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Telririo.Tools.sX.Comparer.Comparison.Cache
{
    public sealed class PropertyInfoCache
    {
        private static readonly Lazy<PropertyInfoCache> _instance = new Lazy<PropertyInfoCache>(() => new PropertyInfoCache());

        public static PropertyInfoCache Instance => _instance.Value;

        private readonly Dictionary<(Type objectType, Type attributeType), IReadOnlyCollection<PropertyInfo>> _propsWithAttributeCache
            = new Dictionary<(Type objectType, Type attributeType), IReadOnlyCollection<PropertyInfo>>();

        private PropertyInfoCache()
        {
        }

        public IReadOnlyCollection<PropertyInfo> GetPropertiesWithAttribute(Type objectType, Type attributeType)
        {
            var key = (objectType, attributeType);
            if (_propsWithAttributeCache.TryGetValue(key, out var propertyInfos))
            {
                return propertyInfos;
            }

            // Only attributes whose runtime type is exactly attributeType count, so a subclass of
            // it does not match. Attributes inherited from a base property are not read, and an
            // empty result is cached too.
            var result = objectType.GetProperties()
                                   .Where(prop => prop.GetCustomAttributes(false).Any(attr => attr.GetType() == attributeType))
                                   .ToList();
            _propsWithAttributeCache[key] = result;
            return result;
        }
    }
}
