/*
 * Keeps the player's clan as observable AVar values filled from a server alliance node by
 * UpdateFromJson. Invalidate (after SetDirty), HandleJoined and HandlerLeave all end in
 * UpdateFromJson, then call MWindow.Clan when NeedRefreshUi is set. SetMembers rebuilds the member
 * list, and Resort orders it by the column and direction that UpdateSort keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ui.rpc;
using ui.scene;
using ui.x;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.clan {
    public class ClanState {
        public readonly AVar<bool> InClan = new AVar<bool>(false);
        public readonly AVar<long> Crest = new AVar<long>(0);
        public readonly AVar<string> Title = new AVar<string>(null);
        public readonly AVar<string> Description = new AVar<string>(null);
        public readonly AVar<bool> Open = new AVar<bool>(false);
        public readonly AVar<int> MembersCount = new AVar<int>(0);
        public readonly AVar<int> Score = new AVar<int>(0);
        public readonly AVar<int> Level = new AVar<int>(0);
        public readonly AVar<int> RequiredLevel = new AVar<int>(0);
        public readonly AVar<List<ClanMember>> Members = new AVar<List<ClanMember>>(new List<ClanMember>());
        public readonly AVar<bool> Leader = new AVar<bool>(false);
        public readonly AVar<bool> Officer = new AVar<bool>(false);
        public int ClanId = 0;
        public bool NeedRefreshUi = false;
        public readonly AVar<int> SortColumn = new AVar<int>(0);
        public readonly AVar<bool> SortDesc = new AVar<bool>(false);
        /// <summary>
        /// Set by SetDirty and consumed by Invalidate, so the clan is fetched once, at the next
        /// Invalidate call.
        /// </summary>
        private bool _dirty = false;


        public void UpdateFromJson(JSONNode alliance) {
            // Comparing with InClan before it is set catches both joining and leaving; either
            // change clears the clan chat history.
            bool joined = alliance != null;
            if (InClan.Get() != joined) {
                GameState.ChatState["clan"].ClearHistory();
                Gs.ClanHelp.SetDirty();
            }
            // When the player has left, only InClan is reset; the other values keep their last
            // contents.
            if (!joined) {
                InClan.Set(false);
                return;
            }
            InClan.Set(true);
            ClanId = alliance["id"].AsInt;
            // The flag arrives as a string, so a non-numeric value makes long.Parse throw.
            Crest.Set(long.Parse(alliance["flag"].Value));
            Title.Set(alliance["title"].Value);
            Description.Set(alliance["description"].Value);
            Open.Set(alliance["open"].AsBool);
            MembersCount.Set(alliance["membersCount"].AsInt);
            Score.Set(alliance["score"].AsInt);
            Level.Set(alliance["level"].AsInt);
            RequiredLevel.Set(alliance["requirementLevel"].AsInt);
            if (alliance["members"] != null) {
                SetMembers(alliance["members"].AsArray);
                // Leader and Officer come from the member flagged Me: role 255 sets Leader and
                // role 127 sets Officer. With no members entry, both are false.
                Leader.Set(Members.Get().Count(m => m.Me && m.Role == 255) > 0);
                Officer.Set(Members.Get().Count(m => m.Me && m.Role == 127) > 0);
            } else {
                Leader.Set(false);
                Officer.Set(false);
            }
        }

        public void Invalidate() {
            if (_dirty) {
                // The flag is cleared before the request goes out, so further calls before the
                // reply send nothing.
                _dirty = false;
                RpcLock.ClanInfo(-1, delegate(JSONNode node) {
                    UpdateFromJson(node["alliance"]);
                    if (NeedRefreshUi) {
                        ui.managers.MWindow.Clan();
                    }
                });
            }
        }

        public void SetDirty() {
            _dirty = true;
        }

        public void SetMembers(JSONNode config) {
            // int.Parse throws if the stored UserId is not numeric.
            int myId = int.Parse(system.storage.LocalStorage.UserId);
            var list = new List<ClanMember>();
            foreach (JSONNode i in config.AsArray) {
                list.Add(new ClanMember(i, myId));
            }
            Members.Set(list);
            Resort();
        }

        /// <summary>
        /// The array is indexed by SortColumn: 0 level, 1 name, 2 weekly points, 3 total points.
        /// Any other index throws in Resort.
        /// </summary>
        private static readonly Func<ClanMember, IComparable>[] Sorters = {
            m => m.Level,
            m => m.Name,
            m => m.PointsWeek,
            m => m.PointsTotal
        };

        public void UpdateSort(int column) {
            // Choosing the current column again flips the direction; a new column starts
            // ascending.
            if (column == SortColumn.Get()) {
                SortDesc.Set(!SortDesc.Get());
            } else {
                SortColumn.Set(column);
                SortDesc.Set(false);
            }
            Resort();
        }

        private void Resort() {
            var list = Members.Get();
            // Ties fall back to member Id in the same direction. Example: column 2 descending puts
            // the highest PointsWeek first, and members with equal points are ordered by higher Id
            // first.
            var ordered = SortDesc.Get() ? 
                list.OrderByDescending(Sorters[SortColumn.Get()]).ThenByDescending(m => m.Id) :
                list.OrderBy(Sorters[SortColumn.Get()]).ThenBy(m => m.Id);
            list = ordered.ToList();
            // Index is a 1-based rank written onto the member objects themselves, so it tracks the
            // current sort.
            for (int i = 0; i < list.Count; ++i) {
                list[i].Index = i + 1;
            }
            Members.Set(list);
        }

        public static int MaxMembers {
            get { return GameState.LibSettings.Alliance.MembersLimit; }
        }

        public void HandleJoined(JSONNode data) {
            UpdateFromJson(data);
            if (NeedRefreshUi)
                ui.managers.MWindow.Clan();
        }

        /// <summary>
        /// Membership is cleared locally. The clan chat state and Gs.ClanHelp are marked dirty only
        /// if the player was in a clan.
        /// </summary>
        public void Leave() {
            if (InClan.Get()) {
                GameState.ChatState["clan"].SetDirty();
                Gs.ClanHelp.SetDirty();
            }
            InClan.Set(false);
        }

        public void HandlerLeave() {
            UpdateFromJson(null);
            if (NeedRefreshUi)
                ui.managers.MWindow.Clan();
        }
    }
}
