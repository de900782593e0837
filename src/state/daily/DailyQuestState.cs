/*
 * Holds the daily quest window's state: three quests, three reward chests and a countdown to the
 * quests' end timestamp. Update fills everything from the server config and forces an immediate
 * Tick. The constructor hooks Tick to the Ticker, which refreshes the countdown; after expiry it
 * either flags an unfarmed chest or calls RpcLock.UpdateDailyQuest, and when QuestsOpened is false
 * that call waits in Dirty until OpenQuests. SingleQuestState turns one quest's progress into a
 * three-stage bar and goal labels.
 */
using System.Collections.Generic;
using System.Linq;
using library.root;
using ui.rpc;
using ui.scene;
using ui.x.prop;
using utils;
using utils.lang;

namespace state.daily {
    using utils = global::utils;
    public class DailyQuestState {
        public static System.Collections.Generic.List<DailyQuest> DailyQuests;
        public readonly AVar<system.localization.L> TimeToNext = new AVar<system.localization.L>(null);
        public readonly SingleQuestState Quest1 = new SingleQuestState();
        public readonly SingleQuestState Quest2 = new SingleQuestState();
        public readonly SingleQuestState Quest3 = new SingleQuestState();
        public readonly AVar<string> Chest1Key = new AVar<string>(null);
        public readonly AVar<bool> Chest1Lock = new AVar<bool>(false);
        public readonly AVar<bool> Chest1Glow = new AVar<bool>(false);
        public readonly AVar<string> Chest2Key = new AVar<string>(null);
        public readonly AVar<bool> Chest2Lock = new AVar<bool>(false);
        public readonly AVar<bool> Chest2Glow = new AVar<bool>(false);
        public readonly AVar<string> Chest3Key = new AVar<string>(null);
        public readonly AVar<bool> Chest3Lock = new AVar<bool>(false);
        public readonly AVar<bool> Chest3Glow = new AVar<bool>(false);
        public bool Dirty;
        public bool QuestsOpened = false;
        /// <summary>
        /// Raw chest states are kept for Tick: 0 shows the closed chest locked, 1 shows the closed
        /// chest glowing, and 2 or more shows the open chest.
        /// </summary>
        public readonly int[] ChestStates= new int[3];
        public readonly AVar<bool> UnfarmedChest = new AVar<bool>(false);
        public readonly AVar<int> RefreshCount = new AVar<int>(0);
        private utils.SimpleJSON.JSONArray rewards;
        private int _endTimestamp = 0;
        private int _timeToNextCache = 0;

        public DailyQuestState() {
            Ticker.OnTick += Tick;
        }

        public void Update(utils.SimpleJSON.JSONNode config) {
            utils.SimpleJSON.JSONArray quests = config["dailyQuests"].AsArray;
            // The payload must contain at least three quests and three chests; a missing index reads
            // as an empty node.
            Quest1.Update(quests[0]);
            Quest2.Update(quests[1]);
            Quest3.Update(quests[2]);
            utils.SimpleJSON.JSONArray chests = config["chests"].AsArray;
            // Example: chests [2,1,0] give chest 1 the open key, chest 2 a glowing closed chest
            // and chest 3 a locked closed chest.
            int chest1 = chests[0].AsInt;
            Chest1Key.Set(chest1 < 2 ? "ui.daily.green.chest.close" : "ui.daily.green.chest.open");
            Chest1Lock.Set(chest1 == 0);
            Chest1Glow.Set(chest1 == 1);
            int chest2 = chests[1].AsInt;
            Chest2Key.Set(chest2 < 2 ? "ui.daily.blue.chest.close" : "ui.daily.blue.chest.open");
            Chest2Lock.Set(chest2 == 0);
            Chest2Glow.Set(chest2 == 1);
            int chest3 = chests[2].AsInt;
            Chest3Key.Set(chest3 < 2 ? "ui.daily.violet.chest.close" : "ui.daily.violet.chest.open");
            Chest3Lock.Set(chest3 == 0);
            Chest3Glow.Set(chest3 == 1);
            ChestStates[0] = chest1;
            ChestStates[1] = chest2;
            ChestStates[2] = chest3;
            _endTimestamp = config["endTimestamp"].AsInt;
            RefreshCount.Set(config["refreshCount"].AsInt);
            // rewards is only set here, so GetRewards needs a prior Update.
            rewards = config["rewards"].AsArray;
            // Resetting the cache makes the Tick below republish TimeToNext even when the gap is
            // unchanged.
            _timeToNextCache = int.MaxValue;
            Tick();
        }

        public List<Pair<int, int>> GetRewards(int chestIndex) {
            int playerLevel = GameState.OfTypeId(6).NumValue.Get();
            // The first settings entry whose Min..Max range holds the player level is used; First
            // throws when no entry matches.
            var list = GameState.LibSettings.DailyQuestRewards.First(r => r.Min <= playerLevel && r.Max >= playerLevel)
                .RewardsByChest[chestIndex].Select(r => new Pair<int, int>(r.TypeId, r.Amount)).ToList();
            // The server's extra reward for that chest, if present, is appended after the level
            // rewards.
            if (rewards[chestIndex] != null)
                list.Add(new Pair<int, int>(rewards[chestIndex]["typeId"].AsInt, rewards[chestIndex]["amount"].AsInt));
            return list;
        }

        public void OpenQuests() {
            if (Dirty)
                RpcLock.UpdateDailyQuest();
        }

        private void Tick() {
            int now = (int)UnixTime.Microtime();
            int gap = _endTimestamp - now;
            // Work happens only when the gap changes, so repeated ticks with the same gap do
            // nothing.
            if (gap != _timeToNextCache) {
                _timeToNextCache = gap;
                TimeToNext.Set(system.localization.L.Fixed(TimeFormat.Format(gap)));
                // After expiry, a chest still in state 1 blocks the refresh and raises
                // UnfarmedChest. Otherwise, new quests are requested now if QuestsOpened is set,
                // or Dirty is set for OpenQuests.
                if (gap < 0) {
                    bool unfarmed = ChestStates.Contains(1);
                    if (unfarmed) {
                        UnfarmedChest.Set(true);
                    } else {
                        if (QuestsOpened) {
                            RpcLock.UpdateDailyQuest();
                        } else {
                            Dirty = true;
                        }
                    }
                } else {
                    // A zero or positive gap clears Dirty, so OpenQuests requests nothing before
                    // expiry.
                    Dirty = false;
                }
            }
        }
    }

    public class SingleQuestState {
        public readonly AVar<double> Progress = new AVar<double>(0);
        public readonly AVar<system.localization.L> Goal1 = new AVar<system.localization.L>(null);
        public readonly AVar<system.localization.L> Goal2 = new AVar<system.localization.L>(null);
        public readonly AVar<system.localization.L> Goal3 = new AVar<system.localization.L>(null);
        public readonly AVar<system.localization.L> Title = new AVar<system.localization.L>(null);
        public readonly AVar<system.localization.L> Points = new AVar<system.localization.L>(null);
        public library.eventCondition.EventCondition EventCondition;
        public readonly AVar<bool> Complete = new AVar<bool>(false);

        public void Update(utils.SimpleJSON.JSONNode config) {
            int id = config["id"].AsInt;
            int progress = config["progress"].AsInt;
            // DailyQuests must hold the quest id, or First throws; its CompleteProgress needs at
            // least three goals.
            DailyQuest dq = DailyQuestState.DailyQuests.First(q => q.Id == id);
            List<int> goals = dq.CompleteProgress;
            EventCondition = dq.Conditions[0];
            // Each goal fills one third of the bar. Example: with goals 10, 30, 60, progress 20
            // gives 1/3 + 10/3/20 = 0.5, progress 5 gives 0.167, and 60 or more gives 1.
            if (progress < goals[0]) {
                Progress.Set((double)progress / 3 / goals[0]);
            } else if (progress < goals[1]) {
                Progress.Set(0.3333333333333333 + ((double) progress - goals[0]) / 3 / (goals[1] - goals[0]));
            } else if (progress < goals[2]) {
                Progress.Set(0.6666666666666666 + ((double) progress - goals[1]) / 3 / (goals[2] - goals[1]));
            } else {
                Progress.Set(1);
            }
            Goal1.Set((system.localization.L)goals[0]);
            Goal2.Set((system.localization.L)goals[1]);
            Goal3.Set((system.localization.L)goals[2]);
            Title.Set(system.localization.L.Wnd.Quest.Task(id));
            // Points shows progress against the last goal, for example (20/60).
            Points.Set(system.localization.L.Fixed("(" + progress + "/" + goals[2] + ")"));
            Complete.Set(progress >= goals[2]);
        }
    }
}
