/*
 * Loads leaderboard rows for the rating windows and keeps exactly one result set cached.
 * RefreshData turns the type and period into one cache key. On a hit it pushes the cached rows and
 * the player's place into the two observable values. On a miss it blanks both values, asks the
 * server for a user top (types 0 to 2) or a clan top (type 3), and stores the parsed reply as the
 * new single cache entry. ResetCache makes the next call fetch again.
 */
using System.Collections.Generic;
using ui.layout.windows.clans;
using ui.rpc;
using ui.x.prop;
using utils.lang;
using utils.SimpleJSON;

namespace ui.layout.windows.journal {
    public static class RatingDs {
        private static List<RatingRow> _cache;

        private static int _myPlace = -1;
        private static int _cacheId = -1;

        private static readonly string[] RatingTypes = {"mission", "might", "arena"};

        public static void RefreshData(int typeId, int periodId, AVar<List<RatingRow>> target, AVar<int> myPlace) {
            // Types 1 and 2 always use period 2, so every period asked for them maps to one cache
            // key.
            if (typeId == 1 || typeId == 2) {
                periodId = 2;
            }
            // For example, type 3 with period 1 gives key 10, and type 1 with any period gives
            // 1*3+2 = 5.
            int cid = typeId * 3 + periodId;
            // A cache hit pushes the cached rows and place to target and myPlace without a
            // request.
            if (_cacheId == cid) {
                target.Set(_cache);
                myPlace.Set(_myPlace);
                return;
            }

            // Blanking first means the view does not show the previous type's rows while the
            // request is pending.
            target.Set(new List<RatingRow>());
            myPlace.Set(-1);
            
            // Only types 0 to 2 index RatingTypes, and only type 3 asks for clans; any other type
            // sends no request and leaves the values blank.
            if (typeId < 3) {
                Rpc.GetTopUser(
                    RatingTypes[typeId],
                    periodId,
                   node => {
                       Pair<int, List<RatingRow>> ans = ParseUserTopResponse(node);
                       _cache = ans.Second;
                       _myPlace = ans.First;
                       // The key is set only when a reply arrives, so a repeat call made before
                       // then sends another request.
                       _cacheId = cid;
                       target.Set(_cache);
                       myPlace.Set(_myPlace);
                   }
                );
            } else if (typeId == 3) {
                Rpc.GetTopClans(
                    periodId,
                    node => {
                        Pair<int, List<RatingRow>> ans = ParseClanTopResponse(node);
                        _cache = ans.Second;
                        _myPlace = ans.First;
                        _cacheId = cid;
                        target.Set(_cache);
                        myPlace.Set(_myPlace);
                    }
                );
            }
        }

        /// <summary>
        /// Only the key is cleared; the old rows stay in _cache until the next reply replaces them.
        /// </summary>
        public static void ResetCache() {
            _cacheId = -1;
        }

        /// <summary>
        /// Marks as Me the row whose place equals the player's reported place, takes its id from
        /// userId, and sets Clan to false.
        /// </summary>
        private static Pair<int, List<RatingRow>> ParseUserTopResponse(JSONNode resp) {
            int myPlace = resp["myPlace"].AsInt;
            var ds = new List<RatingRow>();
            foreach (JSONNode it in resp["top"].AsArray) {
                int place = it["place"].AsInt;
                ds.Add(new RatingRow(
                    it["userId"].AsInt,
                    place == myPlace,
                    place,
                    Crest.Parse(it["emblem"]),
                    it["name"].Value,
                    it["amount"].AsInt,
                    false,
                    it["level"].AsInt
                ));
            }
            return new Pair<int, List<RatingRow>>(myPlace, ds);
        }
        
        /// <summary>
        /// Same as the user parser, except the id comes from allianceId and every row has Clan set
        /// to true.
        /// </summary>
        private static Pair<int, List<RatingRow>> ParseClanTopResponse(JSONNode resp) {
            int myPlace = resp["myPlace"].AsInt;
            var ds = new List<RatingRow>();
            foreach (JSONNode it in resp["top"].AsArray) {
                int place = it["place"].AsInt;
                ds.Add(new RatingRow(
                    it["allianceId"].AsInt,
                    place == myPlace,
                    place,
                    Crest.Parse(it["emblem"]),
                    it["name"].Value,
                    it["amount"].AsInt,
                    true,
                    it["level"].AsInt
                ));
            }
            return new Pair<int, List<RatingRow>>(myPlace, ds);
        }
    }
    
    /// <summary>
    /// Immutable leaderboard entry shared by user and clan tops, where Clan says which kind of id
    /// Id holds.
    /// </summary>
    public class RatingRow {
        public readonly int Id, Level, Place;
        public readonly long Crest;
        public readonly string Name;
        public readonly int Score;
        public readonly bool Me, Clan;

        public RatingRow(int id, bool me, int place, long crest, string name, int score, bool clan, int level) {
            Id = id;
            Me = me;
            Place = place;
            Crest = crest;
            Name = name;
            Score = score;
            Clan = clan;
            Level = level;
        }
    }
}
