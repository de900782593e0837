/*
 * Loot box settings block holding a cooldown, a resource id and a ruby cost, each read as an int
 * from the node.
 */
using utils.SimpleJSON;

namespace library.lootBox.data
{
    public class Data
    {
        public readonly int Cooldown;
        public readonly int ResourceId;
        public readonly int RubyCost;

        public Data(JSONNode config)
        {
            Cooldown = config["cooldown"].AsInt;
            ResourceId = config["resourceId"].AsInt;
            RubyCost = config["rubyCost"].AsInt;
        }
    }
}
