/*
 * Popup that previews a lootbox's possible contents as a grid of item icons with tooltips,
 * followed by an OK button that closes it. Each reward type id is resolved through GameState when
 * the content is built. A repeated id appears as a repeated icon.
 */
using System.Collections.Generic;
using System.Linq;
using state;
using system.localization;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;

namespace ui.layout.windows.lootbox {
    public class LootboxPreview : SimplePopupBase {
        private readonly List<int> _rewards;

        public LootboxPreview (List<int> rewards) : base (true, false) {
            _rewards = rewards;
        }

        /// <summary>
        /// Six 64-pixel columns with 12-pixel gaps take 6*64 + 5*12 = 444 pixels, exactly the grid
        /// width. Rows are added as needed, since the height follows the content.
        /// </summary>
        protected override IObj ContentPane () {
            return X.VDiv (U.Parent, U.Content, 12, 12, 12, 12, 12)[
                Txt.Accent (L.Wnd.Lootbox.Content),
                Area.Light ()[
                    X.GridDiv (444, U.Content, 6, 64, 64, 0, 0, 0, 0, 12, 12, Anchor.LeftTop)
                    [
                        //show items by icons
                        _rewards.Select (r => Frame.SmallWithTooltip (GameState.OfTypeId (r)))
                            .ToArray ()
                    ]
                ],
                Btn.AlwaysGreen (L.Btn.Ok, MWindow.Pop, width: 160)
            ];
        }

        protected override L Title () {
            return L.Wnd.Title.Lootbox;
        }

        protected override U Width () {
            return 520;
        }

        protected override U Height () {
            return U.Content;
        }
    }
}
