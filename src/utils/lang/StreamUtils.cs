using System.Collections.Generic;

namespace utils.lang
{
    public static class StreamUtils
    {
        /// <summary>
        /// Lazy: the predicate runs only during enumeration, and again on each new enumeration.
        /// </summary>
        public static IEnumerable<T> Filter<T>(IEnumerable<T> source, System.Func<T, bool> predicate)
        {
            foreach (var e in source)
            {
                if (predicate(e))
                    yield return e;
            }
        }
    }
}
