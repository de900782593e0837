/*
 * One x, y integer coordinate pair read from an element of a tile trigger's "tiles" array.
 */
namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger.tileTiles
{
    using utils.SimpleJSON;

    public class TileTiles
    {
        public readonly int X;
        public readonly int Y;
    
        public TileTiles(JSONNode config)
        {
            X = config["x"].AsInt;
            Y = config["y"].AsInt;
        }
    }
}
