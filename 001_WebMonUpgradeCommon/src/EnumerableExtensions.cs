/*
 * LINQ-style helpers for sequences and dictionaries. AddOne is an iterator method, so nothing runs
 * until its result is enumerated; ForEach runs its action on every item at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;

namespace WebMon.Upgrade.Common
{
    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static IEnumerable<T> AddOne<T>(this IEnumerable<T> source, T itemToAdd)
        {
            foreach (T item in source)
            {
                yield return item;
            }

            yield return itemToAdd;
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Narrows source down to item. If item is null or default, source is returned unchanged.
        /// If source is null or empty, the result is just item; otherwise it is the intersection
        /// with item, or a single default when item is absent. For example, {1,2,3} with 2 gives
        /// {2}, with 5 gives {0}, and with 0 gives {1,2,3}.
        /// </summary>
        public static IEnumerable<T> IntersectOneExceptDefault<T>(this IEnumerable<T> source, T item)
        {
            if (item != null && !item.Equals(default(T)))
            {
                if (source.IsNullOrEmpty())
                {
                    source = new T[] { item };
                }
                else
                {
                    source = source.Intersect(new T[] { item });

                    if (source.IsNullOrEmpty())
                    {
                        source = new T[] { default(T) };
                    }
                }
            }

            return source;
        }

        /// <summary>
        /// Dictonary extension method to add a range of keys and values
        /// </summary>
        /// <typeparam name="TKey">Key type.</typeparam>
        /// <typeparam name="TValue">Value type.</typeparam>
        /// <param name="destination">Destination dictionary.</param>
        /// <param name="source">Source dictionary.</param>
        public static void AddRange<TKey, TValue>
            (this IDictionary<TKey, TValue> destination, IDictionary<TKey, TValue> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException(
                    "The source dictionary whose elements are to be added is null"
                    );
            }

            // Entries are added one by one. When a duplicate key throws DuplicateKeyException, the
            // entries added before it stay in destination.
            foreach (var elem in source)
            {
                if (!destination.ContainsKey(elem.Key))
                {
                    destination.Add(elem.Key, elem.Value);
                }
                else
                {
                    throw new DuplicateKeyException(
                        elem.Key, 
                        "The key already exists in the destination dictionary"
                        );
                }
            }
        }
    }
}
