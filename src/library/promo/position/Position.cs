/*
 * Holds an x and y pair read as ints, used here for a promo event's position.
 */
using utils.SimpleJSON;

namespace library.promo.position
{
    public class Position
    {
        public readonly int X;
        public readonly int Y;

        public Position(JSONNode config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
        }
    }    
}
