/*
 * A reward pair of type id and amount, each read as an integer from one JSON node.
 */
namespace library.simpleReward
{
    using utils.SimpleJSON;

    public class SimpleReward
    {
        public readonly int TypeId;
        public readonly int Amount;

        public SimpleReward(JSONNode config)
        {
            TypeId = config["typeId"].AsInt;
            Amount = config["amount"].AsInt;
        }
    }
}
