/*
 * One forge list row that UpdateState builds: the item, its asset keys, its total amount and its
 * display flags.
 */
using state.items;
using system.localization;

namespace state.equip
{
    public class ForgeListEntry
    {
        public SHeroItem Item;
        public string FrameAssetKey;
        public string ItemAssetKey;
        public string StarsAssetKey;
        public int Amount;
        public bool Equipped;
        public bool Mark;
        public bool Inactive;
    }
}
