/*
 * Base for reward popups: subclasses supply the text, button title, button handler and a list of
 * type id and amount pairs, and ContentPane stacks these as text, a light area with one framed
 * item per reward, and a green button. Width is fixed at 480 while height follows the content.
 */
using System.Collections.Generic;
using System.Linq;
using state;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.q.lego.@alias;
using ui.x;
using ui.x.iface;
using ui.x.support;
using utils.lang;
using localization = system.localization;

namespace ui.layout.windows.reward
{
    public abstract class SimpleRewardWindow : SimplePopupBase
    {
        protected SimpleRewardWindow() : base(true, false)
        {
        }

        protected override IObj ContentPane()
        {
            // Each reward pair becomes a column of a tooltip frame for the resource found by its
            // type id over its amount; an empty list leaves the row empty.
            return X.VDiv(U.Parent, U.Content, 12, 12, 12, 12, 12)[
                Txt.AccentMultilineCenter(Text(), U.Parent, U.Default),
                Area.Light()[
                    X.HDiv(null, null, 0, 0, 0, 0, 20)[
                        Rewards()
                            .Select(r => X.VDiv()[
                                Frame.SmallWithTooltip(GameState.OfTypeId(r.First)),
                                Txt.Normal(r.Second)
                            ]).ToArray()
                    ]
                ],
                Btn.AlwaysGreen(BtnTitle(), FarmHandler, 160)
            ];
        }

        protected override localization.L Title()
        {
            return localization.L.Wnd.Title.Reward;
        }

        protected override U Width()
        {
            return 480;
        }

        protected override U Height()
        {
            return U.Content;
        }

        protected abstract localization.L Text();
        protected abstract localization.L BtnTitle();
        /// <summary>
        /// Wired to the green button; each subclass decides what collecting means and when to
        /// close.
        /// </summary>
        protected abstract void FarmHandler();
        protected abstract List<Pair<int, int>> Rewards();
    }
}
