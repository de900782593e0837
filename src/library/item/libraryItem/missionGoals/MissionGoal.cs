/*
 * Holds one mission goal read from JSON. The asset key, banner asset key and text key strings come
 * from each node's Value, the amount and entry id are read as ints, and IsMain is read with
 * AsBool. Every field is readonly and set once in the constructor.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.missionGoals
{
    public class MissionGoal
    {
        public readonly string AssetKey;
        public readonly string BannerAssetKey;
        public readonly string TextKey;
        public readonly int Amount;
        public readonly int EntryId;
        public readonly bool IsMain;

        public MissionGoal(JSONNode config)
        {
            AssetKey = config["assetKey"].Value;
            BannerAssetKey = config["bannerAssetKey"].Value;
            TextKey = config["textKey"].Value;
            Amount = config["amount"].AsInt;
            EntryId = config["entryId"].AsInt;
            IsMain = config["isMain"].AsBool;
        }
    }
}
