/*
 * Confirmation popup shown after a purchase. It names the bought item and the amount received,
 * with an OK button that closes it. The constructor stores only the type id and amount. The item
 * itself is looked up in GameState when the content is built, and its small framed icon carries a
 * tooltip.
 */
using library.item.libraryItem.resultReward;
using state;
using state.items;
using system.localization;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.x;
using ui.x.iface;
using ui.x.support;

namespace ui.layout.windows.lawka {
    public class SomethingPurchasedWindow : SimplePopupBase {
        private ResultReward _reward;
        private readonly int _typeId;
        private readonly int _amount;

        public SomethingPurchasedWindow (int typeId, int amount) : base (true, false) {
            _typeId = typeId;
            _amount = amount;
        }

        protected override IObj ContentPane () {
            // Resolves the type id at build time, so the name and icon come from whatever
            // GameState holds when the popup renders.
            Item item = GameState.OfTypeId (_typeId);

            return X.VDiv (U.Parent, null, 12, 12, 12, 12, 0)[
                Txt.Accent (L.Wns.Lawka.Purchased),
                WinBlock.Spacer (8),
                Area.Light (U.Parent, U.Content)[
                    X.HDiv (U.Parent, null, 0, 0, 0, 0, 12)[
                        Frame.SmallWithTooltip (item),
                        Txt.AccentMultiline (item.Name (), U.Parent, U.Parent),
                        Txt.Accent (_amount)
                    ]
                ],
                WinBlock.Spacer (12),
                Btn.AlwaysGreen (L.Btn.Ok, () => { MWindow.Pop (); }, width: 160)
            ];
        }

        protected override L Title () {
            return L.Wnd.Title.Congratulation;
        }

        protected override U Width () {
            return 520;
        }

        protected override U Height () {
            return U.Content;
        }
    }
}
