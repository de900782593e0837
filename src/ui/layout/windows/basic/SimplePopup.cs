/*
 * Holds a fixed width, height, title and content given at construction and returns each unchanged
 * from the SimplePopupBase hooks, so one class covers popups that need no layout logic of their
 * own.
 */
using ui.q.types;
using ui.x;
using ui.x.support;
using ui.x.iface;
using ui.x.prop;
using ui.managers;
using system.localization;

namespace ui.layout.windows.basic {
    public class SimplePopup : SimplePopupBase {
        readonly U _width;
        readonly U _height;
        readonly L _title;
        readonly IObj _content;

        /// <summary>
        /// Passes true as canClose, so every SimplePopup is built closable. The same content object
        /// is returned on every ContentPane call.
        /// </summary>
        public SimplePopup(U width, U height, L title, IObj content) : base(true) {
            _width = width;
            _height = height;
            _title = title;
            _content = content;
        }

        protected override IObj ContentPane() => _content;

        protected override L Title() => _title;

        protected override U Width() => _width;

        protected override U Height() => _height;
    }
}
