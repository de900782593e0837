/*
 * Pairs a reward type id with an amount, both read as ints; it is the element type of each chest
 * list.
 */
namespace library.settings.settingsDailyQuestRewards.settingsDailyQuestRewardsSettingsDailyQuestRewardsRewardsByChest {
    using utils.SimpleJSON;

    public class SimpleReward {
        public readonly int TypeId;
        public readonly int Amount;

        public SimpleReward(JSONNode config) {
            TypeId = config["typeId"].AsInt;
            Amount = config["amount"].AsInt;
        }
    }
}
