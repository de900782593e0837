/*
 * Tile trigger. Besides the base fields, it reads the "tiles" array into TileTiles coordinate
 * pairs, one per element in array order, and reports InMissionTriggerType.Tile.
 */
namespace library.tutorialItem.tutorialItem.trigger.inMissionTrigger
{
    using System.Collections.Generic;
    using library.tutorialItem.tutorialItem.trigger.inMissionTrigger.tileTiles;
    using utils.SimpleJSON;

    public class InMissionTriggerTile : InMissionTrigger
    {
        public readonly List<TileTiles> Tiles;
    
        public InMissionTriggerTile(JSONNode config) : base(config)
        {
            Tiles = new List<TileTiles>();
            // An empty array leaves Tiles empty. Each element becomes one entry, and repeated
            // coordinates are kept as separate entries.
            var tiles = config["tiles"].AsArray;
            foreach (JSONNode node in tiles)
            {
                var tile = new TileTiles(node);
                if (tile != null)
                {
                    Tiles.Add(tile);   
                }
            }
        }

        public override InMissionTriggerType GetInMissionTriggerType()
        {
            return InMissionTriggerType.Tile;
        }
    }
}
