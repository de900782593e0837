/*
 * Settings for one tier of daily quests. The constructor reads the tier number and builds one
 * DqrReward for each element of the "rewards" array, keeping the array order.
 */
namespace library.settings.settingsDailyTierQuests
{
    using System.Collections.Generic;
    using library.settings.settingsDailyTierQuests.settingsDailyTierQuestsRewards;
    using utils.SimpleJSON;

    public class DailyTierQuests
    {
        public readonly int Tier;
        public readonly List<DqrReward> Rewards;
    
        public DailyTierQuests(JSONNode config)
        {
            Tier = config["tier"].AsInt;
            Rewards = new List<DqrReward>();
            // Each element is passed to DqrReward as its own node; an empty array leaves Rewards
            // empty but non-null.
            var rewards = config["rewards"].AsArray;
            foreach (JSONNode node in rewards)
            {
                var reward = new DqrReward(node);
                if (reward != null)
                {
                    Rewards.Add(reward);   
                }
            }
        }
    }
}
