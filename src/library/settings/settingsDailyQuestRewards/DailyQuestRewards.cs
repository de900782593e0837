/*
 * Parses one reward tier: a tier number and one DqrReward per element of the rewards array.
 */
namespace library.settings.settingsDailyQuestRewards {
    using System.Collections.Generic;
    using library.settings.settingsDailyQuestRewards.settingsDailyQuestRewardsRewards;
    using utils.SimpleJSON;

    public class DailyQuestRewards {
        public readonly int Tier;
        public readonly List<DqrReward> Rewards;

        public DailyQuestRewards(JSONNode config) {
            Tier = config["tier"].AsInt;
            Rewards = new List<DqrReward>();
            // Each reward element carries its own min, max, typeId and amount, and the elements
            // are kept in array order.
            var tmpRewardsList = config["rewards"].AsArray;

            foreach (JSONNode tmpData in tmpRewardsList) {
                var tmpModel = new DqrReward(tmpData);
                if (tmpModel != null) {
                    Rewards.Add(tmpModel);
                }
            }
        }
    }
}
