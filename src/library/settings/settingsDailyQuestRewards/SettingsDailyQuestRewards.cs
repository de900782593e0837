/*
 * Reads one daily quest reward band: Min and Max ints plus a list of lists, where each inner list
 * holds the SimpleReward entries for one chest.
 */
namespace library.settings.settingsDailyQuestRewards {
    using System.Collections.Generic;
    using library.settings.settingsDailyQuestRewards.settingsDailyQuestRewardsSettingsDailyQuestRewardsRewardsByChest;
    using utils.SimpleJSON;

    public class SettingsDailyQuestRewards {
        public readonly int Min;
        public readonly int Max;
        public readonly List<List<SimpleReward>> RewardsByChest;

        public SettingsDailyQuestRewards(JSONNode config) {
            Min = config["min"].AsInt;
            Max = config["max"].AsInt;
            RewardsByChest = new List<List<SimpleReward>>();
            // rewardsByChest is an array of arrays; for
            // [[{typeId:1,amount:5},{typeId:2,amount:3}],[]] the result has two inner lists, the
            // first with two rewards and the second empty, so chest i maps to RewardsByChest[i].
            var tmpRewardsByChestList = config["rewardsByChest"].AsArray;

            foreach (JSONNode tmpData in tmpRewardsByChestList) {
                var tmpModel = new List<SimpleReward>();
                var tmpTempList = tmpData.AsArray;

                foreach (JSONNode tmpData2 in tmpTempList) {
                    var tmpModel2 = new SimpleReward(tmpData2);
                    if (tmpModel2 != null) {
                        tmpModel.Add(tmpModel2);
                    }
                }

                // Empty inner arrays are still added, which keeps the chest indexes aligned with
                // the JSON.
                if (tmpModel != null) {
                    RewardsByChest.Add(tmpModel);
                }
            }
        }
    }
}
