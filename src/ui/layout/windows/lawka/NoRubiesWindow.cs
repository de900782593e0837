/*
 * Fixed 520 by 200 popup that tells the player they lack rubies and offers a get-gems button
 * leading to the ruby shop.
 */
using system.localization;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;

namespace ui.layout.windows.lawka {
    public class NoRubiesWindow : SimplePopupBase {
        public NoRubiesWindow () : base (true, false) { }

        protected override IObj ContentPane () {
            return X.VDiv ()[
                Txt.Accent (L.Wnd.Lawka.Norubuies),
                Btn.GetGems (width: 184, action: () => {
                    // Clears the whole window stack first, so the shop opens alone rather than on
                    // top of this popup.
                    MWindow.PopAll ();
                    MWindow.RubyLawka ();
                })
            ];
        }

        protected override L Title () {
            return L.Wnd.Title.Norubies;
        }

        protected override U Width () {
            return 520;
        }

        protected override U Height () {
            return 200;
        }
    }
}
