/*
 * A fixed-size, 500 by 240 popup that tells the user an update is required. It offers a single
 * green button that sends them to the app's store page.
 */
using ui.q.lego.@alias;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;
using static system.localization.L;

namespace ui.layout.windows
{
    public class UpdateWindow : basic.SimplePopupBase
    {
        public UpdateWindow() : base(false, true)
        {
        }

        protected override IObj ContentPane() =>
            X.VDiv(U.Parent, U.Parent, 8, 8, 8, 16, 24, Anchor.MiddleTop, 1, 1, 100)[
                Txt.NormalMultilineCenter(Error.Msg.Update.Required, U.Parent),
                ui.q.lego.@alias.Btn.AlwaysGreen(
                    system.localization.L.Btn.Error.Update,
                    () =>
                    {
                        // Application.OpenURL hands the address to the device, which opens it in
                        // the browser or store app. The handler does not pop this window itself.
                        Application.OpenURL(
                            "https://play.google.com/store/apps/details?id=com.destruction.seadevils.pro");
                    },
                    200)
            ];

        protected override system.localization.L Title() => Wnd.Title.Update.Required;
        protected override U Width() => 500;
        protected override U Height() => 240;
    }
}
