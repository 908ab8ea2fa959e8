/*
 * Small LINQ-style helpers: an empty sequence, and running an action on each element either lazily
 * while yielding it or eagerly, optionally with its position.
 */
using System;
using System.Collections.Generic;

namespace ZenvoRix.Promises
{
    public static class EnumerableExt
    {
        public static IEnumerable<T> Empty<T>()
        {
            return new T[0];
        }

        /// <summary>
        /// Deferred: fn runs for each item only as it is enumerated, again on every re-enumeration.
        /// </summary>
        public static IEnumerable<T> LazyEach<T>(this IEnumerable<T> source, Action<T> fn)
        {
            foreach (T item in source)
            {
                fn(item);
                yield return item;
            }
        }

        public static void Each<T>(this IEnumerable<T> source, Action<T> fn)
        {
            foreach (T item in source)
            {
                fn(item);
            }
        }

        public static void Each<T>(this IEnumerable<T> source, Action<T, int> fn)
        {
            int index = 0;
            foreach (T item in source)
            {
                // Index starts at 0 and follows enumeration order.
                fn(item, index);
                index++;
            }
        }
    }
}
