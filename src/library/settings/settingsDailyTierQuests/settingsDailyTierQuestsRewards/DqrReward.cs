/*
 * One daily-tier reward entry read from JSON: Min and Max bounds, a reward type id and an amount,
 * each parsed with AsInt.
 */
namespace library.settings.settingsDailyTierQuests.settingsDailyTierQuestsRewards
{
    using utils.SimpleJSON;

    public class DqrReward
    {
        public readonly int Min;
        public readonly int Max;
        public readonly int TypeId;
        public readonly int Amount;
    
        public DqrReward(JSONNode config)
        {
            Min = config["min"].AsInt;
            Max = config["max"].AsInt;
            TypeId = config["typeId"].AsInt;
            Amount = config["amount"].AsInt;
        }
    }
}
