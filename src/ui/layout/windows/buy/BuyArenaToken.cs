/*
 * Window for buying arena tokens with rubies. It shows the token count against capacity, then
 * either the refill countdown or a full notice, one buy row per ruby-priced lot, and the ruby
 * balance. The buy rows are built once from the settings lots when WindowContent runs. Each button
 * checks the balance at click time and then calls either RpcLock.BuyArenaTokens or
 * MWindow.NoRubies.
 */
using state;
using state.assetkey;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.x.prop;
using ui.layout.windows.basic;
using ui.managers;
using state.items;
using UnityEngine.Events;
using ui.rpc;
using library.settings;
using library.settings.arenaTokenBuyCost;
using ui.x;
using ui.x.support;
using system.localization;
using utils.lang;
using ui.q.types;
using ui.x.iface;

namespace ui.layout.windows.buy {
    public class BuyArenaToken : UntabbedWindowBase {
        /// <summary>
        /// Type ids passed to GameState.OfTypeId to look up the ruby item and the refillable token
        /// item.
        /// </summary>
        const int RubyTypeId = 2;
        const int ArenaTokensTypeId = 1428;

        protected override int Width() => 552;

        protected override int Height() => 568;

        protected override L Title() => L.Wnd.Title.Arenatoken;

        protected override IObj WindowContent() {
            var ruby = GameState.OfTypeId(RubyTypeId);
            var tokens = GameState.OfTypeId<SRefillable>(ArenaTokensTypeId);

            var buyOptions = X.VDiv(U.Parent, null, 0, 0, 0, 0, 12);
            foreach(var lot in GameState.LibSettings.ArenaTokenBuyCost.Lots) {
                // Lots with an empty cost, or whose first cost entry is not rubies, get no row.
                // Only the first entry is read, so a lot costing 50 rubies plus something else is
                // checked and labelled at 50.
                if(lot.Cost.Count == 0 || lot.Cost[0].TypeId != RubyTypeId) continue;
                var rubyCost = lot.Cost[0].Amount;
                buyOptions.Add(
                    Area.Light()[
                        X.HDiv(U.Parent, U.Content).Add(
                            Txt.AccentLeft(L.Wnd.Food.Amount(lot.TokenAmount)),
                            Btn.GreenWithCost(L.Btn.Arenatoken.Buy, Ext.True, () => {
                                // The balance is read when the button is clicked, not when the row
                                // is built, so changes made while the window is open are
                                // respected.
                                if(ruby.NumValue.Get() >= rubyCost) {
                                    // Only the lot's token amount is sent.
                                    RpcLock.BuyArenaTokens(lot.TokenAmount);
                                } else {
                                    MWindow.NoRubies();
                                }
                            }, null, ruby, rubyCost, 240)
                        )
                    ]
                ); 
            }

            // The farming row requires a count below capacity and the full notice requires a count
            // at or above it, so exactly one of the two conditions holds for any count.
            return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12).Add(
                X.Div(U.Parent, 56)[
                    Txt.AccentMultilineCenter(
                        tokens.NumValue.Map(v => L.Wnd.Food.Count(v, tokens.Capacity)), 
                        U.Parent,
                        U.Parent)],
                WinBlock.Spacer(8),
                X.Img("ui.frame.ability")[
                    X.Img(tokens.AssetKey(AssetSize.Normal))],
                WinBlock.Spacer(8),
                X.HDiv(tokens.NumValue.Map(v => v < tokens.Capacity)).Add(
                    Txt.Accent(L.Wnd.Arenatoken.Farming),
                    WinBlock.Spacer(12),
                    Txt.Accent(tokens.SecondsToNext.Map(v => L.Fixed(TimeFormat.Format(v))))
                ),
                X.Div(tokens.NumValue.Map(v => v >= tokens.Capacity))[
                    Txt.Accent(L.Wnd.Arenatoken.Full)
                ],
                WinBlock.Spacer(8),
                buyOptions,
                WinBlock.Spacer(8),
                X.HDiv(U.Content).Add(
                    Txt.Accent(L.Wnd.Food.Resources),
                    WinBlock.Spacer(12),
                    X.Img("res.gem.tiny"),
                    WinBlock.Spacer(4),
                    Txt.Accent(ruby.ValueFormatted)));
        }
    }
}
