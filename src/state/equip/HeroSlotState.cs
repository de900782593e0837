/*
 * Models one hero equipment slot. It exposes observable frame, background and foreground asset
 * keys for the UI, the equipped item, and a marker. The marker is recomputed through EquipUtils
 * whenever equipment changes, the item changes or the hero's level changes. Update swaps the
 * equipped item and keeps the items' equip bookkeeping in step.
 */
using state.items;
using ui.x.prop;
using utils.lang;

namespace state.equip {

    public class HeroSlotState {

        public AVar<string> FrameAssetKey;
        public AVar<string> BgAssetKey;
        public AVar<string> FgAssetKey;

        public Prop<bool> Marker;
        public AVar<SHeroItem> Item;

        public HeroSlotState(SHero hero, int slotId) {
            FrameAssetKey = new AVar<string>("ui.equipment.frame.empty");
            // Slots with an id above 3 start with the shade background and lock icon, and lower
            // ids start with the circle and plus. Emptying a slot in Update always sets circle and
            // plus, even for those higher slots.
            BgAssetKey = new AVar<string>(slotId > 3 ? "ui.shade.white00" : "ui.equipment.ui.circle");
            FgAssetKey = new AVar<string>(slotId > 3 ? "ui.lock.normal" : "ui.equipment.ui.plus");
            Item = new AVar<SHeroItem>(null);

            Marker = AFunc<bool>.Of(
                EquipUtils.EquipmentChanged,
                Item,
                hero.Level.NumValue,
                (c, item, lvl) => EquipUtils.SlotMarker(slotId, hero, lvl, item));
        }

        public void Update(int typeId, int heroId) {
            // The previous item is unequipped first, so setting the same typeId again unequips it
            // and then re-equips it. A typeId of 0 means the slot is empty.
            if (Item.Get() != null) Item.Get().UnequipHero(heroId);
            if (typeId == 0) {
                Item.Set(null);
            } else {
                var obj = GameState.OfTypeId<SHeroItem>(typeId);
                Item.Set(obj);
                obj.EquipHero(heroId);
            }

            var item = Item.Get();
            FrameAssetKey.Set(item == null ? "ui.equipment.frame.empty" : item.BackAssetKey(assetkey.AssetSize.Normal));
            BgAssetKey.Set(item == null ? "ui.equipment.ui.circle" : item.AssetKey(assetkey.AssetSize.Normal));
            FgAssetKey.Set(item == null ? "ui.equipment.ui.plus" : item.StarsAssetKey(assetkey.AssetSize.Normal));
        }
    }

}
