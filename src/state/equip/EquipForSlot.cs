/*
 * Pairs a slot's list of hero items with the one equipped item.
 */
using System.Collections.Generic;
using state.items;

namespace state.equip {
    public class EquipForSlot {
        public List<SHeroItem> Items;
        public SHeroItem EquippedItem;
    }
}
