/*
 * Enumeration helpers: an empty sequence, a deferred per-item action and eager loops with and
 * without a zero-based index.
 */
using System;
using System.Collections.Generic;

namespace DRATEREX.IAP.Promises
{
    public static class EnumerableExt
    {
        public static IEnumerable<T> Empty<T>() => new T[0];

        /// <summary>
        /// Deferred: fn runs only while the result is enumerated, once per item on each
        /// enumeration, before that item is yielded.
        /// </summary>
        public static IEnumerable<T> LazyEach<T>(this IEnumerable<T> source, Action<T> fn)
        {
            foreach (var item in source)
            {
                fn(item);
                yield return item;
            }
        }

        public static void Each<T>(this IEnumerable<T> source, Action<T> fn)
        {
            foreach (var item in source)
                fn(item);
        }

        public static void Each<T>(this IEnumerable<T> source, Action<T, int> fn)
        {
            // The first item gets index 0.
            var index = 0;

            foreach (var item in source)
            {
                fn(item, index);
                index++;
            }
        }
    }
}
