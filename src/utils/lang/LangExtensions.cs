using System.Collections.Generic;
using System.Linq;

namespace utils.lang
{
    public static class LangExtensions
    {
        public delegate TResult Func<in T1, in T2, in T3, in T4, in T5, out TResult>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5);

        public delegate TResult Func<in T1, in T2, in T3, in T4, in T5, in T6, out TResult>(T1 a1, T2 a2, T3 a3, T4 a4, T5 a5, T6 a6);

        /// <summary>
        /// A null key returns def without calling TryGetValue, which throws on a null key for
        /// Dictionary.
        /// </summary>
        public static TV GetOrDefault<TK, TV>(this IDictionary<TK, TV> dict, TK key, TV def = default(TV))
        {
            TV value;
            return key != null && dict.TryGetValue(key, out value) ? value : def;
        }

        public static TV GetOrNull<TK, TV>(this IDictionary<TK, TV> dict, TK key) where TV : class
        {
            TV value;
            return key != null && dict.TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// Evaluates eagerly into a new list, unlike StreamUtils.Filter, which is lazy.
        /// </summary>
        public static List<T> Filter<T>(this IEnumerable<T> source, System.Func<T, bool> predicate)
        {
            return source.Where(predicate).ToList();
        }

        public static List<T> FilterNot<T>(this IEnumerable<T> source, System.Func<T, bool> predicate)
        {
            return source.Where(e => !predicate(e)).ToList();
        }

        /// <summary>
        /// Not an extension method, so it never competes with LINQ's Concat. It returns a new list
        /// and leaves both inputs unchanged. A null argument throws.
        /// </summary>
        public static List<T> Concat<T>(List<T> first, List<T> second)
        {
            var result = new List<T>(first);
            result.AddRange(second);
            return result;
        }
    }
}
