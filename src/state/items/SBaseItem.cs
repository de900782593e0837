/*
 * The non-generic SBaseItem is what GameState casts to for the init and JSON update hooks, which
 * do nothing by default. The generic subclass holds the typed library entry and builds the asset
 * key from it.
 */
using library.item;
using state.assetkey;
using utils.SimpleJSON;

namespace state.items {

    public abstract class SBaseItem : Item {

        protected SBaseItem() {
        }

        public virtual void InitLibItem() { }
        public virtual void UpdateFromJson(JSONNode node) { }
    }

    public abstract class SBaseItem<T> : SBaseItem where T : LibraryItem {

        public readonly T LibItem;

        protected SBaseItem(T libItem) {
            LibItem = libItem;
            // TypeId is copied from the library entry, so it matches the key GameState stores the
            // item under.
            TypeId = libItem.TypeId;
        }

        public override string AssetKey(AssetSize size) {
            return LibItem.AssetKey + "." + size.Suffix;
        }
    }
}
