/*
 * Wraps a shop library item in the base item state and adds nothing.
 */
using library.item.libraryItem;
using ui.x.prop;
using utils.SimpleJSON;

namespace state.items
{
    public class SShopItem : SBaseItem<LibraryItemShop>
    {
        public SShopItem(LibraryItemShop libItem) : base(libItem) {}
    }
}
