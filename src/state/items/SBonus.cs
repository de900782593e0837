/*
 * Bonus state item. Of fetches one by type id; it throws for an unknown id and returns null when
 * the id belongs to another item type.
 */
using library.item.libraryItem;

namespace state.items {
    public class SBonus : SBaseItem<LibraryItemBonus> {
        public SBonus(LibraryItemBonus libItem) : base(libItem) { }

        public static SBonus Of(int typeId) {
            return GameState.OfTypeId<SBonus>(typeId);
        }
    }

}
