/*
 * Base for popups with a row of tabs and a stack of pages pushed over the selected tab.
 * MakeContent builds the frame and assigns _tabContainer and _content, then calls MakeTabs, where
 * subclasses register tabs through AddTab; it then selects tab 0 if nothing was chosen. Two AVar
 * ints drive every condition: _tabIx picks the tab, and _depth counts pushed pages. A tab pane
 * matches only at depth 0, and a pushed page matches only at its own depth. AddTab and Push both
 * need _content, so they are valid only from MakeContent onward.
 */
using ui.q.types;
using System;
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
using tutor.tag;

namespace ui.layout.windows.basic {
    public abstract class TabbedWindow : Popup {
        /// <summary>
        /// Number of pages pushed over the tab panes. At 0, the selected tab's pane condition
        /// holds.
        /// </summary>
        readonly AVar<int> _depth = new AVar<int>(0);
        /// <summary>
        /// Reactive copy of the selected index, read by the pane and button conditions.
        /// </summary>
        readonly AVar<int> _tabIx = new AVar<int>(0);
        readonly List<Tab> _tabs = new List<Tab>();
        readonly List<IObj> _tabStack = new List<IObj>();
        readonly U _tabWidth;

        IObj _content, _tabContainer;

        /// <summary>
        /// Plain copy of the selection. It is -1 until a tab is first selected, which lets
        /// MakeContent detect that MakeTabs chose none.
        /// </summary>
        int _tabIndex = -1;

        protected TabbedWindow(bool canClose) : base(canClose) { }

        protected abstract double TabWidth();

        protected abstract int Width();

        protected abstract int Height();

        protected abstract L Title();

        protected int TabIndex {
            set {
                // Setting the current index again returns early, so it neither reruns SelectTab
                // nor clears pushed pages.
                if(_tabIndex == value) return;
                _tabIx.Set(value);
                // Builds the tab's content on its first selection only.
                _tabs[value].RequireContent();
                _tabIndex = value;
                SelectTab(value);
                // Any tab switch discards every pushed page and resets depth to 0.
                PopAll();
            }
        }

        protected List<Tab> Tabs => _tabs;

        /// <summary>
        /// Wraps the content in one holder whose condition is true only while _depth equals its own
        /// level. For example, pushing at depth 1 creates a depth-2 holder, and raising _depth to 2
        /// makes the depth-1 holder's condition false.
        /// </summary>
        protected void Push(params IObj[] content) {
            var nextDepth = _depth.Get() + 1;
            var c = X.Div(_depth.Map(v => v == nextDepth), U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 1, "[Tab]")
                .Add(content);
            _depth.Set(nextDepth);
            _content.Add(c);
            _tabStack.Add(c);
        }

        protected abstract void MakeTabs();

        protected virtual void SelectTab(int index) {}

        /// <summary>
        /// ix is the list count before the add, so tabs are numbered 0, 1, 2 in call order. The
        /// pane condition requires depth 0 and a matching _tabIx. The content factory is not called
        /// here; RequireContent calls it later.
        /// </summary>
        protected void AddTab(L title, Func<IObj> content, Prop<bool> infoMarker = null, Prop<bool> newMarker = null) {
            var ix = _tabs.Count;
            var tabPane = X.Div(AFunc<bool>.Of(_depth, _tabIx, (int d, int x) => d == 0 && x == ix), U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 1, $"[Tab] {title}");
            _content.Add(tabPane);
            // Clicking the inactive button runs this lambda, which routes through the TabIndex
            // setter.
            var tab = new Tab(_tabIx.Map(v => v == ix), title, tabPane, content, infoMarker, newMarker, () => { TabIndex = ix; }, TabWidth());
            _tabContainer.Add(tab.Root);
            _tabs.Add(tab);
        }

        /// <summary>
        /// _tabContainer and _content are assigned inside this expression, so both exist before
        /// MakeTabs runs.
        /// </summary>
        protected sealed override IObj MakeContent() {
            var root = X.ImgSliced("ui.wnd.tabbed", Width(), Height(), 0, 0, 0, 0, null, 1, 1, 1, "Window")
                .Add(
                    X.ImgTiledFixed("ui.wnd.stitch", U.Default, Height() - 90, Anchor.LeftBottom, 8, 28),
                    X.ImgTiledFixed("ui.wnd.stitch", U.Default, Height() - 90, Anchor.RightBottom, 8, 28),
                    X.DivFixed(0, 0, Anchor.MiddleBottom, 0, 12)[
                        X.ImgTiledFixed("ui.wnd.stitch", U.Default, Width() - 52, Anchor.Middle, 0, 0, 90)],
                    X.VDiv(U.Parent, U.Parent).Add(
                        X.HDiv(U.Parent, 60, 0, 0, 0, 6, 0, null, 1, "header").Add(
                            X.BtnFixed("ui.btn.back", _depth.Map(v => v > 0), Pop, null, null, Anchor.LeftMiddle, 4),
                            Txt.WindowTitle(Title()),
                            X.BtnFixed("splash.btn.close", MWindow.Pop, null, null, Anchor.RightMiddle, 4).Tag("close")),
                        WinBlock.Spacer(10),
                        _tabContainer = X.HDiv(U.Parent, 58, 26, 0, 0, 0, 4, Anchor.LeftBottom, 1, "Tab container"),
                        _content = X.Div(U.Parent, U.Parent, 24, 24, -2, 26, null, 1, 1, 1, "Content")));
            MakeTabs();
            // If MakeTabs already set TabIndex, that choice stands. With no tabs, nothing is
            // selected and _tabIndex stays -1.
            if(_tabIndex == -1 && _tabs.Count > 0) {
                TabIndex = 0;
            }
            return root;
        }

        /// <summary>
        /// Removes the top pushed page and lowers depth by one, so the page below, or the tab pane
        /// at 0, matches again. The back button's condition is depth &gt; 0. Last() throws on an
        /// empty stack.
        /// </summary>
        protected void Pop() {
            _tabStack.Last().Destroy();
            _tabStack.RemoveAt(_tabStack.Count - 1);
            _depth.Set(_depth.Get() - 1);
        }

        /// <summary>
        /// Destroys all pushed pages at once and returns depth to 0 without touching the tab
        /// selection.
        /// </summary>
        void PopAll() {
            _tabStack.ForEach(t => t.Destroy());
            _tabStack.Clear();
            _depth.Set(0);
        }

        /// <summary>
        /// One tab's header plus its lazily built content. The header has two alternative buttons:
        /// a non-clickable one under the active condition, and a clickable one under its negation
        /// that runs the activator.
        /// </summary>
        protected class Tab {
            readonly IObj _pane;
            readonly Func<IObj> _content;
            readonly IObj _root;

            /// <summary>
            /// Public flag that starts false. It drives the max marker, which appears only on the
            /// inactive button.
            /// </summary>
            public readonly AVar<bool> MaxMarker = new AVar<bool>(false);

            IObj _contentCache;

            public Tab(
                Prop<bool> active,
                L title,
                IObj pane,
                Func<IObj> content,
                Prop<bool> infoMarker,
                Prop<bool> newMarker,
                UnityAction activator,
                double tabWidth
            ) {
                _pane = pane;
                _content = content;
                _root = X.Div(null, U.Parent, 0, 0, 0, 0, Anchor.MiddleTop).Add(
                    X.BtnSliced("ui.wnd.tab.active", active, null, tabWidth, 58, 0, 0, 10, 0, Anchor.MiddleTop, 1, 1, 1, 1, "tab-active", false).Add(
                        Txt.Tab(title),
                        X.ImgFixed("ui.wnd.tab.anchor", null, null, 0, 0, 0, 0, Anchor.MiddleBottom),
                        X.ImgFixed("ui.marker.new", newMarker ?? Ext.False, null, null, 0, 0, 0, 0, Anchor.RightTop, null, 10, -2, 1, 1, 0, 2),
                        X.ImgFixed("ui.marker.exclaim", infoMarker ?? Ext.False, null, null, 0, 0, 0, 0, Anchor.RightTop, null, 10, -2, 1, 1, 0, 3)),
                    X.Div(active.Not(), null, U.Content, 0, 0, 6, 0)[
                        X.BtnSliced("ui.wnd.tab.nonactive", activator, tabWidth, 44, 0, 0, 10, 0, Anchor.MiddleTop, 1, 1, 1, 1, "tab-inactive", false).Add(
                            X.ImgFixed("ui.marker.max", MaxMarker, null, null, 0, 0, 0, 0, Anchor.RightTop, null, 10, -2),
                            X.ImgFixed("ui.marker.new", newMarker ?? Ext.False, null, null, 0, 0, 0, 0, Anchor.RightTop, null, 10, -2, 1, 1, 0, 2),
                            X.ImgFixed("ui.marker.exclaim", infoMarker ?? Ext.False, null, null, 0, 0, 0, 0, Anchor.RightTop, null, 10, -2, 1, 1, 0, 3),
                            Txt.Tab(title))]);
            }

            public IObj Root => _root;

            /// <summary>
            /// Calls the factory at most once and adds the result to the tab's pane. Later calls
            /// return immediately.
            /// </summary>
            public void RequireContent() {
                if(_contentCache != null) return;
                _contentCache = _content();
                _pane.Add(_contentCache);
            }
        }
    }
}
