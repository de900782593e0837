/*
 * Reads a refillable library entry: after the base constructor, it copies an asset key string and
 * the generate duration and capacity ints from the node, and reports LibraryItemType.Refillable.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem
{
    public class LibraryItemRefillable : LibraryItem
    {
        public readonly string AssetKey;
        public readonly int GenerateDuration;
        public readonly int Capacity;

        public LibraryItemRefillable(JSONNode config) : base(config)
        {
            AssetKey = config["assetKey"].Value;
            GenerateDuration = config["generateDuration"].AsInt;
            Capacity = config["capacity"].AsInt;
        }

        public override LibraryItemType GetLibraryItemType()
        {
            return LibraryItemType.Refillable;
        }
    }
}
