/*
 * Shows an error popup with a centered message and one restart button; clicking it calls
 * MWindow.PopAll and then runs the action given to the constructor.
 */
using System;
using system.localization;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using UnityEngine.Events;
using U = ui.x.support.U;

namespace ui.layout.windows
{
    public class InitErrorWindow : SimplePopupBase
    {
        private readonly Action _action;
        private readonly L _title;
        private readonly L _description;

        public InitErrorWindow(Action action,
            L title = null,
            L msg = null) : base(true, true)
        {
            _action = action;
            // A null title or message falls back to the generic error title and the
            // something-went-wrong text, so callers can pass only the action.
            _title = title ?? L.Wnd.Title.Error;
            _description = msg ?? L.Error.Msg.Something_went_wrong;
        }

        protected override IObj ContentPane()
        {
            return X.VDiv(U.Parent, U.Content, 8, 8, 8, 16, 20, Anchor.MiddleTop, 1, 1, 1)[
                Txt.NormalMultilineCenter(_description, U.Parent, U.Default),
                Btn.AlwaysGreen(L.Btn.Error.Restart, delegate
                {
                    // Windows are popped before the callback runs, so any window the callback
                    // opens is left open.
                    MWindow.PopAll();
                    _action();
                }, 200)
            ];
        }

        protected override L Title() =>
            _title;

        protected override U Width() =>
            500;

        protected override U Height() =>
            U.Content;
    }
}
