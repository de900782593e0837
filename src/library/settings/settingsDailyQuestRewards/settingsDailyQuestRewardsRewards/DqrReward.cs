/*
 * Holds one reward entry: Min and Max bounds, a reward type id and an amount, each read as an int,
 * with no check that Min is at most Max.
 */
namespace library.settings.settingsDailyQuestRewards.settingsDailyQuestRewardsRewards {
    using utils.SimpleJSON;

    public class DqrReward {
        public readonly int Min;
        public readonly int Max;
        public readonly int TypeId;
        public readonly int Amount;

        public DqrReward(JSONNode config) {
            Min = config["min"].AsInt;
            Max = config["max"].AsInt;
            TypeId = config["typeId"].AsInt;
            Amount = config["amount"].AsInt;
        }
    }
}
