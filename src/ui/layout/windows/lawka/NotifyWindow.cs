/*
 * Generic popup that shows a caller-given title and message with a single OK button that closes
 * it. The message wraps at 480 pixels inside a 580-pixel-wide window.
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
    public class NotifyWindow : SimplePopupBase {
        private readonly L _message;
        private readonly L _title;

        public NotifyWindow (L title, L message) : base (true, false) {
            _message = message;
            _title = title;
        }


        protected override IObj ContentPane () {
            return X.VDiv ()[
                Txt.AccentMultilineGeoAligned (_message, 480),
                Btn.AlwaysGreen (L.Btn.Ok, () => { MWindow.Pop (); } )
            ];
        }

        protected override L Title () {
            return _title;
        }

        protected override U Width () {
            return 580;
        }

        protected override U Height () {
            // The height follows the content, so a longer message makes the popup taller instead
            // of being clipped.
            return U.Content;
        }
    }
}
