/*
 * Lays out a timed promo window: a framed body from the subclass, any extra rewards, the
 * struck-out old price, a buy button with the current price, and a countdown. Prices come from the
 * promo's first cost entry; Buy checks the balance of the item with type id 2 before calling
 * RpcLock.BuyHeroPromo, otherwise it opens MWindow.NoRubies.
 */
using System.Collections.Generic;
using System.Linq;
using library.simpleReward;
using state;
using state.items;
using state.promo;
using system.localization;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine.Events;
using utils.lang;
using static state.GameState;
using static ui.managers.MWindow;
using static ui.q.lego.windows.WinBlock;
using static ui.x.X;

namespace ui.layout.windows.promo
{
    public abstract class BaseTimedHeroPromo : UntabbedWindowBase
    {
        protected PromoState Promo;

        public BaseTimedHeroPromo(PromoState promo) => Promo = promo;
        protected override int Width() => 584;
        protected override int Height() => 658;

        protected override L Title() => L.Wnd.Title.Promo(Promo.LibItem.TypeId);

        protected override IObj WindowContent()
        {
            // Only the first cost entry is read, so Cost must hold at least one.
            int price = Promo.LibItem.Cost[0].Amount;
            // This is an integer percent off: old price 500 and price 350 give 150 * 100 / 500 =
            // 30. OldPrice must not be zero.
            int discount = (Promo.LibItem.OldPrice - price) * 100 / Promo.LibItem.OldPrice;
            var extra = Extra();
            // A null title shrinks the top padding from 28 to 12 and the frame's top inset from 36
            // to 20.
            IObj title = ItemTitle();
            // The frame block and the timer stack from the top, with a gap of 4 between them.
            return VDiv( //window content container
                U.Parent, U.Parent, 0, 0, title == null ? 12 : 28, 0, 4, Anchor.MiddleTop
            )[
                ImgSliced( //frame container
                        "ui.lawka.frame", 512, U.Content,
                        22, 22, title == null ? 20 : 36, 24, Anchor.MiddleBottom
                    )[
                        title,
                        VDiv(U.Parent, U.Content)[
                            PromoBody(discount),
                            extra.Count > 0 ? Spacer(6) : null,
                            extra.Count > 0 ? Txt.AhoyAccent(L.Wnd.Promo.Includes) : null,
                            extra.Count > 0 ? Spacer(6) : null,
                            extra.Count > 0 ? RewardBlock.WithAmount(extra) : null,
                            Spacer(12),
                            VDiv(null, 88)[
                                Img("ui.lawka.topframe")[
                                    Txt.AhoyAccent(Promo.LibItem.OldPrice),
                                    ImgFixed("ui.lawka.strikeout", anchorStretch_H: 2)]],
                            BtnSliced( // green button
                                    "splash.btn.green", Buy, 272, null, 0, 0, 0, 4, isInputEnabled: true
                                )
                                [HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                                    Txt.BtnGreen(L.Btn.Hire.For),
                                    Img("res.gem.tiny"),
                                    Txt.BtnGreen(price)]
                                ]]],
                VDiv( //timer container
                    null, null, 0, 0, 0, 0, 4
                )[
                    Txt.Accent(L.Wnd.Promo.Expires.In),
                    HDiv(null, null, 0, 0, 0, 0, 12)[
                        Img("ui.timer"), Txt.LargeTimer(Promo.Timer)]]];
        }

        /// <summary>
        /// Gets the whole-percent discount for its badge.
        /// </summary>
        protected abstract IObj PromoBody(int discount);

        /// <summary>
        /// Each reward becomes a (type id, amount) pair. A reward that resolves to a hero is
        /// replaced by that hero's first cost entry, and pairs with an amount of 0 or less are
        /// dropped. An empty list hides the whole includes block.
        /// </summary>
        private List<Pair<int, int>> Extra() => Promo.LibItem.Rewards.Select(r =>
        {
            var heroInContent = OfTypeId(r.TypeId) as SHero;
            return heroInContent != null
                ? new Pair<int, int>(heroInContent.LibItem.Cost[0].TypeId, heroInContent.LibItem.Cost[0].Amount)
                : new Pair<int, int>(r.TypeId, r.Amount);
        }).Where(r => r.Second > 0).ToList();

        /// <summary>
        /// The default plate above the frame shows the name of the first reward's item; subclasses
        /// may return null to drop it.
        /// </summary>
        protected virtual IObj ItemTitle() => ImgFixed("ui.frame.piratename", anchorOut: Anchor.MiddleTop, offY: -16, anchorStretch_H: 2)
                [Txt.Accent(OfTypeId(Promo.LibItem.Rewards[0].TypeId).Name())]
            ;

        private void Buy()
        {
            var price = Promo.LibItem.Cost[0];
            if (OfTypeId(2).NumValue.Get() >= price.Amount)
            {
                RpcLock.BuyHeroPromo(Promo.LibItem.TypeId);
            }
            else
            {
                MWindow.NoRubies();
            }
        }
    }
}
