/*
 * Chooses speech bubbles for monsters from a config list of entries, each naming monster ids,
 * candidate texts and a duration.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine.ctx;
using coregame.engine.mapobject.mod;
using utils.SimpleJSON;

namespace coregame.engine.dialogue {
    public class BubbleManager {
        #region Private part

        private List<BubblePoolEntry> _entries = new List<BubblePoolEntry>();

        #endregion

        public BubbleManager(JSONNode config) {
            foreach (JSONNode node in config.AsArray) {
                _entries.Add(new BubblePoolEntry(node));
            }
        }
        
        public MBubble MakeBubbleForMonster(int monsterId, Context ctx) {
            
            // Config order matters: the first entry listing the id wins, and an id with no entry
            // gets null.
            var suitableEntry = _entries.FirstOrDefault(e => e.Monsters.Contains(monsterId));

            if (suitableEntry == null) {
                return null;
            }
            
            // The text is drawn with the session's seeded generator.
            return new MBubble(ctx.RandomItem(suitableEntry.Texts), suitableEntry.Duration);
        }
    }
}
