/*
 * Maps each XMLUnit comparison type to this program's ComparisonType by matching enum member names
 * without regard to case. The table is built once, on first use of Instance, and only read after
 * that. A name with no counterpart in the other enum is left out, and looking it up throws.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Telririo.Tools.sX.Comparer.Comparison.Result.Api;

namespace Telririo.Tools.sX.Comparer.Comparison.Cache
{
    public class ComparisonTypeCache
    {
        /// <summary>
        /// Lazy defers the constructor until Instance is first read, and runs it only once even if
        /// several threads ask at the same time.
        /// </summary>
        private static readonly Lazy<ComparisonTypeCache> _instance = new Lazy<ComparisonTypeCache>(() => new ComparisonTypeCache());

        public static ComparisonTypeCache Instance => _instance.Value;
        
        private readonly Dictionary<Org.XmlUnit.Diff.ComparisonType, ComparisonType> _comparisonTypeCache = new Dictionary<Org.XmlUnit.Diff.ComparisonType, ComparisonType>();

         private ComparisonTypeCache()
        {
            // Keys are lowercased names, so members spelled with different casing in the two enums
            // still pair up.
            var xmlUnitComparisonTypes = Enum.GetValues(typeof(Org.XmlUnit.Diff.ComparisonType)).Cast<Org.XmlUnit.Diff.ComparisonType>().ToDictionary(compareType => compareType.ToString().ToLower(), compareType => compareType);
            var comparisonTypes = Enum.GetValues(typeof(ComparisonType)).Cast<ComparisonType>().ToDictionary(compareType => compareType.ToString().ToLower(), compareType => compareType);

            foreach (var comparisonType in comparisonTypes)
            {
                if (xmlUnitComparisonTypes.TryGetValue(comparisonType.Key, out var xmlUnitType))
                {
                    _comparisonTypeCache.Add(xmlUnitType, comparisonType.Value);
                }
            }
        }

        public ComparisonType GetComparisonType(Org.XmlUnit.Diff.ComparisonType xmlUnitComparisonType)
        {
            if (_comparisonTypeCache.TryGetValue(xmlUnitComparisonType, out var newType))
            {
                return newType;
            }

            // Reached for any XMLUnit type whose name has no match in ComparisonType.
            throw new ArgumentException($"Not found corresponding comparison type for type: {xmlUnitComparisonType}");
        }
    }
}
