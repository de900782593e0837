/*
 * Builds the arena window from four tab layouts and keeps them filled from the server. The
 * constructor switches the header to the arena view and OnClose switches it back; MakeTabs
 * registers the layouts in order and opens the tab given to the constructor. SelectTab starts the
 * RPC for the chosen tab, and the layouts read observable values through Map, MapNode and Repeat:
 * arena data in GameState.ArenaState, plus the rating list and its update time, which only this
 * window holds. Actions call RpcLock, and a short balance in the shop goes to NotEnough.
 */
using System.Collections.Generic;
using System.Linq;
using state;
using state.arena;
using state.assetkey;
using state.items;
using state.reject;
using system.localization;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.scene;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using utils;
using utils.lang;
using ArenaAttackTarget = api.R.ArenaAttackTarget;
using ArenaLogRow = api.R.ArenaLogRow;
using ArenaTopRow = api.R.ArenaTopRow;

namespace ui.layout.windows.arena
{
    /// <summary>
    /// The PvP arena: targets to attack and the defence team, the top rating, the arena shop and
    /// the fight history. Tab indices follow MakeTabs: 0 targets, 1 rating, 2 shop, 3 history. The
    /// arena header (tokens, coins, gems) shows while the window is open.
    /// </summary>
    public class ArenaWindow : TabbedWindow
    {
        /// <summary>
        /// The tab to open first, set in MakeTabs only after all four tabs are added, so it indexes
        /// a registered tab.
        /// </summary>
        private readonly int _tab;
        /// <summary>
        /// Starts as an empty list, so the rating tab shows no rows until the first ArenaGetTop
        /// reply; only the callback in SelectTab replaces it.
        /// </summary>
        private readonly AVar<List<ArenaTopRow>> _top = new AVar<List<ArenaTopRow>>(new List<ArenaTopRow>());
        /// <summary>
        /// Read inside the countdown's mapping, so a new top list shows its time without a rebuild.
        /// </summary>
        private int _topUpdateTs;

        public ArenaWindow(int tab) : base(true)
        {
            _tab = tab;
            // Paired with MHeader.Default in OnClose, so the arena header lasts exactly from
            // construction to close.
            MHeader.Arena();
        }

        protected override double TabWidth() =>
            160;

        protected override int Width() =>
            704;

        protected override int Height() =>
            810;

        protected override L Title() =>
            L.Wnd.Title.Arena;

        protected override void MakeTabs()
        {
            AddTab(L.Tab.Arena.Goals, Goals);
            AddTab(L.Tab.Arena.Rating, Rating);
            AddTab(L.Tab.Arena.Lawka, Shop);
            AddTab(L.Tab.Arena.History, History);

            // An index outside 0 to 3 matches no case in SelectTab and starts no request.
            TabIndex = _tab;
        }

        /// <summary>
        /// Each tab asks the server for its list when it is selected: targets only once they are
        /// stale, the shop only once it has expired, the rating and the history every time.
        /// </summary>
        protected override void SelectTab(int index)
        {
            switch (index)
            {
                case 0:
                    if (GameState.ArenaState.NeedRefreshGoals()) RpcLock.UpdateArenaTargets();
                    break;
                case 1:
                    // The rating is kept on this window, not in GameState; the callback stores the
                    // update time first, then sets _top, which redraws the rows through Repeat.
                    RpcLock.ArenaGetTop(ans =>
                    {
                        _topUpdateTs = ans.UpdateTimestamp;
                        _top.Set(ans.Top);
                    });
                    break;
                case 2:
                    // Targets and shop both come from ArenaState checks, so reopening a tab within
                    // their lifetime sends nothing.
                    if (GameState.ArenaState.ShopExpired()) RpcLock.ArenaGet();
                    break;
                case 3:
                    RpcLock.ArenaUpdateLog();
                    break;
            }
        }

        protected override void OnClose()
        {
            // Undoes the MHeader.Arena call made in the constructor.
            MHeader.Default();
        }


        /* Targets */

        private static IObj Goals()
        {
            // Read from GameState when the tab is built; the place, might, defenders and targets
            // shown come from its observable fields.
            var arena = GameState.ArenaState;
            return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)[
                Area.Light(U.Parent, U.Content)[
                    X.VDiv(U.Parent, U.Content, 0, 0, 0, 0, 8)[
                        X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                            X.Img("ui.pvp.medal"),
                            Txt.AccentLeft(L.Wnd.Arena.Yourplace),
                            Txt.Accent(arena.MyPlace.CastToT()),
                            WinBlock.FillSpacer(),
                            X.Img("ui.pvp.force"),
                            Txt.Accent(arena.Might.CastToT()),
                            WinBlock.Spacer(12),
                            X.Img("ui.timer"),
                            Txt.Accent(arena.TournamentExpire)
                        ],
                        X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                            Txt.AccentLeft(L.Wnd.Arena.Defence),
                            X.Div(U.Parent, null)[arena.Defenders.MapNode(Team)],
                            Btn.AlwaysGreen(L.Btn.Arena.Change, ChangeDefence, 200)
                        ]
                    ]
                ],
                Txt.Accent(L.Wnd.Arena.Pick),
                X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                    X.VDiv(U.Parent, U.Content, 0, 0, 0, 0, 12)[arena.Targets.Repeat(TargetRow)]
                ]
            ];
        }

        /// <summary>
        /// The defence team is saved on the server; the team window closes once it is accepted.
        /// </summary>
        private static void ChangeDefence()
        {
            // Unlike attack and revenge, this starts from the current defenders and passes true;
            // the chosen heroes go to UpdateArenaDefenders.
            MWindow.ArenaTeam(GameState.ArenaState.Defenders.Get(), RpcLock.UpdateArenaDefenders, true);
        }

        /// <summary>
        /// Tapping a target opens an empty attack team; the battle button starts the fight.
        /// </summary>
        private static IObj TargetRow(ArenaAttackTarget target)
        {
            // The lambda captures this row's target, so each row attacks its own user.
            return X.BtnSliced("ui.area.light", () =>
            {
                // A new empty list on each tap, so no earlier pick is carried into the next
                // attack; the chosen heroes and target.UserId go to ArenaAttack.
                MWindow.ArenaTeam(new List<int>(), heroes => RpcLock.ArenaAttack(heroes, target.UserId), false);
            }, U.Parent, U.Content, 12, 12, 12, 12)[
                X.VDiv(U.Parent, U.Content, 0, 0, 0, 0, 8)[
                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                        X.Img("ui.marker.star"),
                        Txt.AccentLeft((L)target.Level, 36),
                        Txt.AccentLeftEllipsis(L.Fixed(target.Name), U.Parent),
                        X.Img("ui.pvp.medal"),
                        Txt.AccentLeft((L)target.Place, 60),
                        X.Img("ui.pvp.force"),
                        Txt.AccentLeft((L)target.Might, 80)
                    ],
                    Team(target.Heroes)
                ]
            ];
        }

        /// <summary>
        /// Five small hero frames in slot order; an id of 0 is an empty slot.
        /// </summary>
        private static IObj Team(List<int> heroes)
        {
            // One frame per entry of the list; id 0 gets the placeholder image and is never looked
            // up with OfTypeId, so [12, 0, 7] shows type 12, the placeholder, then type 7.
            return X.HDiv(null, null, 0, 0, 0, 0, 8)[
                heroes.Select(id => Frame.Small(id == 0 ? "ui.rating.you" : GameState.OfTypeId(id).AssetKey(AssetSize.Small))).ToArray()
            ];
        }


        /* Rating */

        private IObj Rating()
        {
            // An instance method, unlike the other tabs, because it reads _top and _topUpdateTs.
            // The countdown formats the stored update time minus the server clock: an update at
            // 1000 with the clock at 940 shows the format of 60.
            return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)[
                X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                    Txt.AccentLeft(L.Wnd.Arena.Refresh.Rating),
                    X.Img("ui.timer"),
                    Txt.Accent(Ticker.ServerClock.Map(c => L.Fixed(TimeFormat.Format(_topUpdateTs - c))))
                ],
                X.HDiv(U.Parent, null, 12, 12, 0, 0, 8)[
                    Txt.AccentLeft(L.Wnd.Rating.Position, 96),
                    Txt.AccentCenter(L.Wnd.Rating.Name),
                    X.Img("ui.pvp.force")
                ],
                X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                    X.VDiv(U.Parent, U.Content, 0, 0, 0, 0, 0)[_top.Repeat(TopRow)]
                ]
            ];
        }

        /// <summary>
        /// Tapping a row opens that player's info.
        /// </summary>
        private static IObj TopRow(ArenaTopRow row)
        {
            // The row's Id is passed to UserInfo, so the tap opens that player, not the viewer.
            return X.Btn("ui.shade.white00", () => RpcLock.UserInfo(row.Id), U.Parent, U.Content)[
                X.HDiv(U.Parent, 32, 12, 12, 0, 0, 8)[
                    Txt.NormalLeft((L)row.Place, 50),
                    X.Img("ui.marker.star"),
                    Txt.NormalLeft((L)row.Level, 36),
                    Txt.NormalLeftEllipsis(L.Fixed(row.Name), U.Parent),
                    Txt.NormalRight((L)row.Might, 100)
                ]
            ];
        }


        /* Shop */

        private static IObj Shop()
        {
            var arena = GameState.ArenaState;
            // Only the first entry of the refresh cost is used, both for the button and for the
            // balance check, so the list must not be empty.
            var refreshCost = GameState.LibSettings.PvpArena.Shop.RefreshCost[0];
            // The item that pays for the refresh; its NumValue feeds the button's enabled check
            // below.
            var refreshRes = GameState.OfTypeId(refreshCost.TypeId);
            // The refresh button gets the balance check as a mapped flag, the refresh RPC, and
            // NotEnough for the shortfall. The lot list drops shop entries with no library lot and
            // sorts the rest by the lot's Order, recomputed whenever arena.Shop changes.
            return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)[
                X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                    Txt.AccentLeft(L.Wnd.Arena.Refresh.Store),
                    X.Img("ui.timer"),
                    Txt.Accent(arena.ShopExpire),
                    WinBlock.FillSpacer(),
                    Btn.GreenWithCost(L.Btn.Arena.Refresh, refreshRes.NumValue.Map(v => v >= refreshCost.Amount),
                        RpcLock.RefreshArenaShop, () => NotEnough(refreshRes, refreshCost.Amount),
                        refreshRes, refreshCost.Amount, 240)
                ],
                X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                    X.GridDiv(U.Parent, U.Content, 3, 204, 256, 0, 0, 0, 0, 12, 12, Anchor.LeftMiddle)[
                        arena.Shop.Map(s => s.Where(i => i.LibItem != null).OrderBy(i => i.LibItem.Order).ToList()).Repeat(ShopLot)
                    ]
                ]
            ];
        }

        /// <summary>
        /// A lot shows its first reward and is paid in arena coins; Amount counts the purchases, so
        /// a lot bought Limit times is sold out.
        /// </summary>
        private static IObj ShopLot(ArenaShopItem item)
        {
            // Never null here, because Shop filters out entries without a library lot before
            // calling this.
            var lot = item.LibItem;
            // Only the first reward is shown, so each lot needs at least one; with Limit 3 and
            // Amount 3 the button turns into the sold label.
            var reward = lot.Rewards[0];
            // Arena coins are both the price shown on the button and the balance checked on click.
            var coin = GameState.OfTypeId(PermanentId.IdArenaCoin);
            return X.ImgSliced("ui.lawka.frame", 200, U.Content)[
                X.VDiv(null, null, 0, 0, 16, 12, 4)[
                    Frame.Shop(reward.TypeId),
                    X.Img("ui.lawka.ribbon")[
                        Txt.Accent(L.Wnd.Lawka.Amount(reward.Amount))
                    ],
                    item.Amount >= lot.Limit
                        ? Btn.Disabled(L.Btn.Arena.Sold, 176)
                        : Btn.LawkaBtn(lot.Cost, coin.AssetKey(AssetSize.Tiny), () =>
                        {
                            // The balance is read at click time, so the check uses the current
                            // amount.
                            if (coin.NumValue.Get() >= lot.Cost)
                                RpcLock.BuyArenaShopItem(lot);
                            else
                                NotEnough(coin, lot.Cost);
                        }, 176)
                ]
            ];
        }

        /// <summary>
        /// Gems open the NoRubies window; any other resource, such as arena coins, opens the
        /// missing window with a RejectEntry for that resource and the required amount.
        /// </summary>
        private static void NotEnough(Item res, int required)
        {
            // Only the gem type id is special; every other type id falls to the generic missing
            // window.
            if (res.TypeId == PermanentId.IdGem)
                MWindow.NoRubies();
            else
                MWindow.MissingForCollection(new RejectEntry(res, required), true);
        }


        /* History */

        private static IObj History()
        {
            // One LogRow per entry of GameState.ArenaState.Log, which ArenaUpdateLog refreshes
            // each time this tab is selected.
            return X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                X.VDiv(U.Parent, U.Content, 12, 12, 12, 12, 12)[GameState.ArenaState.Log.Repeat(LogRow)]
            ];
        }

        /// <summary>
        /// A fight from the log: its result, the opponent and the place change. Every fight can be
        /// replayed; revenge opens an empty attack team when the server allows it.
        /// </summary>
        private static IObj LogRow(ArenaLogRow row)
        {
            // A PlaceDiff of 0 leaves both place children null, so nothing is shown; otherwise the
            // sign picks the arrow and the absolute value is shown, so -3 shows the down arrow and
            // 3. Without CanRevenge only the replay button is added.
            return Area.Light(U.Parent, U.Content)[
                X.VDiv(U.Parent, U.Content, 0, 0, 0, 0, 8)[
                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                        Txt.AccentLeft(row.Victory ? L.Wnd.Arena.Success : L.Wnd.Arena.Failure),
                        WinBlock.FillSpacer(),
                        Txt.Normal(DateUtils.FormatTsSimple(row.Timestamp))
                    ],
                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                        X.Img("ui.marker.star"),
                        Txt.AccentLeft((L)row.Level, 36),
                        Txt.AccentLeftEllipsis(L.Fixed(row.Name), U.Parent),
                        X.Img("ui.pvp.force"),
                        Txt.AccentLeft((L)row.Might, 80),
                        row.PlaceDiff == 0 ? null : X.Img(row.PlaceDiff > 0 ? "ui.pvp.up" : "ui.pvp.down"),
                        row.PlaceDiff == 0 ? null : Txt.AccentLeft((L)System.Math.Abs(row.PlaceDiff), 60)
                    ],
                    X.HDiv(null, null, 0, 0, 0, 0, 12)[
                        Btn.AlwaysBlue(L.Btn.Arena.Replay, () => RpcLock.ArenaReplay(row.Id), 200),
                        row.CanRevenge
                            ? Btn.AlwaysGreen(L.Btn.Arena.Revenge, () =>
                            {
                                // Revenge passes the log entry's Id, not a user id as in
                                // TargetRow, and starts from a new empty team.
                                MWindow.ArenaTeam(new List<int>(), heroes => RpcLock.ArenaRevenge(heroes, row.Id), false);
                            }, 200)
                            : null
                    ]
                ]
            ];
        }
    }
}
