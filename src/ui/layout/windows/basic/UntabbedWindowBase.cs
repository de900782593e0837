/*
 * Single-page window with a back stack. MakeContent builds the frame, a header with back and close
 * buttons, and a content area whose base layer holds WindowContent() under the condition _depth ==
 * 0. Push layers pages above the base layer; Pop removes the top page and then calls OnBack.
 * OnReady runs once the frame exists, so subclasses can push pages from it.
 */
using ui.q.types;
using System.Linq;
using ui.x;
using ui.x.support;
using UnityEngine.Events;
using ui.x.iface;
using ui.x.prop;
using ui.managers;
using system.localization;
using System.Collections.Generic;
using ui.q.lego.windows;
using ui.q.lego.alias;
using state;

namespace ui.layout.windows.basic {
    public abstract class UntabbedWindowBase : Popup {
        List<IObj> _tabStack = new List<IObj>();
        AVar<int> _depth = new AVar<int>(0);
        IObj _content;

        protected UntabbedWindowBase() : base(true) { }

        /// <summary>
        /// The holder's condition is true only while _depth equals its level, so only the newest
        /// page matches. Requires _content, so call it from OnReady or later.
        /// </summary>
        protected void Push(params IObj[] content) {
            var nextDepth = _depth.Get() + 1;
            var c = X.Div(_depth.Map(v => v == nextDepth), U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 1, "[Tab]")
                .Add(content);
            _depth.Set(nextDepth);
            _content.Add(c);
            _tabStack.Add(c);
        }

        protected virtual void OnBack() {
        }

        /// <summary>
        /// Bound to the back button, whose condition is depth &gt; 0. OnBack runs after depth has
        /// dropped, so the hook sees the new level.
        /// </summary>
        void Pop() {
            _tabStack.Last().Destroy();
            _tabStack.RemoveAt(_tabStack.Count - 1);
            _depth.Set(_depth.Get() - 1);

            OnBack();
        }

        void PopAll() {
            _tabStack.ForEach(t => t.Destroy());
            _tabStack.Clear();
            _depth.Set(0);
        }

        protected abstract int Width();

        protected abstract int Height();

        protected abstract L Title();

        protected abstract IObj WindowContent();

        protected virtual void OnReady() {
        }

        /// <summary>
        /// WindowContent() is called here, inside the content expression, before OnReady.
        /// </summary>
        protected override IObj MakeContent() {
            var root = X.ImgSliced("ui.wnd.untabbed", Width(), Height(), 24, 24, 82, 26, null, 1, 1, 1, "Window");

            root.Add(
                X.ImgTiledFixed("ui.wnd.stitch", U.Default, Height() - 100, Anchor.LeftBottom, 8, 28),
                X.ImgTiledFixed("ui.wnd.stitch", U.Default, Height() - 100, Anchor.RightBottom, 8, 28),
                X.DivFixed(0, 0, Anchor.MiddleBottom, 0, 12)[
                    X.ImgTiledFixed("ui.wnd.stitch", U.Default, Width() - 52, Anchor.Middle, 0, 0, 90)],
                X.DivFixed(0, 0, Anchor.MiddleTop, 0, 68)[
                    X.ImgTiledFixed("ui.wnd.stitch", U.Default, Width() - 16, Anchor.Middle, 0, 0, 90)],
                X.HDivFixed(U.Parent, 60, 0, 0, 0, 0, 0, Anchor.MiddleTop, 0, 0).Add(
                    X.BtnFixed("ui.btn.back", _depth.Map(v => v > 0), Pop, null, null, Anchor.LeftTop, 4, 4, 1, 1, "Back"),
                    X.BtnFixed("splash.btn.close", MWindow.Pop, null, null, Anchor.RightTop, 4, 4, 1, 1, "Close"),
                    Txt.WindowTitle(Title())
                ),
                _content = X.Div(U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 1, "Content")[
                    X.Div(_depth.Map(d => d == 0), U.Parent, U.Parent)[
                        WindowContent()
                    ]
                ]
            );

            // Runs after _content is assigned, so Push works inside OnReady. It also runs before
            // the root is returned.
            OnReady();
            return root;
        }
    }
}
