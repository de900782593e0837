/*
 * Random selection helpers for query results. They draw on the seeded generator of
 * Context.Instance, so picks repeat for the same seed.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using coregame.engine.ctx;

namespace coregame.engine.clinq {
    public static class Picker {
        [CanBeNull]
        public static T TakeRandom<T>(this List<T> items) {
            // An empty list gives the type's default, which is null for map objects.
            return items.Count > 0 ? Context.Instance.RandomItem(items) : default(T);
        }
        
        /// <summary>
        /// Removes each picked item from the given list, so no item is picked twice. Asking for 5
        /// from 3 items returns all 3 and empties the list.
        /// </summary>
        public static List<T> TakeRandom<T>(this List<T> items, int count) {
            List<T> result = new List<T>();

            for (int i = 0; i < count; i++) {
                if (items.Count == 0)
                    break;

                int j = Context.Instance.RandomInt(items.Count);

                result.Add(items[j]);

                items.RemoveAt(j);
            }

            return result;
        }
    }
}
