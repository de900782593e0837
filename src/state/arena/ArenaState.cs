/*
 * Holds the arena screen's state as observable values. UpdateState fills rewards, defenders,
 * might, shop items and the shop deadline from a server JSON node. UpdateTargets and UpdateLog
 * replace the attack list and the battle log. Two countdown labels are derived from the server
 * clock and the stored expiry timestamps, so they refresh on each clock tick without further
 * calls. The tournament deadline is set only through SetTournamentExpireTs, and the shop deadline
 * only through UpdateState.
 */
using System.Collections.Generic;
using system.localization;
using ui.x.prop;
using ui.scene;
using utils;
using utils.lang;
using utils.SimpleJSON;
using ArenaAttackTarget = api.R.ArenaAttackTarget;
using ArenaLogRow = api.R.ArenaLogRow;

namespace state.arena {
    public class ArenaState {
        public readonly Prop<L> TournamentExpire;
        private int _tournamentExpireTs;
        public readonly Prop<L> ShopExpire;
        private int _shopExpireTs;
        public AVar<int> MyPlace = new AVar<int>(0);
        public AVar<int> Might = new AVar<int>(0);
        public AVar<List<int>> Defenders = new AVar<List<int>>(new List<int>());
        public AVar<List<ArenaAttackTarget>> Targets = new AVar<List<ArenaAttackTarget>>(new List<ArenaAttackTarget>());
        public AVar<List<ArenaLogRow>> Log = new AVar<List<ArenaLogRow>>(new List<ArenaLogRow>());
        public int TargetsRefreshTime;
        public AVar<List<ArenaShopItem>> Shop = new AVar<List<ArenaShopItem>>(new List<ArenaShopItem>());
        public List<Pair<int, int>> Reward = new List<Pair<int, int>>();
        public AVar<bool> RewardMarker = new AVar<bool>(false);

        public ArenaState() {
            // The Map lambdas read the private timestamp fields on each tick, so a later
            // SetTournamentExpireTs or UpdateState changes the label without rebuilding the prop.
            // After expiry the difference turns negative and is passed to TimeFormat.Format as it
            // is.
            TournamentExpire = Ticker.ServerClock.Map(c => L.Fixed(TimeFormat.Format(_tournamentExpireTs - c)));
            ShopExpire = Ticker.ServerClock.Map(c => L.Fixed(TimeFormat.Format(_shopExpireTs - c)));
        }

        /// <summary>
        /// The comparison is strict, so at the exact expiry second this still returns false.
        /// </summary>
        public bool TournamentExpired() {
            return Ticker.ServerClock.Get() > _tournamentExpireTs;
        }
        
        public bool ShopExpired() {
            return Ticker.ServerClock.Get() > _shopExpireTs;
        }

        public void SetTournamentExpireTs(int value) {
            _tournamentExpireTs = value;
        }

        public void UpdateLog(List<ArenaLogRow> rows) {
            Log.Set(rows);
        }

        public void SetRewardFarmed() {
            Reward.Clear();
            RewardMarker.Set(false);
        }

        /// <summary>
        /// Reward is cleared and refilled in place rather than replaced. RewardMarker is set true
        /// only when at least one reward entry arrived.
        /// </summary>
        public void UpdateState(JSONNode node) {
            Reward.Clear();
            foreach (JSONNode res in node["availableReward"].AsArray) {
                Reward.Add(new Pair<int, int>(res["typeId"].AsInt, res["amount"].AsInt));
            }
            RewardMarker.Set(Reward.Count > 0);

            var d = new List<int>();
            foreach (JSONNode def in node["defenders"].AsArray) {
                d.Add(def.AsInt);
            }
            Defenders.Set(d);
            Might.Set(node["might"].AsInt);
            // The explicit JSONNode-to-int cast reads the shop deadline that ShopExpire and
            // ShopExpired compare against.
            _shopExpireTs = (int) node["shopUpdateTimestamp"];

            var shop = new List<ArenaShopItem>();
            foreach (JSONNode row in node["shopItems"].AsArray) {
                shop.Add(new ArenaShopItem(row));
            }
            Shop.Set(shop);
        }
        
        public bool NeedRefreshGoals() {
            // TargetsRefreshTime starts at 0, so this reports true before the first UpdateTargets
            // call. After that, it reports true once more than 900 units of UnixTime.Microtime
            // have passed.
            return UnixTime.Microtime() - TargetsRefreshTime > 900;
        }
        
        public void UpdateTargets(List<ArenaAttackTarget> respTargets) {
            Targets.Set(respTargets);
            // The value is truncated to int and stored for the NeedRefreshGoals comparison.
            TargetsRefreshTime = (int) UnixTime.Microtime();
        }

    }
}
