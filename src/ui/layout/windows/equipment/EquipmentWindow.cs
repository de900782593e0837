/*
 * Builds a hero's three-tab window: skills with level and mastery upgrades, equipment slots with
 * bonus tables, and a forge that works on the shared GameState.Forge. Displayed numbers, labels
 * and button states are reactive values, combined with AFunc.Of or turned into nodes with Map and
 * MapNode, so the window redraws when hero or forge state changes. Upgrade and equip buttons call
 * RpcLock, info and error popups go through MWindow, and forge controls call GameState.Forge
 * methods. The constructor sets the forge's type filter, and opening the Forge tab resets forge
 * state, so both steps touch state that outlives this window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem.hero;
using library.item.libraryItem.heroItem;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.lego.windows.brick;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using system.localization;
using state;
using state.assetkey;
using state.items;
using state.reject;
using state.equip;
using state.wheretoget;
using ui.x.prop;
using ui.x.support;
using UnityEngine.Events;
using static ui.q.lego.@alias.Btn;
using static ui.q.lego.windows.WinBlock;

namespace ui.layout.windows.equipment {
    public class EquipmentWindow : TabbedWindow {
        private readonly SHero _hero;

        /// <summary>
        /// Bonus ids for the left column of the Equip tab, shown in this order; each row shows the
        /// hero's ExtraBonuses value for that id, while the right-hand grid covers every id in
        /// PermanentId.Bonuses.
        /// </summary>
        private int[] _displayedBonuses = { PermanentId.BonusHealth, PermanentId.BonusAttack, PermanentId.BonusArmor, PermanentId.BonusCrit, PermanentId.BonusDodge, PermanentId.BonusAntiCrit, PermanentId.BonusAntiDodge, PermanentId.BonusIgnoreArmor };

        /// <summary>
        /// Maps the hero's pirate class one-to-one onto the forge's equipment type; any other class
        /// value throws ArgumentOutOfRangeException, so no window is built for it.
        /// </summary>
        public EquipmentWindow(SHero hero) : base(true) {
            _hero = hero;
            HeroEquipType type;
            switch (hero.LibItem.HeroPirateClass) {
                case HeroPirateClass.Warrior: type = HeroEquipType.Warrior; break;
                case HeroPirateClass.Range: type = HeroEquipType.Range; break;
                case HeroPirateClass.Support: type = HeroEquipType.Support; break;
                default: throw new ArgumentOutOfRangeException();
            }
            // The filter is set on the shared forge when the window is built, not when the Forge
            // tab opens, so the forge list already matches this hero's class.
            GameState.Forge.SetTypeFilter(type);
        }

        protected override void SelectTab(int index) {
            // Index 2 is the Forge tab because MakeTabs adds it third; reordering the tabs means
            // updating this constant. Other indices do nothing here, and the base method is not
            // called.
            if (index == /*Tab.Forge*/2) {
                GameState.Forge.ResetState(true);
            }
        }

        protected override double TabWidth() => 212;

        protected override int Width() => 704;
        protected override int Height() => 880;

        protected override L Title() => _hero.Name();

        /// <summary>
        /// The order of AddTab calls fixes the tab indices that SelectTab checks. Only the Equip
        /// tab gets a marker, _hero.EquipmentMarker, which is also bound to the Equip-all button.
        /// </summary>
        protected override void MakeTabs() {
            AddTab(L.Tab.Skills, () => HeroDetailedPane(_hero));
            AddTab(L.Tab.Equip, EquipTab, _hero.EquipmentMarker);
            AddTab(L.Tab.Forge, ForgeTab);
        }

        /// <summary>
        /// Reads Skills[0] to Skills[3] by index, so the hero must have at least four skill
        /// entries; a null entry gets the placeholder node from MakeSkillNode.
        /// </summary>
        private IObj HeroDetailedPane(SHero hero) {
            return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)[
                GeneralInfo(hero),
                X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 12)[LevelInfo(hero), TierInfo(hero)],
                L.Wnd.Equip.Skills.Accent(),
                X.ImgSliced("ui.area.light", U.Parent, 348, 10, 10, 12, 12, Anchor.MiddleTop, 1, 1, 1, "skills")[
                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 12, Anchor.MiddleTop)[
                        MakeSkillNode(hero.Skills[0]),
                        MakeSkillNode(hero.Skills[1]),
                        MakeSkillNode(hero.Skills[2]),
                        MakeSkillNode(hero.Skills[3])
                    ]
                ]
            ];
        }

        /// <summary>
        /// Label columns are a fixed 240 wide so the values line up. The team XP row shows the
        /// global PermanentId.TeamXp resource, not a value stored on the hero.
        /// </summary>
        private static IObj GeneralInfo(SHero hero) {
            return X.HDiv(U.Parent, null, 0, 0, 0, 0, 12, null, 1, "general info")[
                X.Img("ui.frame.metal", 0, 1)[X.Img(hero.AssetKey(AssetSize.Normal), 0, 1)],
                X.VDiv(U.Parent, U.Parent, 0, 0, 0, 0, 8, Anchor.MiddleTop, 1, 1, 1, "pirate description")[
                    Horizontal(12, Anchor.LeftMiddle)[
                        L.Wnd.Hero.Level.NormalLeft(240), ResInfo.Of("res.level.tiny", hero.Level.NumValue)
                    ],
                    Horizontal(12, Anchor.LeftMiddle)[
                        L.Wnd.Hero.Mastery.NormalLeft(240),
                        X.HDiv(null, null, 0, 0, 0, 0, 4, Anchor.LeftMiddle)[
                            ResInfo.Of("res.mastery.tiny", hero.Tier.NumValue.Map(L.Hero.Tier.Letter)),
                            hero.Tier.NumValue.Map(L.Hero.Tier.Name).Accent()
                        ]
                    ],
                    Horizontal(12, Anchor.LeftMiddle)[
                        L.Wnd.Hero.Class.NormalLeft(240),
                        ResInfo.Of(hero.ClassAssetKey, hero.ClassName)
                    ],
                    Horizontal(12, Anchor.LeftMiddle)[
                        L.Wnd.Hero.Teamxp.AccentLeft(240),
                        ResInfo.Of(GameState.OfTypeId(PermanentId.TeamXp))
                    ]
                ]
            ];
        }

        /// <summary>
        /// The progress bar is Xp / NextLevelExp, forced to 0 when NextLevelExp is 0 to avoid
        /// dividing by zero; for example Xp 30 of 120 fills 0.25.
        /// </summary>
        private static IObj LevelInfo(SHero hero) {
            // Button state: Max at max level; Info when XP is still needed but team XP is 0, or no
            // XP is needed yet the next level is rejected; otherwise Active. With needXp 50 and
            // team XP 10 it stays Active and sends the upgrade RPC. The Info action shows the main
            // reject, or, when there is none, a TeamXp entry for NeedExp. The needed-XP label
            // hides at max level.
            return X.ImgSliced("ui.area.light", U.Parent, U.Content, 12, 12, 8, 12, null, 1, 1, 1, "level info")[
                X.VDiv(U.Parent)[
                    Horizontal(0, null)[L.Wnd.Hero.Level.AccentLeft(), ResInfo.Of("res.level.tiny", hero.Level.NumValue)],
                    Spacer(8),
                    X.ProgressBar(294, AFunc<double>.Of(hero.Level.NextLevelExp, hero.Level.Xp,
                        (next, has) => next == 0 ? 0 : (double)has / next), 1),
                    Spacer(12),
                    Horizontal(0, null)[
                        Btn.WithInfo(L.Btn.Increase,
                            AFunc<ButtonState>.Of(hero.Level.LevelInfo.IsMaxLevel, hero.Level.NeedExp,
                                GameState.OfTypeId(PermanentId.TeamXp).NumValue, hero.Level.LevelInfo.IsNextLevelRejected, (isMaxLvl, needXp, hasXp, nextLvlRejected) =>
                                    isMaxLvl ? ButtonState.Max : (needXp > 0 && hasXp == 0) || (needXp == 0 && nextLvlRejected) ? ButtonState.Info : ButtonState.Active),
                            () => RpcLock.UpgradeHeroLevel(hero),
                            () => MWindow.MissingMasteryOrLevel(hero.Level, hero.Level.LevelInfo.NextLevelMainReject.Get() ?? new RejectEntry(GameState.OfTypeId(PermanentId.TeamXp), hero.Level.NeedExp.Get())),
                            144, "hero_level_upgrade"),
                        FillSpacer(),
                        X.Div(hero.Level.LevelInfo.IsMaxLevel.Not())[ResInfo.Of("res.xpteam.tiny", hero.Level.NeedExp)]
                    ]
                ]
            ];
        }

        private static IObj TierInfo(SHero hero) {
            // Mastery mirrors LevelInfo, but the progress bar is TierResource / NextTierCost, set
            // to 0 when the cost is 0; for example 15 of 60 fills 0.25.
            var tier = hero.Tier;
            // The button is Max at max tier, Info when the next tier is rejected, and Active
            // otherwise. At max tier the have/cost readout (e.g. "15 / 60") is hidden.
            return X.ImgSliced("ui.area.light", U.Parent, U.Content, 12, 12, 8, 12, null, 1, 1, 1, "mastery info")[
                X.VDiv(U.Parent)[
                    Horizontal(0, null)[L.Wnd.Hero.Mastery.AccentLeft(), ResInfo.Of("res.mastery.tiny", tier.NumValue.Map(L.Hero.Tier.Letter))],
                    Spacer(8),
                    X.ProgressBar(294, AFunc<double>.Of(tier.TierResource.NumValue, tier.NextTierCost,
                        (has, cost) => cost == 0 ? 0 : (double)has / cost), 1),
                    Spacer(12),
                    Horizontal(0, null)[
                        Btn.WithInfo(L.Btn.Increase, AFunc<ButtonState>.Of(tier.TierInfo.IsMaxLevel, tier.TierInfo.IsNextLevelRejected, (isMaxTier, rejected) => isMaxTier ? ButtonState.Max : rejected ? ButtonState.Info : ButtonState.Active),
                            () => RpcLock.UpgradeHeroTier(hero),
                            () => {
                                // The main reject is read with Get() at click time, so it reflects
                                // current state rather than state from when the node was built.
                                var mainReject = tier.TierInfo.NextLevelMainReject.Get();
                                // If the blocking item is a resource and
                                // HeroRuneFinder.ShowSpecialWindow returns true, that window
                                // stands in for the generic dialog and nothing else runs.
                                if (mainReject.Item is SResource && HeroRuneFinder.ShowSpecialWindow((SResource) mainReject.Item)) return;
                                // Fallback: the generic missing-requirement dialog for this tier
                                // and its main reject.
                                MWindow.MissingMasteryOrLevel(tier, mainReject);
                            },
                            144, null),
                        FillSpacer(),
                        X.Div(tier.TierInfo.IsMaxLevel.Not())[
                            X.HDiv()[
                                Frame.SmallWithTooltip(tier.TierResource),
                                tier.TierResource.ValueFormatted.Accent(),
                                L.Fixed("/").Accent(),
                                tier.NextTierCost.CastToT().Accent()
                            ]
                        ]
                    ]
                ]
            ];
        }

        /// <summary>
        /// Builds one skill column: frame, level number, upgrade button and a requirements panel
        /// that follows NextLevelRejects.
        /// </summary>
        private static IObj MakeSkillNode(SSkill skill) {
            // A null skill gets a static placeholder with an empty frame, a "soon" label and a
            // disabled button, with no reactive bindings.
            if (skill == null)
                return X.VDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                    SkillFrame.Normal(null, null),
                    L.Wnd.Soon0.Accent(),
                    Btn.Disabled(L.Btn.Improve, 144)
                ];
            // Level 0 shows an empty label instead of "0". The button uses the same
            // Max/Info/Active rule as the tier button, and its id string carries the skill's
            // TypeId so each column's button is distinct.
            return X.VDiv(U.Parent)[
                SkillFrame.Normal(skill, () => MWindow.SkillInfo(skill)),
                Spacer(8),
                skill.NumValue.Map((int lvl) => lvl == 0 ? L.Fixed(string.Empty) : (L) lvl).Accent(),
                Spacer(8),
                Btn.WithInfo(L.Btn.Increase, AFunc<ButtonState>.Of(skill.IsMaxLevel, skill.IsNextLevelRejected, (isMax, rejected) => isMax ? ButtonState.Max : rejected ? ButtonState.Info : ButtonState.Active),
                    () => RpcLock.UpgradeHeroSkill(skill),
                    () => MWindow.SkillRequiredResource(skill, skill.NextLevelMainReject.Get()),
                    144f, $"hero_skill_upgrade_{skill.TypeId}"),
                Spacer(12),
                X.Div(U.Parent, U.Content)[
                    skill.NextLevelRejects.MapNode((List<RejectEntry> v) => {
                        // A null reject list gives an empty node, so no requirement is drawn.
                        if (v == null) return X.Div();
                        // If any entry is rejected, only the single entry chosen by
                        // RejectEntry.GetMainReject is shown under the "Required" label.
                        if (v.Any((RejectEntry e) => e.Rejected)) {
                            var reject = RejectEntry.GetMainReject(v);
                            return X.VDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                                L.Wnd.Required.Accent(),
                                ResInfo.Of(reject.Item.AssetKey(AssetSize.Tiny), reject.Needed.GetSingleValue())
                            ];
                        } else {
                            // When nothing is rejected, the entries at indices 2 and 3 are shown
                            // as the costs, so this branch needs the list to hold at least four
                            // entries; indices 0 and 1 are not shown.
                            return X.VDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                                ResInfo.Of(v[2].Item.AssetKey(AssetSize.Tiny), v[2].Needed.GetSingleValue()),
                                ResInfo.Of(v[3].Item.AssetKey(AssetSize.Tiny), v[3].Needed.GetSingleValue())
                            ];
                        }
                    })
                ]
            ];
        }

        /// <summary>
        /// The top area has the hero portrait with level, mastery and class, six slot buttons
        /// placed around it, and Equip-all at the bottom. Below it, a scrolling column shows extra
        /// values for _displayedBonuses next to a two-column grid of base and extra values for each
        /// id in PermanentId.Bonuses.
        /// </summary>
        private IObj EquipTab() {
            // Slot offsets come from HeroSlot's (x0, y0) grid: slots 0, 2 and 4 sit left (x0 -1)
            // and 1, 3 and 5 right (x0 1). Slots 2 and 1 are top (y0 -1), 0 and 3 middle, 4 and 5
            // bottom.
            return X.VDiv(U.Parent, null, 12, 12, 12, 12, 12)[
                Area.Light(U.Parent, 348)[
                    X.ImgSlicedFixed("ui.equipment.frame.rounded", 160, 252, 0, 0, 0, 0, Anchor.MiddleTop, 0, 12)[
                        X.VDiv(null, U.Parent, 0, 0, 12, 0, 10, Anchor.MiddleTop)[
                            X.Img("ui.frame.metal", 0, 1)[X.Img(_hero.AssetKey(AssetSize.Normal), 0, 1)],
                            X.HDiv(U.Parent)[
                                ResInfo.OfAhoy("res.level.tiny", _hero.Level.NumValue.CastToT()),
                                FillSpacer(),
                                ResInfo.OfAhoy("res.mastery.tiny", _hero.Tier.NumValue.Map(L.Hero.Tier.Letter))
                            ],
                            X.HDiv(null, null, 0, 0, 0, 0, 4)[
                                X.Img(_hero.ClassAssetKey, 0, 1),
                                _hero.ClassName.AhoyAccent()
                            ]
                        ]
                    ],
                    HeroSlot(0, -1, 0),
                    HeroSlot(1, 1, -1),
                    HeroSlot(2, -1, -1),
                    HeroSlot(3, 1, 0),
                    HeroSlot(4, -1, 1),
                    HeroSlot(5, 1, 1),
                    X.DivFixed(160, 60, Anchor.MiddleBottom, 0, 12, 0, 0, 0, 0, 1)[
                        Btn.Green(L.Btn.Equip.Equipall, _hero.EquipmentMarker, EquipAll, 160)
                    ]
                ],
                X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[
                    L.Wnd.Equip.Parameters0.AccentCenter(208),
                    L.Wnd.Equip.Parameters.Arena.AccentCenter(U.Parent)
                ],
                X.HDiv(U.Parent, 304, 0, 0, 0, 0, 12)[
                    Area.Light(208, U.Parent)[
                        X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                            X.VDiv(U.Parent, U.Content, 0, 0, 0, 0, 4)[_displayedBonuses.Select(
                                (int b) => X.HDiv(U.Parent, 64, 0, 0, 0, 0, 0, Anchor.MiddleTop)[
                                    Frame.SmallWithTooltip(GameState.OfTypeId(b)),
                                    _hero.ExtraBonuses[b].Map(v => L.Item.Bonus.Value(b, v)).AccentRight()
                                ]).ToArray()]
                        ]
                    ],
                    Area.Light(U.Parent, U.Parent)[
                        X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                            X.GridDiv(U.Parent, U.Content, 2, 188, 64, 0, 0, 0, 0, 12, 12, Anchor.LeftTop)[
                                PermanentId.Bonuses.Select(
                                    (int b) => X.HDiv(188, 64, 0, 0, 0, 0, 12)[
                                        Frame.SmallWithTooltip(GameState.OfTypeId(b))[
                                            X.ImgFixed("ui.pvp.stat", null, null, 0, 0, 0, 0, Anchor.RightBottom, null, -2, -2)
                                        ],
                                        X.VDiv(U.Parent, U.Parent, 0, 0, 0, 0, 8)[
                                            _hero.BaseBonuses[b].Map(v => L.Item.Bonus.Value(b, v)).AccentRight(),
                                            _hero.ExtraBonuses[b].Map(v => L.Item.Bonus.Extravalue(b, v)).AhoyYellowRight()
                                        ]
                                    ]).ToArray()]
                        ]
                    ]
                ]
            ];
        }

        /// <summary>
        /// Asks EquipUtils for items to equip; an empty result shows an error notice and sends no
        /// RPC.
        /// </summary>
        private void EquipAll() {
            var list = EquipUtils.EquipAllItems(_hero);
            if (list.Count == 0) {
                MWindow.Notify(L.Wnd.Title.Error, L.Wnd.Equip.Noitems);
                return;
            }
            // The completion callback is empty; nothing beyond the RPC runs here when it finishes.
            RpcLock.EquipItems(list, _hero.TypeId, () => { });
        }

        /// <summary>
        /// ix indexes _hero.Slots, so it must be within that array; x0 and y0 are grid steps, not
        /// pixels.
        /// </summary>
        private IObj HeroSlot(int ix, int x0, int y0) {
            var slot = _hero.Slots[ix];
            var frame = slot.FrameAssetKey;
            var on_click = new UnityAction(() => {
                // Slots 4 and 5, any index above 3, always show the locked notice and never open
                // the picker.
                if (ix > 3) {
                    MWindow.Notify(EquipUtils.SlotTitle(ix), L.Wnd.Equip.Locked);
                    return;
                }
                // When the slot has no candidate items, a notice is shown instead of an empty
                // picker.
                var list = EquipUtils.GetEquipmentForSlot(_hero, ix);
                if (list.Items.Count == 0) {
                    MWindow.Notify(EquipUtils.SlotTitle(ix), L.Wnd.Equip.Noitems);
                    return;
                }
                // Opens the picker with the slot's candidate list from GetEquipmentForSlot.
                MWindow.PickEquip(_hero, ix, EquipUtils.GetEquipmentForSlot(_hero, ix));
            });

            // Position is 142 per x step and 112 per y step, so slot 4 (-1, 1) lands at (-142,
            // 112). The exclaim marker is shown by slot.Marker.
            return X.BtnFixed(frame, on_click, null, null, null, 142 * x0, 112 * y0, 1, 1, null, true)[
                X.Img(slot.BgAssetKey, 0, 1),
                X.Img(slot.FgAssetKey, 0, 2),
                X.ImgFixed("ui.marker.exclaim", slot.Marker, null, null, 0, 0, 0, 0, Anchor.RightTop, null, 10, 0, 1, 1, 0, 3)
            ];
        }

        /// <summary>
        /// Left block: amount buttons, where Max passes -1 to Forge.Plus and the others pass 10 and
        /// 2, next to the selected item between source and target counts. Right: two craft panels,
        /// gold and gem. Bottom: category tabs, the item grid and a sort toggle.
        /// </summary>
        private IObj ForgeTab() {
            return X.Div(U.Parent, U.Parent)[
                X.ImgSlicedFixed("ui.equipment.frame.rounded", 436, 300, 0, 0, 0, 0, Anchor.LeftTop, 12, 12, 1, 1, 1)[
                    X.HDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)[
                        X.VDiv(null, null, 0, 0, 0, 0, 12)[
                            Btn.Green(L.Wnd.Max, GameState.Forge.CanMax, () => GameState.Forge.Plus(-1), 120),
                            Btn.Green(L.Fixed("+10"), GameState.Forge.CanPlus10, () => GameState.Forge.Plus(10), 120),
                            Btn.Green(L.Fixed("+2"), GameState.Forge.CanPlus2, () => GameState.Forge.Plus(2), 120),
                            Btn.Green(L.Btn.Equip.Reset, GameState.Forge.CanReset, () => GameState.Forge.Reset(), 120)
                        ],
                        X.VDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                            GameState.Forge.SourceCount.AhoyAccent(),
                            X.Img("ui.equipment.forge.frame", 0, 1)[
                                GameState.Forge.SelectedItem.MapNode((SHeroItem sel) => {
                                    // With no selection an empty circle with a plus icon is drawn
                                    // at the same -71 offset the selected item uses.
                                    if (sel == null)
                                        return X.ImgFixed("ui.equipment.ui.circle", null, null, 0, 0, 0, 0, null, null, 0, -71)[
                                            X.Img("coregame.ability.plus", 0, 1)
                                        ];
                                    // The selected item opens its info window when clicked, and
                                    // its amount overlay follows Forge.SelAmount, not the item
                                    // itself.
                                    return X.BtnFixed(sel.BackAssetKey(AssetSize.Small), () => MWindow.EquipInfo(sel), null, null, null, 0, -71, 1, 1, null, false)[
                                        X.Img(sel.AssetKey(AssetSize.Small), 0, 1),
                                        X.Img(sel.StarsAssetKey(AssetSize.Small), 0, 2),
                                        X.DivFixed(null, null, Anchor.LeftTop, 0, 0, 0, 0, 0, 0, 3)[GameState.Forge.SelAmount.EquipAmount()]
                                    ];
                                })
                            ],
                            GameState.Forge.TargetCount.AhoyAccent()
                        ]
                    ]
                ],
                X.VDivFixed(184, 300, 0, 0, 0, 0, 12, Anchor.RightTop, 12, 12, null, 1, null)[
                    Area.Light(U.Parent, U.Parent)[
                        GameState.Forge.SelectedItem.MapNode((SHeroItem item) => {
                            // With nothing selected or an item at its last level, the panel shows
                            // a message and a disabled craft button instead of costs.
                            if (item == null || !item.HasNextLevel)
                                return X.VDiv(null, U.Parent)[
                                    (item == null ? L.Wnd.Equip.Pickitem : L.Wnd.Equip.Maxlevel).AccentMultilineCenter(U.Parent, U.Parent),
                                    Disabled(L.Btn.Equip.Craft, 156)
                                ];
                            // Gold craft: the chance is GoldChance with "%" appended (35 gives
                            // "35%"), and the button calls CheckHeroes(false).
                            return X.VDiv(null, null, 0, 0, 0, 4, 4)[
                                X.HDiv(null, null, 0, 0, 0, 0, 8)[
                                    L.Wnd.Equip.Chance.Accent(),
                                    GameState.Forge.GoldChance.Map(v => L.Fixed(v + "%")).Accent()
                                ],
                                X.HDiv(null, null, 0, 0, 0, 0, 8)[X.Img("res.gold.tiny", 0, 1), GameState.Forge.GoldCost.CastToT().Accent()],
                                AlwaysGreen(L.Btn.Equip.Craft, () => GameState.Forge.CheckHeroes(false), 156)
                            ];
                        })
                    ],
                    Area.Light(U.Parent, U.Parent)[
                        GameState.Forge.SelectedItem.MapNode((SHeroItem item) => {
                            // Same guard as the gold panel, so both panels switch together when
                            // the selection changes.
                            if (item == null || !item.HasNextLevel)
                                return X.VDiv(null, U.Parent)[
                                    (item == null ? L.Wnd.Equip.Pickitem : L.Wnd.Equip.Maxlevel).AccentMultilineCenter(U.Parent, U.Parent),
                                    Disabled(L.Btn.Equip.Craft, 156)
                                ];
                            // Gem craft always shows a fixed "100%" chance and calls
                            // CheckHeroes(true); only the cost, RubyCost, is reactive.
                            return X.VDiv(null, null, 0, 0, 0, 4, 4)[
                                X.HDiv(null, null, 0, 0, 0, 0, 8)[
                                    L.Wnd.Equip.Chance.Accent(),
                                    L.Fixed("100%").Accent()
                                ],
                                X.HDiv(null, null, 0, 0, 0, 0, 8)[X.Img("res.gem.tiny", 0, 1), GameState.Forge.RubyCost.CastToT().Accent()],
                                AlwaysGreen(L.Btn.Equip.Craft, () => GameState.Forge.CheckHeroes(true), 156)
                            ];
                        })
                    ]
                ],
                X.ImgSlicedFixed("ui.equipment.frame.rounded", 632, 324, 0, 0, 12, 12, Anchor.MiddleBottom, 0, 20)[
                    ActiveTab(4, "ui.equipment.forge.filter.all"),
                    ActiveTab(1, "ui.equipment.forge.filter.head"),
                    ActiveTab(2, "ui.equipment.forge.filter.chest"),
                    ActiveTab(0, "ui.equipment.forge.filter.weapon"),
                    ActiveTab(3, "ui.equipment.forge.filter.feet"),
                    InactiveTab(4, "ui.equipment.forge.filter.all", false),
                    InactiveTab(1, "ui.equipment.forge.filter.head", false),
                    InactiveTab(2, "ui.equipment.forge.filter.chest", false),
                    InactiveTab(0, "ui.equipment.forge.filter.weapon", false),
                    InactiveTab(3, "ui.equipment.forge.filter.feet", false),
                    InactiveTab(5, "ui.equipment.forge.filter.arms", true),
                    InactiveTab(6, "ui.equipment.forge.filter.misc", true),
                    X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                        GameState.Forge.ForgeItems.MapNode((List<ForgeListEntry> n) => {
                            // Five 100-wide columns with 12 gaps fit the 548 width exactly: 5*100
                            // + 4*12 = 548. The whole grid is rebuilt whenever ForgeItems changes.
                            return X.GridDiv(548, U.Content, 5, 100, 100, 0, 0, 0, 0, 12, 12, Anchor.LeftTop)[n.Select((ForgeListEntry e) => {
                                // Clicking picks the entry's item into the forge unless the entry
                                // is inactive.
                                var view = X.Btn(e.FrameAssetKey, () => {
                                    if (!e.Inactive)
                                        GameState.Forge.PickItem(e.Item);
                                }, null, null, 0, 0, 0, 0, null, 1, "[Btn]", 1, false)[
                                    X.Img(e.ItemAssetKey, 0, 1),
                                    X.Img(e.StarsAssetKey, 0, 2),
                                    X.ImgFixed("ui.equipment.marker.tick", e.Mark.Bool(), null, null, 0, 0, 0, 0, Anchor.RightBottom, null, 0, 0, 1, 1, 0, 3),
                                    X.ImgFixed("ui.equipment.marker.used", e.Equipped.Bool(), null, null, 0, 0, 0, 0, Anchor.RightTop, null, 0, 0, 1, 1, 0, 3),
                                    X.DivFixed(null, null, Anchor.LeftTop, 0, 0, 0, 0, 0, 0, 3)[((L) e.Amount).EquipAmount()]
                                ];
                                // Inactive entries are drawn at 0.4 opacity; their click handler
                                // does nothing.
                                if (e.Inactive) view.Opacity = 0.4;
                                return view;
                            }).ToArray()];
                        })
                    ],
                    X.BtnFixed("ui.equipment.ui.circle", () => GameState.Forge.ToggleSort(), null, null, Anchor.RightBottom, -8, -16, 1, 10, null, true)[X.Img("ui.equipment.ui.sort", 0, 1)]
                ]
            ];
        }

        /// <summary>
        /// Each filter index gets both an active and an inactive tab at the same x, 18 + 86 * ix
        /// (index 0 at 18, index 4 at 362). ForgeActiveTab[ix] and ForgeInactiveTab[ix] decide
        /// which one shows. The active tab is 70 tall at y -68, so it stands 8 higher than the
        /// 60-tall inactive tab at y -60.
        /// </summary>
        private IObj ActiveTab(int ix, string assetKey) {
            return X.ImgSlicedFixed("ui.equipment.forge.tab.active",
                GameState.Forge.ForgeActiveTab[ix],
                80, 70, 0, 0, 0, 0, Anchor.LeftTop, 18 + 86 * ix, -68, 1, 1, 6)[
                X.Img(assetKey, 0, 1)
            ];
        }

        /// <summary>
        /// Unlocked tabs bind ForgeInactiveTab[ix] and call Forge.Tab(ix) on click. Locked tabs,
        /// indices 5 and 6 here, bind Ext.True instead, ignore clicks and get a lock icon.
        /// </summary>
        private IObj InactiveTab(int ix, string assetKey, bool locked) {
            var obj = X.BtnSlicedFixed("ui.equipment.forge.tab.inactive",
                locked ? Ext.True : GameState.Forge.ForgeInactiveTab[ix],
                () => {
                    if (!locked) GameState.Forge.Tab(ix);
                },
                Anchor.LeftTop, 18 + 86 * ix, -60, 80, 60, 0, 0, 0, 0, null, 1, 1, 1, 6)[
                X.Img(assetKey, 0, 1)
            ];
            // The lock icon is added after the button is built, at layer 2 above the category
            // image.
            if (locked) {
                obj.Add(X.ImgFixed("ui.lock.small", null, null, 0, 0, 0, 0, Anchor.RightTop, null, -4, -4, 1, 1, 0, 2));
            }
            return obj;
        }
    }
}
