/*
 * Builds the framed body shared by simple popups. MakeContent is sealed, so subclasses only supply
 * title, size and content, and may override the close-button condition. The base stacks a title
 * strip 60 high, a right-top close button that calls MWindow.Pop, and a holder for the content
 * pane.
 */
using ui.x;
using ui.x.support;
using UnityEngine.Events;
using ui.managers;
using ui.rpc;
using ui.q.types;
using ui.x.iface;
using ui.x.prop;
using system.localization;
using ui.q.lego.windows;
using state.items;
using state;

namespace ui.layout.windows.basic {
    public abstract class SimplePopupBase : Popup {
        protected abstract IObj ContentPane();

        protected SimplePopupBase(bool canClose, bool noShade = false) : base(canClose, noShade) { }

        protected sealed override IObj MakeContent() {
            var root = X.ImgSliced("splash.wnd.simple", Width(), Height(), 14, 14, 62, 16);

            // The content holder takes U.Content on an axis whose Width() or Height() reports
            // IsContent, and U.Parent otherwise. For example, a content-sized width with a fixed
            // height gives U.Content by U.Parent.
            root.Add(
                X.DivFixed(U.Parent, 60, Anchor.MiddleTop)[Txt.WindowTitle(Title())],
                X.BtnFixed("splash.btn.close", CloseButton(), MWindow.Pop, null, null, Anchor.RightTop, 4, 4),
                X.Div(Width().IsContent ? U.Content : U.Parent, Height().IsContent ? U.Content : U.Parent)[ContentPane()]);

            return root;
        }

        protected abstract L Title();

        protected abstract U Width();

        protected abstract U Height();

        /// <summary>
        /// Defaults to Ext.True. Overrides return another Prop&lt;bool&gt;, which is passed to the
        /// close button.
        /// </summary>
        protected virtual Prop<bool> CloseButton() => Ext.True;
    }
}
