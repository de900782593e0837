/*
 * One reward entry: a type id read as an int and an amount delegated to RewardAmount.FromJSON.
 */
using library.amount;
using UnityEngine;
using utils.SimpleJSON;

namespace library.reward.rewardItems
{
    public class RewardItem
    {
        public readonly int TypeId;
        public readonly RewardAmount Amount;

        public RewardItem(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Amount = RewardAmount.FromJSON(config["amount"]);
        }
    }
}
