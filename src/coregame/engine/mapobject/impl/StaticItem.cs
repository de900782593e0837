/*
 * Abstract base for prototype-defined items; it adds only the AssetKey read from proto's assetKey.
 */
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl
{
    public abstract class StaticItem : MapObject
    {
        public readonly string AssetKey;

        public StaticItem(JSONNode config, JSONNode proto) : base(config, proto)
        {
            AssetKey = proto["assetKey"].Value;
        }
    }
}
