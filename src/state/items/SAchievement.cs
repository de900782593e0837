/*
 * Achievement state item that adds nothing beyond the generic base.
 */
using library.item.libraryItem;

namespace state.items {
    public class SAchievement : SBaseItem<LibraryItemAchievement> {

        public SAchievement(LibraryItemAchievement libItem) : base(libItem) {

        }
    }
}
