/*
 * Builds the list of unlocked journal entries from the root journal data and the ids and dates
 * already kept in local storage. Init publishes the stored entries at once, then watches the
 * requirements of each item not yet unlocked. When an item's requirements are first met, it is
 * stamped with the current date, saved to storage and appended to JournalEvents, and the journal
 * marker is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using state;
using state.checker;
using ui.x.prop;
using utils.lang;

namespace ui.layout.windows.journal
{
    public static class JournalManager
    {
        /// <summary>
        /// Pairs of display date and journal item, in stored order, with later unlocks appended at
        /// the end.
        /// </summary>
        public static readonly AVar<List<Pair<string, library.root.rootJournal.JournalItem>>>
            JournalEvents = new AVar<List<Pair<string, library.root.rootJournal.JournalItem>>>(null);


        public static void Init(List<library.root.rootJournal.JournalItem> rootJournal)
        {
            var completeCache = new HashSet<int>();
            // Stored list of (journal id, date) pairs; new unlocks are added to it and it is
            // assigned back to storage.
            var existingEntries = system.storage.LocalStorage.Journal;

            // Journal items (by id);
            var normalizedRootJournal = rootJournal
                .GroupBy(e => e.JournalId)
                .ToDictionary(e => e.Key, e => e.First());


            // Check mem
            var actualEntries = new List<Pair<string, library.root.rootJournal.JournalItem>>();
            foreach (var pair in existingEntries)
            {
                // Stored ids absent from the root data are skipped but left in storage. Matched
                // ids are removed from the dictionary, so only items that are still locked get a
                // watcher below.
                if (normalizedRootJournal.ContainsKey(pair.First))
                {
                    actualEntries.Add(new Pair<string, library.root.rootJournal.JournalItem>(
                        pair.Second, normalizedRootJournal[pair.First]));
                    normalizedRootJournal.Remove(pair.First);
                }
            }
            
            JournalEvents.Set(actualEntries);

            foreach (var newEntry in normalizedRootJournal.Values)
            {
                var cond = ReqChecker.CheckOkProp(newEntry.Requirements).Cached((a, b) => a != b)
                    .MapAction(v =>
                    {
                        // completeCache is local to this Init call and keeps an id from being
                        // recorded twice if its condition turns true again.
                        if (v && !completeCache.Contains(newEntry.JournalId))
                        {
                            completeCache.Add(newEntry.JournalId);
                            var date = GetDateForJournal();

                            existingEntries.Add(new Pair<int, string>(newEntry.JournalId, date));
                            system.storage.LocalStorage.Journal = existingEntries;

                            actualEntries.Add(new Pair<string, library.root.rootJournal.JournalItem>(
                                date, newEntry));
                            // The same list instance is mutated and then set again to publish the
                            // added entry.
                            JournalEvents.Set(actualEntries);
                            GameState.MarkerManager.JournalMarker.Set(true);
                        }
                    });

                JournalEvents.DependOn(cond);
            }
        }


        private static string GetDateForJournal()
        {
            var date = DateTime.Now;
            // The year is shifted back by 400 and padded to four digits, and month and day are
            // padded to two, all joined by dots.
            return $"{date.Year - 400:0000}.{date.Month:00}.{date.Day:00}";
        }
    }
}
