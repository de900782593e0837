/*
 * Holds a reward as a type id with min and max ints, stored exactly as read from JSON.
 */
using utils.SimpleJSON;

namespace library.rangedReward
{
    public class RangedReward
    {
        public readonly int TypeId;
        public readonly int Min;
        public readonly int Max;

        public RangedReward(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Min = config["min"].AsInt;
            Max = config["max"].AsInt;
        }
    }
}
