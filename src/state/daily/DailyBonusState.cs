/*
 * Tracks the daily bonus over a 28-day grid: days farmed, whether today can be farmed, and
 * countdowns to the next day and to the period end. Init stores the server response, hooks Tick to
 * the Ticker and builds one DayState per day. Each DayState uses props derived from _daysFarmed,
 * CanFarm and _periodId, so later Update calls reach the UI through those props.
 */
using library.dailyBonus;
using library.dailyBonus.dailyBonusPeriodRewards;
using library.dailyBonus.dailyBonusRewardRewards;
using state.assetkey;
using system.localization;
using ui.rpc;
using ui.scene;
using ui.x.prop;
using utils;
using utils.lang;

namespace state.daily {
    public class DailyBonusState {
        /// <summary>
        /// Both tables must be loaded before Init; a lookup with no match throws.
        /// </summary>
        public static System.Collections.Generic.List<DailyBonusPeriod> DailyBonus;
        public static System.Collections.Generic.List<DailyBonusReward> DailyBonusReward;
        private readonly AVar<int> _daysFarmed = new AVar<int>(0);
        private readonly AVar<int> _periodId = new AVar<int>(0);
        public readonly AVar<bool> CanFarm = new AVar<bool>(false);
        public readonly AVar<L> TimeToNext = new AVar<L>(null);
        public readonly AVar<L> ExpiresIn = new AVar<L>(null);
        public DayState[] States = new DayState[7 * 4];
        private int _nextDayTs;
        private int _nextPeriodTs;
        private int _timeToNextCache = int.MaxValue;

        public void Init(api.R.DailyBonusResponse data) {
            _daysFarmed.Set(data.FarmCount);
            _periodId.Set(data.PeriodId);
            CanFarm.Set(!data.TodayFarmed);
            _nextDayTs = data.NextDayTimestamp;
            _nextPeriodTs = data.NextPeriodTimestamp;
            Ticker.OnTick += Tick;
            var level = GameState.OfTypeId(6).NumValue;
            Prop<System.Collections.Generic.List<DailyBonusPeriodRewards>> p1 = Ext.Map(_periodId,
                p => DailyBonus.Find(pp => pp.Id == p).Rewards);
            for (int i = 0; i < 7 * 4; ++i) {
                int ix = i;
                // ix gives each lambda its own day. Example: with 3 days farmed and CanFarm true,
                // days 0 to 2 tick and day 3 glows.
                Prop<bool> tick = Ext.Map(_daysFarmed, v => v > ix);
                AFunc<bool> glow = AFunc<bool>.Of(_daysFarmed, CanFarm, (d, c) => ix == d && c);
                Prop<DailyBonusPeriodRewards> p2 = Ext.Map(p1, p => p[ix]);
                // The day's period entry gives a RewardId. The table row with that id whose Levels
                // hold the current level supplies its first reward, and Amount is that reward's
                // amount times Multiply, truncated to int.
                AFunc<DailyBonusRewardRewards> p3 = AFunc<DailyBonusRewardRewards>.Of(p2, level,
                    (rref, rlvl) => DailyBonusReward.Find(r => r.RewardId == rref.RewardId && r.Levels.Contains(rlvl)).Rewards[0]);
                Prop<string> p4 = Ext.Map(p3, ri => GameState.OfTypeId(ri.TypeId).AssetKey(AssetSize.Small));
                AFunc<int> p5 = AFunc<int>.Of(p2, p3, (rref, rinfo) => (int)(rref.Multiply * rinfo.Amount));
                States[i] = new DayState(i, tick, p4, p5, glow);
            }
        }

        private void Tick() {
            int now = (int) UnixTime.Microtime();
            const int day = TimeFormat.SECONDS_IN_DAY;
            // Countdowns are republished only when the remaining seconds change. ExpiresIn counts
            // whole days left in the period, rounded down.
            if (now < _nextDayTs) {
                int gap = _nextDayTs - now;
                if (gap != _timeToNextCache) {
                    _timeToNextCache = gap;
                    TimeToNext.Set(L.Fixed(TimeFormat.Format(gap)));
                    ExpiresIn.Set(L.Wnd.Quest.Refresh((_nextPeriodTs - now) / day));
                }
            } else if (CanFarm.Get()) {
                _nextDayTs += day;
            } else {
                CanFarm.Set(true);
            }
        }

        /// <summary>
        /// Leaves _nextPeriodTs as Init set it.
        /// </summary>
        public void Update(api.R.DailyBonusResponse resp) {
            _daysFarmed.Set(resp.FarmCount);
            _periodId.Set(resp.PeriodId);
            CanFarm.Set(!resp.TodayFarmed);
            _nextDayTs = resp.NextDayTimestamp;
        }
    }

    public class DayState {
        public ui.x.prop.Prop<string> AssetKey;
        public ui.x.prop.Prop<int> Amount;
        public ui.x.prop.Prop<bool> Glow;
        public int index;
        public ui.x.prop.Prop<bool> Tick;

        public DayState(int index, ui.x.prop.Prop<bool> tick, ui.x.prop.Prop<string> assetKey,
            ui.x.prop.Prop<int> amount, ui.x.prop.Prop<bool> glow) {
            this.index = index;
            Tick = tick;
            AssetKey = assetKey;
            Amount = amount;
            Glow = glow;
        }
    }
}
