// Stand-in for the maker's base library (Telririo.Framework): enumerable helpers.
using System;
using System.Collections.Generic;

namespace Telririo.Framework.EnumerableExtensions
{
    public static class EnumerableExtensionMethods
    {
        /// <summary>
        /// The items with a new separator between each two of them.
        /// </summary>
        public static IEnumerable<T> Interspace<T>(this IEnumerable<T> source, Func<T> separatorFactory)
        {
            var first = true;
            foreach (var item in source)
            {
                if (!first)
                {
                    yield return separatorFactory();
                }

                first = false;
                yield return item;
            }
        }

        /// <summary>
        /// The items in consecutive lists of the given size; the last may be shorter.
        /// </summary>
        public static IEnumerable<IList<T>> Partition<T>(this IEnumerable<T> source, int size)
        {
            var part = new List<T>(size);
            foreach (var item in source)
            {
                part.Add(item);
                if (part.Count == size)
                {
                    yield return part;
                    part = new List<T>(size);
                }
            }

            if (part.Count > 0)
            {
                yield return part;
            }
        }

        /// <summary>
        /// Runs the action on each item and the in-between action between each two of them.
        /// </summary>
        public static void ForEachWithInBetweenAction<T>(this IEnumerable<T> source, Action<T> action, Action inBetweenAction)
        {
            var first = true;
            foreach (var item in source)
            {
                if (!first)
                {
                    inBetweenAction();
                }

                first = false;
                action(item);
            }
        }
    }
}
