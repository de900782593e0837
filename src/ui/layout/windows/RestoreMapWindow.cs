/*
 * Builds a fixed 432 by 672 window that shows a stage map with one fragment image laid over it for
 * each fragment the player owns, capped at the count the stage needs. Which fragments appear comes
 * from a shuffle seeded by the user id, so the set stays stable between openings. The button is
 * chosen by comparing owned and needed counts: green sends the unlock request, dark opens the
 * missing-resource window.
 */
using System;
using System.Linq;
using state;
using state.items;
using state.reject;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.support;
using utils.lang;
using localization = system.localization;
using storage = system.storage;

namespace ui.layout.windows
{
    public class RestoreMapWindow : UntabbedWindowBase
    {
        private readonly SStage _stage;

        public RestoreMapWindow(SStage stage)
        {
            _stage = stage;
        }

        protected override int Width()
        {
            return 432;
        }

        protected override int Height()
        {
            return 672;
        }

        protected override localization.L Title()
        {
            return localization.L.Wnd.Title.Stage.Map;
        }

        protected override IObj WindowContent()
        {
            // Only the first unlock cost entry is read; it supplies both the fragment resource and
            // the needed amount.
            var fragment = _stage.LibItem.UnlockCost[0];
            var fragmentRes = GameState.OfTypeId(fragment.TypeId);

            var fragmentHave = fragmentRes.NumValue.Get();
            var needFragments = fragment.Amount;

            // A seed from the user id gives the same random keys per index on every call, so
            // gaining a fragment adds one image rather than reshuffling the others.
            var rnd = new Random(int.Parse(storage.LocalStorage.UserId));

            // Each index 0 to need minus one gets a random key, indices are sorted by key, and the
            // first owned-count are kept; for example need 5 and have 2 shows two fixed indices,
            // and have 3 keeps those two plus the next one.
            var randomFragments =
                Enumerable
                    .Range(0, needFragments)
                    .Select(r => new Pair<int, double>(r, rnd.NextDouble()))
                    .OrderBy(r => r.Second)
                    .Select(r => r.First)
                    .Take(fragmentHave);
            
            return X.VDiv(null, U.Parent, 0, 0, 12, 12, 12)[
                X.Img(_stage.GetMapBack())
                    [randomFragments.Select(f => X.Img(_stage.GetFragment(f))).ToArray()],
                Txt.AccentMultilineCenter(localization.L.Wnd.Stage.Restore, U.Parent, U.Parent),
                fragmentHave >= needFragments
                    ? X.BtnSliced("splash.btn.green", UnlockMap, 200, null, 0, 0, 0, 4)[
                        Txt.BtnGreen(localization.L.Btn.Stage.Restore)
                    ]
                    : X.BtnSliced("ui.btn.dark", MissingHandler, 200, null, 0, 0, 0, 4)[
                        X.ImgFixed("ui.marker.info", null, null, 0, 0, 0, 0, Anchor.RightTop, null,
                            -10, -10),
                        Txt.BtnDisabled(localization.L.Btn.Stage.Restore)
                    ]
            ];

            // Only sends the unlock request; this window does not close itself here.
            void UnlockMap()
            {
                RpcLock.UnlockStage(_stage.TypeId);
            }
            
            void MissingHandler()
            {
                // Passes the full needed amount, not the shortfall, to the missing-resource
                // window.
                MWindow.MissingForCollection(new RejectEntry(fragmentRes, needFragments), true);
            }
        }
    }
}
