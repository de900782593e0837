/*
 * Base class for upgrade-style Ahoy windows. AhoyContent asks the subclass for its rows through
 * NowAvailable, gates a "now available" header on ShowNowAvailableText, and lists the rows in a
 * dark area above OK and Share buttons. Subclasses override ShareAction and ShowNowAvailableText
 * to change the posting or hide the header.
 */
using System.Collections.Generic;
using System.Linq;
using state.items;
using system.localization;
using tutor.tag;
using ui.layout.resource;
using ui.managers;
using ui.q.lego;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
    public abstract class AhoyUpgrade : Ahoy {
        /// <summary>
        /// Each triplet is one row, holding the item for the tooltip frame, the left text and the
        /// text pushed to the right.
        /// </summary>
        protected abstract List<Triplet<Item, L, L>> NowAvailable();

        protected override IObj AhoyContent() {
            // NowAvailable is called once per build, and its list gives the rows in order.
            var nowAvailable = NowAvailable();
            // OK is tagged "ok" and pops the window. Share calls the overridable ShareAction.
            return X.VDiv(U.Parent, null, 12, 12, 0, 12, 12)[new IObj[] {
                X.Div(Ext.Bool(ShowNowAvailableText()))[new IObj[] {
                    Txt.AhoyAccent(L.Wnd.Ahoy.Available.Now)
                }],
                Area.Dark(null, null)[new IObj[] {
                    X.VDiv(U.Parent, null, 0, 0, 0, 0, 12)[
                        nowAvailable.Select(el => X.HDiv(U.Parent)[new IObj[] {
                            Frame.SmallWithTooltip(el.First),
                            WinBlock.Spacer(12),
                            Txt.AhoyAccent(el.Second),
                            WinBlock.FillSpacer(),
                            Txt.AhoyAccent(el.Third)
                        }]).ToArray()
                    ]
                }],
                X.HDiv(null, null, 0, 0, 0, 0, 12)[new IObj[] {
                    Btn.AlwaysGreen(L.Btn.Ok, MWindow.Pop, 168).Tag("ok"),
                    Btn.AlwaysBlue(L.Btn.Share, ShareAction, 168)
                }]
            }];
        }

        protected virtual void ShareAction() {
            system.fb.Share.CommonShare(GetType().Name);
        }

        protected virtual bool ShowNowAvailableText() {
            return true;
        }
    }
}
