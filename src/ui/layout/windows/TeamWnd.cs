/*
 * Builds a four-tab team window: the player's level and summed stat bonuses, a filterable hero
 * roster with hire and upgrade buttons, an inventory of owned resources and hero items, and a shop
 * of lootboxes and shop items. Values are read from GameState and pushed into AVar fields that the
 * layout binds through Repeat, Map and visibility flags. RecalcBonuses refills the bonus list
 * whenever tab 0 is selected. UpdateHeroList rebuilds the roster when the hero tab is built, when
 * a class filter is toggled and after a hire request. The filter flags and roster are static, so
 * every TeamWnd instance shares them and they keep their values after the window closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem;
using library.item.libraryItem.hero;
using library.lootBox.lootBoxRewards;
using library.root;
using library.simpleReward;
using state;
using state.assetkey;
using state.items;
using state.lootbox;
using state.reject;
using state.utils;
using state.wheretoget;
using system.localization;
using ui.layout.resource;
using ui.layout.utils;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.lego.windows.brick;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using tutor.tag;
using utils.lang;

namespace ui.layout.windows
{
    public class TeamWnd : TabbedWindow
    {
        /// <summary>
        /// Tab index passed to the constructor; MakeTabs applies it only after all four tabs have
        /// been added.
        /// </summary>
        private readonly int _activeTab;
        /// <summary>
        /// One entry per displayed stat: the bonus item, the text for the level-based value and the
        /// text for the extra value. It stays empty until RecalcBonuses runs, so the character grid
        /// has no cells before then.
        /// </summary>
        private readonly AVar<List<Triplet<SBonus, L, L>>> _playerBonuses = new AVar<List<Triplet<SBonus, L, L>>>(new List<Triplet<SBonus, L, L>>());
        /// <summary>
        /// Class filter flags, all true by default so the first view lists every class; being
        /// static, a filter the player turns off stays off in later windows.
        /// </summary>
        private static AVar<bool> _showSupport = new AVar<bool>(true);
        private static AVar<bool> _showRange = new AVar<bool>(true);
        private static AVar<bool> _showWarrior = new AVar<bool>(true);
        /// <summary>
        /// Null until UpdateHeroList first runs; HeroList calls it before binding the grid, so
        /// Repeat never sees the null.
        /// </summary>
        private static AVar<List<SHero>> _heroList = new AVar<List<SHero>>(null);
        private SHero _heroToShow;

        /// <summary>
        /// With the default of 0 the window opens on the character tab.
        /// </summary>
        public TeamWnd(int activeTab = 0) : base(true)
        {
            _activeTab = activeTab;
        }

        protected override double TabWidth()
        {
            return 160;
        }

        protected override int Width()
        {
            return 704;
        }

        protected override int Height()
        {
            return 810;
        }

        protected override L Title()
        {
            return L.Wnd.Title.Team;
        }

        /// <summary>
        /// The order of the AddTab calls fixes the indices: 0 character, 1 team, 2 inventory, 3
        /// Lawka. Callers passing activeTab and SelectTab's check on 0 both depend on this order.
        /// The team and Lawka tabs also pass a marker.
        /// </summary>
        protected override void MakeTabs()
        {
            AddTab(L.Tab.Character, PlayerInfo);
            AddTab(L.Tab.Team, HeroList, GameState.MarkerManager.HeroTabMarker);
            AddTab(L.Tab.Inventory, Inventory);
            AddTab(L.Tab.Lawka, Lawka, GameState.LootboxState.LootboxMarker);
            TabIndex = _activeTab;
        }

        /// <summary>
        /// Only the character tab needs work on selection; its bonuses are recomputed every time so
        /// they match the current level, collections and team.
        /// </summary>
        protected override void SelectTab(int index)
        {
            if (index == 0)
                RecalcBonuses();
        }

        /// <summary>
        /// Sums, for one bonus type, the level-based values in playerStats and the extra values
        /// whose SBonus has the same TypeId. Duplicate entries add up. For example, (Strength, 5)
        /// and (Strength, 3) give a main value of 8, and an extra of (Strength, 2.5) gives a second
        /// line for 2.5. A type with no matches yields 0, which is still shown as a main value.
        /// </summary>
        private Triplet<SBonus, L, L> Calc(int typeId, List<Pair<int, double>> playerStats,
            IEnumerable<Pair<SBonus, double>> extraBonuses)
        {
            SBonus item = GameState.OfTypeId<SBonus>(typeId);
            double value =
                (from s in playerStats where s.First == typeId select s.Second).Sum();
            double value2 =
                (from s in extraBonuses where s.First.TypeId == typeId select s.Second).Sum();
            L mainText = L.Item.Bonus.Value(typeId, value);
            // The 0.0001 threshold hides the extra line when the sum is zero or negative and also
            // when floating-point leftovers make it tiny, so the cell shows only the main value.
            L extraText = value2 <= 0.0001 ? L.Fixed(string.Empty) : L.Item.Bonus.Extravalue(typeId, value2);
            return new Triplet<SBonus, L, L>(item, mainText, extraText);
        }

        private IObj PlayerInfo()
        {
            // Progress is measured from the start of the current level. For example, with cur 100,
            // next 250 and total experience 175, gained is 75, needed is 150 and the bar reads
            // 0.5. A negative nextLevelXp fills the bar. A positive one shows "gained/needed";
            // otherwise only the gained number is shown, through the two divs with opposite
            // Ext.Bool conditions.
            int curLevelXp = PlayerLevelsInfo.CurLevelXp();
            int nextLevelXp = PlayerLevelsInfo.NextLevelXp();
            int gainedXp = GameState.OfTypeId(PermanentId.IdExperience).NumValue.Get() - curLevelXp;
            int neededXp = nextLevelXp - curLevelXp;
            return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 0, Anchor.MiddleTop)[
                X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 12)[
                    X.Img("ui.frame.wood_hero")[
                        X.Img("coregame.tile.hero")
                    ],
                    X.VDiv(U.Parent, U.Parent, 0, 0, 0, 0, 8)[
                        Txt.AccentLeft(L.Fixed(GameState.Name.Get())),
                        Area.Light(U.Parent, U.Parent)[
                            X.VDiv(U.Parent, U.Parent, 0, 0, 0, 0, 6)[
                                X.HDiv(U.Parent)[
                                    Txt.AccentLeft(L.Wnd.Player.Level),
                                    ResInfo.Of(GameState.OfTypeId(PermanentId.IdPlayerLevel))
                                ],
                                X.ProgressBar(464, new AVar<double>((nextLevelXp < 0) ? 1 : (((double) gainedXp) / ((double) neededXp))), 1),
                                X.HDiv(Ext.Bool(nextLevelXp > 0))[
                                    Txt.Accent(gainedXp),
                                    Txt.Accent(L.Fixed("/")),
                                    Txt.Accent(neededXp)
                                ],
                                X.Div(Ext.Bool(nextLevelXp <= 0))[
                                    Txt.Accent(gainedXp)
                                ]
                            ]
                        ]
                    ]
                ],
                WinBlock.Spacer(8),
                Txt.Accent(L.Wnd.Player.Common),
                WinBlock.Spacer(8),
                Area.Light(U.Parent, U.Content)[
                    X.GridDiv(U.Parent, U.Content, 3, 196, 64, 0, 0, 0, 0, 12, 12, Anchor.LeftTop)[_playerBonuses.Repeat(delegate(Triplet<SBonus, L, L> b)
                    {
                        // Each cell is 196 by 64 in a three-column grid: the bonus frame with
                        // tooltip on the left, and on the right the main value above the extra
                        // value in yellow.
                        return X.HDiv(196, 64, 0, 20, 0, 0, 12)[
                            Frame.SmallWithTooltip(b.First),
                            X.VDiv(U.Parent, U.Parent, 0, 0, 0, 0, 0)[
                                Txt.AccentRight(b.Second),
                                Txt.AhoyYellowRight(b.Third)
                            ]
                        ];
                    })]
                ]
            ];
        }

        /// <summary>
        /// Combines three sources. The bonuses of every collection at its current level, the
        /// ExtraBonuses of heroes whose IsInTeam is true (keys turned into SBonus) and the level
        /// table for the player's current level. Heroes outside the team contribute nothing.
        /// Setting _playerBonuses replaces the whole list bound by the character grid.
        /// </summary>
        private void RecalcBonuses()
        {
            IEnumerable<Pair<SBonus, double>> collectionBonuses = GameState.ListAll<SCollection>().SelectMany((SCollection c) => c.CurLevelBonuses.Get());
            IEnumerable<Pair<SBonus, double>> bonuses = from h in GameState.ListAll<SHero>()
                                                        where h.IsInTeam.Get()
                                                        from p in h.ExtraBonuses
                                                        select new Pair<SBonus, double>(SBonus.Of(p.Key),
                                                            p.Value.Get());
            // Materialising the query once avoids re-running both LINQ queries in each of the
            // thirteen Calc calls below.
            List<Pair<SBonus, double>> list = collectionBonuses.Concat(bonuses).ToList<Pair<SBonus, double>>();
            List<Pair<int, double>> bonusesForLevel = PlayerLevelsInfo.GetBonusesForLevel(GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get());
            // The order of these Calc calls is the order of the cells in the three-column grid; a
            // bonus type left out here is never shown, even if a collection or hero grants it.
            _playerBonuses.Set(new List<Triplet<SBonus, L, L>>
            {
                Calc(PermanentId.BonusStrength, bonusesForLevel, list),
                Calc(PermanentId.BonusStamina, bonusesForLevel, list),
                Calc(PermanentId.BonusAgility, bonusesForLevel, list),
                Calc(PermanentId.BonusHealth, bonusesForLevel, list),
                Calc(PermanentId.BonusAttack, bonusesForLevel, list),
                Calc(PermanentId.BonusArmor, bonusesForLevel, list),
                Calc(PermanentId.BonusCrit, bonusesForLevel, list),
                Calc(PermanentId.BonusCritMultiplier, bonusesForLevel, list),
                Calc(PermanentId.BonusDodge, bonusesForLevel, list),
                Calc(PermanentId.BonusAntiCrit, bonusesForLevel, list),
                Calc(PermanentId.BonusAntiDodge, bonusesForLevel, list),
                Calc(PermanentId.BonusIgnoreArmor, bonusesForLevel, list),
                Calc(PermanentId.BonusMovementSpeed, bonusesForLevel, list)
            });
        }

        /// <summary>
        /// When all three filters are off, all becomes true and every class is shown rather than an
        /// empty grid. Heroes whose class is none of the three are never listed. For example, with
        /// only support on, just support heroes appear. Sorting is by level, highest first, then by
        /// Sorting, so unhired heroes at level 0 come after hired ones.
        /// </summary>
        private void UpdateHeroList()
        {
            bool s = _showSupport.Get();
            bool r = _showRange.Get();
            bool w = _showWarrior.Get();
            bool all = !s && !r && !w;
            _heroList.Set((from h in GameState.ListAll<SHero>()
                            where (h.LibItem.HeroPirateClass == HeroPirateClass.Support && (s || all))
                            || (h.LibItem.HeroPirateClass == HeroPirateClass.Range && (r || all))
                            || (h.LibItem.HeroPirateClass == HeroPirateClass.Warrior && (w || all))
                            orderby h.Level.NumValue.Get() descending, h.LibItem.Sorting
                            select h).ToList());
        }

        private IObj HeroList()
        {
            // Rebuilt on every tab build so hires and level-ups made elsewhere are reflected.
            UpdateHeroList();

            return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)
            [
                // filters
                X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 12)
                [
                    ClassSelector(_showSupport, "ui.equipment.class.support", L.Wnd.Equip.Class.Support),
                    ClassSelector(_showRange, "ui.equipment.class.shooter", L.Wnd.Equip.Class.Range),
                    ClassSelector(_showWarrior, "ui.equipment.class.warrior", L.Wnd.Equip.Class.Warrior)
                ],
                // heroes
                Area.Light(U.Parent, U.Parent)
                [
                    X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)
                    [
                        X.GridDiv(U.Parent, U.Content, 4, 140, 204, 6, 6, 0, 0, 12, 12, Anchor.LeftTop)
                        [
                            _heroList.Repeat(hero => 
                                X.VDiv(140, 204, 0, 0, 0, 0, 4)
                                [
                                    HeroFrame(hero),
                                    HeroButton(hero)
                                ]
                            )
                        ]
                    ]
                ]
            ];
        }

        /// <summary>
        /// A hero counts as hired when its level is above 0, and only then does the metal frame
        /// become a button opening HeroInfo. Fake heroes show the locked image and get no level
        /// bar. The check and exclaim markers are bound to IsInTeam and GlobalMarker.
        /// </summary>
        private IObj HeroFrame(SHero hero)
        {
            bool hired = hero.Level.NumValue.Get() > 0;
            IImg root = hired ? X.Btn("ui.frame.metal", () => MWindow.HeroInfo(hero, false)) : X.Img("ui.frame.metal");
            root.Add(X.Img(hero.IsFake ? "ui.frame.locked" : hero.AssetKey(AssetSize.Normal)));
            root.Add(X.ImgFixed("ui.marker.check", hero.IsInTeam, null, null, 0, 0, 0, 0, Anchor.RightTop, null, 0, 0, 1, 1, 0, 2));
            root.Add(X.ImgFixed("ui.marker.exclaim", hero.GlobalMarker, null, null, 0, 0, 0, 0, Anchor.LeftTop, null, 10, 0, 1, 1, 0, 2));

            if (!hero.IsFake)
            {
                // Hired heroes show level and tier letter. Unhired heroes show progress toward the
                // first cost entry, for example "12/30" when 12 of the required 30 units are held.
                // This reads Cost[0], so every non-fake hero needs at least one cost entry.
                root.Add(X.ImgSlicedFixed("village.level_bar", 128, null, 0, 0, 0, 0, Anchor.MiddleBottom, 0, 4, 1, 1, 2)
                [
                    X.ImgFixed(hero.ClassAssetKey, null, null, 0, 0, 0, 0, Anchor.LeftMiddle, null, 2, -2),
                    hired ? X.HDivFixed(U.Parent, null, 20, 0, 0, 4, 6)
                    [
                        X.Img("ui.rating.lightstar"),
                        Txt.SmallerLight(hero.Level.ValueFormatted),
                        X.Img("ui.marker.team.mastery"),
                        Txt.SmallerLight(hero.Tier.NumValue.Map(L.Hero.Tier.Letter))
                    ] : X.HDivFixed(U.Parent, null, 20, 0, 0, 4, 6)
                    [
                        X.Img("ui.marker.team.fragment"),
                        Txt.SmallerLight(L.Fixed($"{GameState.OfTypeId(hero.LibItem.Cost[0].TypeId).NumValue.Get()}/{hero.LibItem.Cost[0].Amount}"))
                    ]
                ]);
            }

            return root;
        }

        /// <summary>
        /// Chooses among four buttons: disabled "soon" for fake heroes, "improve" for hired ones,
        /// "hire" when the first cost is affordable, and a dark info button otherwise. The improve
        /// and hire buttons are tagged with the hero's TypeId so other code can find them by tag.
        /// </summary>
        private IObj HeroButton(SHero hero)
        {
            if (hero.IsFake)
            {
                return Btn.Disabled(L.Wnd.Soon0, U.Parent);
            }
            bool hired = hero.Level.NumValue.Get() > 0;
            if (hired)
            {
                return TagStorage.Tag(Btn.AlwaysGreen(L.Btn.Improve, () => MWindow.HeroInfo(hero, false), U.Parent), "upgrade_hero_" + hero.TypeId);
            }
            CostItem cost = hero.LibItem.Cost[0];
            int curresvalue = GameState.OfTypeId(cost.TypeId).NumValue.Get();
            // The comparison is inclusive: holding exactly 30 of a cost of 30 is enough to hire.
            bool enough = curresvalue >= cost.Amount;
            if (enough)
            {
                // UpdateHeroList is passed to BuyHero as a callback, so the roster can be rebuilt
                // once the hire request completes.
                return TagStorage.Tag(X.BtnSliced("ui.btn.blue", () => RpcLock.BuyHero(hero, UpdateHeroList), U.Parent, null, 0, 0, 0, 4), "hire_" + hero.TypeId)[
                    Txt.BtnBlue(L.Btn.Hero.Hire)
                ];
            }
            else
            {
                // The resource is looked up when clicked. HeroRuneFinder gets the first chance to
                // show its own window; the generic missing-resources window opens only when it
                // declines.
                return X.BtnSliced("ui.btn.dark", () => {
                    SResource resource = GameState.OfTypeId<SResource>(cost.TypeId);
                    bool specialWindow = HeroRuneFinder.ShowSpecialWindow(resource);
                    if (!specialWindow)
                    {
                        MWindow.MissingForHero(hero);
                    }
                }, U.Parent, null, 0, 0, 0, 4)[
                    X.ImgFixed("ui.marker.info", null, null, 0, 0, 0, 0, Anchor.RightTop, null, -10, -10),
                    Txt.BtnDisabled(L.Btn.Hero.Hire)
                ];
            }
        }

        /// <summary>
        /// Toggles the shared flag and rebuilds the roster at once; the check mark is bound to the
        /// same flag, so it always matches the filter in use.
        /// </summary>
        private IObj ClassSelector(AVar<bool> show, string assetKey, L textKey)
        {
            return X.BtnSliced("ui.area.light", () => { show.Set(!show.Get()); UpdateHeroList(); }, U.Parent, U.Content, 12, 12, 12, 12, null, 1, 1, 1, 1, null, false)
            [
                X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)
                [
                    X.Img(assetKey),
                    Txt.Accent(textKey),
                    X.ImgSliced("ui.area.light", 24, 24)
                    [
                        X.Img("mission.marker.check", show)
                    ]
                ]
            ];
        }

        /// <summary>
        /// Builds two scrolling grids of seven columns. The first lists SResource items except
        /// those tagged skill_item or hidden. The second lists every SHeroItem. Each cell's first
        /// argument is bound to its count being above zero. The set of cells is fixed by ToArray
        /// when the tab is built.
        /// </summary>
        private static IObj Inventory()
        {
            return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)
            [
                // playerbased items
                Area.Light(null, 262)
                [
                    X.VDiv(U.Parent, U.Parent, 0, 0, -4, 0, 4)
                    [
                        Txt.Accent(L.Wnd.Inventory.Skillres),
                        X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)
                        [
                            X.GridDiv(608, U.Content, 7, 64, 92, 8, 0, 12, 0, 24, 12, Anchor.LeftTop)
                            [
                                GameState.ListAll<SResource>().Where(r => (!r.LibItem.Tags.Contains("skill_item") && !r.LibItem.Tags.Contains("hidden"))).Select(r => 
                                    X.VDiv(r.NumValue.Map(v => v > 0), null, null, 0, 0, 0, 0, 4)
                                    [
                                        Frame.SmallWithTooltip(r),
                                        Txt.Accent(r.NumValue.CastToT())
                                    ]
                                ).ToArray<IObj>()
                            ]
                        ]
                    ]
                ],
                // account items
                Area.Light(null, 360)
                [
                    X.VDiv(U.Parent, U.Parent, 0, 0, -4, 0, 4)
                    [
                        Txt.Accent(L.Wnd.Inventory.Other),
                        X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)
                        [
                            X.GridDiv(U.Parent, U.Content, 7, 64, 92, 8, 0, 12, 0, 24, 12, Anchor.LeftTop)
                            [
                                GameState.ListAll<SHeroItem>().Select(r => 
                                    X.VDiv(r.NumValue.Map(v => v > 0), null, null, 0, 0, 0, 0, 4)
                                    [
                                        Frame.SmallWithTooltip(r),
                                        Txt.Accent(r.NumValue.CastToT())
                                    ]
                                ).ToArray<IObj>()
                            ]
                        ]
                    ]
                ]
            ];
        }

        /// <summary>
        /// Lootboxes come first, in the order LootboxState holds them, followed by shop items
        /// sorted by their Sort value, in a three-column grid.
        /// </summary>
        private static IObj Lawka()
        {
            return X.Div(U.Parent, U.Parent, 12, 12, 12, 12)
            [
                X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)
                [
                    X.GridDiv(U.Parent, U.Content, 3, 204, 256, 0, 0, 0, 0, 12, 12, Anchor.LeftMiddle)
                    [
                        GameState.LootboxState.Items.Select(Lootbox).Concat(
                        GameState.ListAll<SShopItem>().OrderBy(i => i.LibItem.Sort).Select(i => ShopItem(i.LibItem))).ToArray()
                    ]
                ]
            ];
        }

        /// <summary>
        /// Clicking the image opens a preview of the distinct reward type ids from all reward
        /// entries, in ascending order. For example, types 5, 3 and 5 give the list 3, 5. The
        /// ribbon shows an amount of 1 while ShowTimer is false and the refill countdown while it
        /// is true; the two divs use opposite conditions, so exactly one shows.
        /// </summary>
        private static IObj Lootbox(SLootBox lootbox)
        {
            return X.ImgSliced("ui.lawka.frame", 200, U.Content)
            [
                X.VDiv(null, null, 0, 0, 16, 12, 4)
                [
                    X.Btn(lootbox.LibItem.AssetKey, () => 
                    {
                        MWindow.LootboxPreview(lootbox.LibItem.Rewards.SelectMany(r => r.Reward).Select(r => r.TypeId).Distinct().OrderBy(r => r).ToList());
                    }, null, null, 0, 0, 0, 0, null, 1, "[Btn]", 1, false)
                    [
                        X.ImgFixed("ui.marker.info", null, null, 0, 0, 0, 0, Anchor.LeftTop, null, 0, 0)
                    ],
                    X.Img("ui.lawka.ribbon")[
                        X.Div(lootbox.ShowTimer.Not())[
                            Txt.Accent(L.Wnd.Lawka.Amount(1))
                        ],
                        X.HDiv(lootbox.ShowTimer, null, null, 0, 0, 0, 0, 12)[
                            X.Img("ui.timer"),
                            Txt.Accent(lootbox.TimeToRefill.Map(v => L.Fixed(TimeFormat.Format(v))))
                        ]
                    ],
                    lootbox.GetButton()
                ]
            ];
        }

        /// <summary>
        /// A shop tile shows the item's result amount and a buy button priced from LotCost. The
        /// balance is checked only on click.
        /// </summary>
        private static IObj ShopItem(LibraryItemShop item)
        {
            return X.ImgSliced("ui.lawka.frame", 200, U.Content)
                [
                    X.VDiv(null, null, 0, 0, 16, 12, 4)[
                        X.Img("ui.frame.ability", 0, 2)[
                            X.Img(GameState.OfTypeId(item.TypeId).AssetKey(AssetSize.Normal), 0, -1).WithTooltip(item.TypeId)
                        ],
                        X.Img("ui.lawka.ribbon")[
                            Txt.Accent(L.Wnd.Lawka.Amount(item.ResultReward.Amount))
                        ],
                        Btn.LawkaBtn(item.LotCost.Amount, GameState.OfTypeId(item.LotCost.TypeId).AssetKey(AssetSize.Tiny), () => 
                        {
                            // Reading the balance inside the handler means the check uses the
                            // amount held at click time rather than when the tab was built.
                            int curresvalue = GameState.OfTypeId(item.LotCost.TypeId).NumValue.Get();
                            bool enough = curresvalue >= item.LotCost.Amount;
                            if (enough)
                            {
                                // Only this branch sends a purchase. A shortfall in cost type 2
                                // opens the NoRubies window, and a shortfall in any other cost
                                // type opens the collection-missing window with the full lot cost.
                                RpcLock.BuyInLawka(item);
                            }
                            else if (item.LotCost.TypeId == 2)
                            {
                                MWindow.NoRubies();
                            }
                            else 
                            {
                                MWindow.MissingForCollection(new RejectEntry(GameState.OfTypeId(item.LotCost.TypeId), item.LotCost.Amount), true);
                            }
                        }, 176)
                    ]
                ];
        }
    }
}
