/*
 * Base mission record. It reads id, main flag and asset keys from JSON, and leaves Required to the
 * subclass and Progress to Offer calls.
 */
using utils.SimpleJSON;

namespace coregame.engine.mission
{
    public abstract class MissionEntry
    {
        public readonly int Id;
        public readonly bool Main;
        public readonly string AssetKey;
        public readonly string BannerAssetKey;
        public int Progress;
        public int Required;

        public abstract bool IsComplete();
        public abstract MissionType GetMissionType();

        protected MissionEntry(JSONNode config)
        {
            Id = config["id"].AsInt;
            Main = config["isMain"].AsBool;
            AssetKey = config["assetKey"].Value;
            BannerAssetKey = config["bannerAssetKey"].Value;
        }
    }
}
