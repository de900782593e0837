/*
 * Builds a temporary promo event definition from one JSON node. Scalars come straight from the
 * node: type id, priority, daily show limit, old price and duration as ints, and promo type and
 * map icon asset key as strings. The cost array becomes CostItem objects and the rewards array
 * becomes SimpleReward objects. Position is a separate object holding x and y.
 */
using System.Collections.Generic;
using library.promo.position;
using library.root;
using library.simpleReward;
using utils.SimpleJSON;

namespace library.promo
{
    public class TemporaryPromoEvent
    {
        public readonly int TypeId;
        public readonly int Priority;
        public readonly int DailyShowLimit;
        public readonly string PromoType;
        public readonly List<CostItem> Cost;
        public readonly int OldPrice;
        public readonly Position Position;
        public readonly List<SimpleReward> Rewards;
        public readonly string MapIconAssetKey;
        public readonly int Duration;

        public TemporaryPromoEvent(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Priority = config["priority"].AsInt;
            DailyShowLimit = config["dailyShowLimit"].AsInt;
            PromoType = config["promoType"].Value;
            // Cost and rewards are separate lists; either may be empty, and each keeps its JSON
            // order.
            Cost = new List<CostItem>();
            var costConfigArray = config["cost"].AsArray;
            foreach (JSONNode itemConfig in costConfigArray)
            {
                CostItem item = new CostItem(itemConfig);
                if (item != null)
                {
                    Cost.Add(item);
                }
            }
            OldPrice = config["oldPrice"].AsInt;
            Position = new Position(config["position"]);
            Rewards = new List<SimpleReward>();
            var rewardsConfigArray = config["rewards"].AsArray;
            foreach (JSONNode itemConfig in rewardsConfigArray)
            {
                SimpleReward item = new SimpleReward(itemConfig);
                if (item != null)
                {
                    Rewards.Add(item);
                }
            }
            MapIconAssetKey = config["mapIconAssetKey"].Value;
            Duration = config["duration"].AsInt;
        }
    }
}
