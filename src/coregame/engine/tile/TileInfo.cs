/*
 * Reads one terrain definition from JSON config: its id, the two asset keys and the terrain type.
 */
using System;
using coregame.model.tile;
using utils.SimpleJSON;

namespace coregame.engine.tile
{
    public class TileInfo
    {
        public readonly int Id;
        public readonly TerrainType TerrainType;
        public readonly string AssetKeyBase;
        public readonly string AssetKeyFog;

        public TileInfo(JSONNode config)
        {
            Id = config["terrainId"].AsInt;
            AssetKeyBase = config["assetKeyBase"].Value;
            AssetKeyFog = config["assetKeyFog"].Value;
            // The terrain name is matched case-insensitively, and an unknown name makes Enum.Parse
            // throw.
            TerrainType = (TerrainType) Enum.Parse(typeof(TerrainType), config["terrain"], true);
        }
    }
}
