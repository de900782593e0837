/*
 * Maintains the team list in LocalStorage.Team and a lazily created flag derived from it that is
 * true while the list holds fewer than five ids.
 */
using System.Collections.Generic;
using ui.x.prop;

namespace system.storage
{
    public static class TeamManager
    {
        private static Prop<bool> _teamNotFull;

        public static Prop<bool> TeamNotFull
        {
            get
            {
                return _teamNotFull ?? (_teamNotFull = LocalStorage.Team.Map(v => v.Count < 5));
            }
        }

        /// <summary>
        /// Adds or removes typeId only when membership changes, then writes the list back. A fifth
        /// id gives a count of 5, which the Map predicate reads as full.
        /// </summary>
        public static void SetInTeamValue(int typeId, bool inTeam)
        {
            var old = LocalStorage.Team.Get();
            var wasInTeam = old.Contains(typeId);
            var needAdd = inTeam && !wasInTeam;
            var needRemove = !inTeam && wasInTeam;
            if (needAdd)
            {
                old.Add(typeId);
            }
            else if (needRemove)
            {
                old.Remove(typeId);
            }
            Assert.True(old.Count < 6, "old.Count < 6");
            LocalStorage.Team.Set(old);
        }
    }
}
