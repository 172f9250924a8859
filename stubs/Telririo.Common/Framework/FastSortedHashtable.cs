// Stand-in for the maker's shared library (Telririo.Shared.FastData): a sorted table of keys and values.
using System.Collections.Generic;

namespace Telririo.Shared.FastData
{
    public class FastSortedHashtable<TKey, TValue> : SortedDictionary<TKey, TValue>
    {
    }
}
