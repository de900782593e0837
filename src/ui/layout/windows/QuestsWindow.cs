/*
 * Builds a three-tab quest window: a scrollable list of main quests, three daily quests with three
 * reward chests, and a grid of daily bonus days. Each tab's content comes from a builder method
 * handed to AddTab together with its GameState.MarkerManager markers. Most visibility, text and
 * progress values are bound to live GameState values rather than read once. Selecting or leaving
 * the daily quest tab keeps DailyQuestState.QuestsOpened in step, and OnClose clears it. Start
 * buttons in both quest tabs go through BeginQuest, which turns an event condition into a
 * navigation target; completing and farming go through RpcLock.
 */
using System;
using System.Linq;
using library.eventCondition;
using library.eventCondition.eventCondition;
using library.eventCondition.eventCondition.complete;
using library.eventCondition.eventCondition.custom;
using library.eventCondition.eventCondition.earn;
using library.eventCondition.eventCondition.spend;
using library.rangedReward;
using state;
using state.daily;
using state.items;
using state.wheretoget;
using system.localization;
using ui.layout.windows.basic;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.windows;
using ui.q.lego.alias;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.support;
using static ui.x.prop.Ext;
using static ui.x.X;
using static ui.q.lego.windows.WinBlock;

namespace ui.layout.windows
{
    public class QuestsWindow : TabbedWindow
    {
        /// <summary>
        /// These indices must match the order of the AddTab calls in MakeTabs, because the
        /// constructor value is assigned to TabIndex and SelectTab compares against
        /// QuestsTabDailyQuests.
        /// </summary>
        public const int QuestsTabMain = 0;
        public const int QuestsTabDailyQuests = 1;
        public const int QuestsTabDailyBonus = 2;

        /// <summary>
        /// Holds the tab requested at construction; it is applied once, in MakeTabs.
        /// </summary>
        readonly int _activeTab;

        /// <summary>
        /// With no argument the window opens on the main quests tab.
        /// </summary>
        public QuestsWindow(int activeTab = QuestsTabMain)
            : base(canClose: true)
        {
            _activeTab = activeTab;
        }

        protected override double TabWidth() => 192;

        protected override int Width() => 704;
        protected override int Height() => 810;
        protected override L Title() => L.Wnd.Title.Quests;

        protected override void MakeTabs()
        {
            // The main tab passes two markers, ready and new; the other tabs pass only a ready
            // marker.
            AddTab(L.Tab.Quests.Main, MainQuests,
                GameState.MarkerManager.MainQuestsReadyMarker,
                GameState.MarkerManager.MainQuestsNewMarker);
            AddTab(L.Tab.Quests.Daily0, DailyQuests,
                GameState.MarkerManager.DailyQuestsReadyMarker);
            AddTab(L.Tab.Quests.Daily.Bonus, DailyBonus,
                GameState.MarkerManager.DailyBonusReadyMarker);
            // This is set after all three AddTab calls, so each of the three tab constants names a
            // tab that already exists.
            TabIndex = _activeTab;
        }

        /// <summary>
        /// OpenQuests runs only when the daily quest tab is chosen. QuestsOpened ends up true only
        /// for that tab, so switching from tab 1 to tab 2 sets it back to false.
        /// </summary>
        protected override void SelectTab(int index)
        {
            if (index == QuestsTabDailyQuests) {
                GameState.DailyQuestState.OpenQuests();
            }
            GameState.DailyQuestState.QuestsOpened = index == QuestsTabDailyQuests;
        }

        /// <summary>
        /// Without this reset, DailyQuestState would still report the daily tab as open after the
        /// window is gone.
        /// </summary>
        protected override void OnClose()
        {
            GameState.DailyQuestState.QuestsOpened = false;
        }

        /// <summary>
        /// Draws one DrawQuest block per SQuest, in the order ListAll returns them, inside a scroll
        /// box padded 12 on every side.
        /// </summary>
        IObj MainQuests()
        {
            return ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                VDiv(on: U.Parent, pad: 12, padT: 12, padB: 12, padL: 12, padR: 12)[
                    GameState.ListAll<SQuest>().Select(DrawQuest).ToArray()
                ]
            ];
        }

        /// <summary>
        /// Builds one quest card. The header row holds the icon, name and arrow button; a
        /// parent-sized BtnFixed in the same row also calls ToggleCollapsed. The body is shown only
        /// while Collapsed is false. The bar fill is Progress divided by RequiredAmount, so 3 of 10
        /// gives 0.3. Rewards are listed from LibItem.Rewards, each showing item.Max as its amount.
        /// </summary>
        static IObj DrawQuest(SQuest quest)
        {
            return Area.Light(quest.Available)[
                ImgFixed(assetKey: "ui.marker.new", show: quest.ShowNewMarker, alignContent: Anchor.RightTop, right: 76, top: -2),
                ImgFixed("ui.marker.exclaim", quest.ShowReadyMarker, null, null, 0, 0, 0, 0, Anchor.RightTop, null, 76, -2, 1, 1, 0, 2),
                VDiv(U.Parent, U.Content, 0, 0, 0, 0, 12, null, 1, 1, 3)[
                    HDiv(on: U.Parent, pad: 18)[
                        Frame.Small(quest.LibItem.AssetKey),
                        Txt.AccentLeft(quest.Name()),
                        Btn(quest.Collapsed.Map(v => $"ui.btn.{(v ? "down" : "up")}"), quest.ToggleCollapsed),
                        BtnFixed("ui.shade.white00", quest.ToggleCollapsed, U.Parent, U.Parent)
                    ],
                    VDiv(quest.Collapsed.Not(), U.Parent, U.Content, pad: 8)[
                        Txt.NormalMultiline(quest.Description(), U.Parent, U.Default),
                        HDiv(on: U.Parent, onParent: U.Content, pad: 6)[
                            ProgressBar(w: 292, fill: quest.Progress.Map(v => (double) v / quest.LibItem.RequiredAmount)),
                            WinBlock.FillSpacer(),
                            Txt.Accent(quest.Progress.CastToT()),
                            Txt.Accent(L.Fixed("/")),
                            Txt.Accent(quest.LibItem.RequiredAmount),
                            ui.q.lego.alias.Btn.AlwaysGreen((quest.NumValue.Get() >= SQuest.REWARD_READY) ? L.Btn.Quest.Complete : L.Btn.Quest.Start, () => {
                                // The button label is read from NumValue once, when the card is
                                // built, using >=. This click test reads the value at click time
                                // and needs exact equality; any other value, including one above
                                // REWARD_READY, calls BeginQuest.
                                if (quest.NumValue.Get() == SQuest.REWARD_READY)
                                {
                                    RpcLock.CompleteQuest(quest);
                                }
                                else
                                {
                                    // Only the first entry of Conditions drives navigation, so the
                                    // list must have at least one entry.
                                    BeginQuest(quest.LibItem.Conditions[0]);
                                }
                            }, w: 200)
                        ],
                        Txt.Accent(L.Wnd.Mission.Rewards),
                        HDiv(on: U.Parent, onParent: U.Content, pad: 48)[
                            quest.LibItem.Rewards
                                .Select(item => VDiv(on: U.Content, pad: 6)[
                                    Frame.SmallWithTooltip(GameState.OfTypeId(item.TypeId)),
                                    Div(on: U.Parent)[
                                        Txt.Accent(item.Max)
                                    ]
                                ])
                                .ToArray()
                        ]
                    ]
                ]
            ];
        }

        /// <summary>
        /// Casts the condition to the subclass that matches its EventConditionEvents value, so a
        /// mismatched pair fails the cast. Subtype values not listed here throw
        /// ArgumentOutOfRangeException. Facebook events and refillable spend or earn conditions do
        /// nothing. Branches that do navigate mostly call MWindow.PopAll first.
        /// </summary>
        static void BeginQuest(EventCondition condition)
        {
            switch (condition.EventConditionEvents) {
                case EventConditionEvents.Spend:
                    SpendType spendType = ((EventConditionSpend) condition).Type;
                    int typeId = ((EventConditionSpend) condition).TypeId;
                    // A refillable spend has no navigation target, so the switch exits here.
                    if (spendType == SpendType.Refillable) {
                        break;
                    }
                    // Type ids 3 and 2 open MWindow.Lawka on a cleared window stack.
                    if (typeId == 3 || typeId == 2) {
                        MWindow.PopAll();
                        MWindow.Lawka();
                    } else {
                        // Any other id must resolve to an SResource. Only resources tagged
                        // "consumable" lead anywhere, and the lookup always uses WhereToFind(3),
                        // whatever the typeId. Only the first result is previewed; an empty result
                        // does nothing.
                        var tags = GameState.OfTypeId<SResource>(typeId).LibItem.Tags;
                        if (tags.Contains("consumable")) {
                            var item = MissionFinder.WhereToFind(3);
                            if (item.Count > 0) {
                                MWindow.SlotOrMissionPreview(item[0]);
                            }
                        }
                    }
                    break;
                case EventConditionEvents.Earn:
                    EarnType earnType = ((EventConditionEarn) condition).Type;
                    // This reuses the typeId variable declared in the Spend section, since C#
                    // switch sections share one scope.
                    typeId = ((EventConditionEarn) condition).TypeId;
                    switch (earnType) {
                        case EarnType.Resource:
                            // Type id 6 is looked up as 3, and every other id is passed through
                            // unchanged; for example, earning 6 previews the first place found for
                            // 3.
                            var item = MissionFinder.WhereToFind(typeId == 6 ? 3 : typeId);
                            if (item.Count > 0) {
                                MWindow.SlotOrMissionPreview(item[0]);
                            }
                            break;
                        case EarnType.Refillable:
                            break;
                        default: throw new ArgumentOutOfRangeException();
                    }
                    break;
                case EventConditionEvents.Complete:
                    int id = ((EventConditionComplete) condition).TypeId;
                    CompleteType type = ((EventConditionComplete) condition).Type;
                    switch (type) {
                        case CompleteType.Mission:
                            // An id of -1 stands for no specific mission and opens region map 4
                            // instead.
                            if (id == -1) {
                                MWindow.PopAll();
                                MMain.RegionMap(4);
                                break;
                            }
                            var mis = GameState.OfTypeId<SMission>(id);
                            // If the mission is not available, nothing happens and the open
                            // windows stay on screen.
                            if (mis.IsAvailable()) {
                                MWindow.PopAll();
                                MWindow.MissionPreview(mis);
                            }
                            break;
                        case CompleteType.CollectionLevel:
                            MWindow.PopAll();
                            MWindow.Collection(GameState.OfTypeId<SCollection>(id));
                            break;
                        case CompleteType.SkillUpgrade:
                            var skill = GameState.OfTypeId<SSkill>(id);
                            // Finds the first hero whose Skills contain this skill. If none does,
                            // nothing opens and no windows are popped.
                            var hero = GameState.ListAll<SHero>().Find(h => h.Skills.Contains(skill));
                            if (hero != null)
                            {
                                MWindow.PopAll();
                                MWindow.HeroInfo(hero, popAll: true);
                            }
                            break;
                        // Tier upgrades and hero levels share one path: id -1 opens the team
                        // window, and any other id opens that hero's info.
                        case CompleteType.HeroTierUpgrade:
                        case CompleteType.HeroLevel:
                            MWindow.PopAll();
                            if (id == -1)
                            {
                                MWindow.Team();
                            }
                            else
                            {
                                MWindow.HeroInfo(GameState.OfTypeId<SHero>(id), popAll: true);
                            }
                            break;
                        case CompleteType.Level:
                            MWindow.PopAll();
                            MWindow.PlayerInfo();
                            break;
                        // Craft conditions also lead to the team window.
                        case CompleteType.Craft:
                            MWindow.PopAll();
                            MWindow.Team();
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                    break;
                // Core game conditions clear the window stack and open the stage map.
                case EventConditionEvents.Coregame:
                    MWindow.PopAll();
                    MMain.StageMap();
                    break;
                case EventConditionEvents.Facebook:
                    break;
                case EventConditionEvents.Custom:
                    var type2 = ((EventConditionCustom) condition).Type;
                    switch (type2) {
                        case CustomType.ArenaDefenseSet:
                            MWindow.PopAll();
                            MWindow.Arena();
                            break;
                        default: throw new ArgumentOutOfRangeException();
                    }
                    break;
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Indexed by chest position 0 to 2 in PickChest, in the same order as Chest1 to Chest3 and
        /// their green, blue and violet keys.
        /// </summary>
        readonly L[] _rewardInfoTitles = {L.Wnd.Title.Quest.Chest.Green, L.Wnd.Title.Quest.Chest.Blue, L.Wnd.Title.Quest.Chest.Violet};

        /// <summary>
        /// Shows the three fixed daily quests, then either the expiry timer or the collect prompt,
        /// depending on UnfarmedChest. Below that come three chest buttons that pass their
        /// positions 0, 1 and 2 to PickChest.
        /// </summary>
        IObj DailyQuests()
        {
            return VDiv(on: U.Parent, onParent: U.Parent, padT: 12, padB: 12, alignContent: Anchor.MiddleTop, rows: 1, rowMet: 1)[
                Div(on: U.Parent, height: 82)[
                    Txt.AccentMultilineCenter(L.Wnd.Quest.Daily.Do, U.Parent, 40)
                ],
                DailyQuestEntry(GameState.DailyQuestState.Quest1),
                Spacer(12),
                DailyQuestEntry(GameState.DailyQuestState.Quest2),
                Spacer(12),
                DailyQuestEntry(GameState.DailyQuestState.Quest3),
                Spacer(8),
                HDiv(vis: GameState.DailyQuestState.UnfarmedChest.Not(), h: 32, pad: 8)[
                    Txt.Accent(L.Wnd.Quest.Expires.In),
                    Img("ui.timer"),
                    Txt.LargeTimer(GameState.DailyQuestState.TimeToNext)
                ],
                Div(show: GameState.DailyQuestState.UnfarmedChest, width: U.Parent)[
                    Txt.Accent(L.Wnd.Quest.Do.Collect)
                ],
                Spacer(12),
                HDiv(on: U.Parent, pad: 12)[
                    Btn(GameState.DailyQuestState.Chest1Key, () => PickChest(0), null, null, 0, 0, 0, 0, null, 1, "[Btn]", 1, false)[
                        Img("ui.daily.lock", GameState.DailyQuestState.Chest1Lock),
                        Img("ui.daily.chestglow", GameState.DailyQuestState.Chest1Glow),
                        ImgFixed("ui.marker.info", GameState.DailyQuestState.Chest1Lock, alignContent: Anchor.RightTop, right: 4, top: 4)
                    ],
                    Btn(GameState.DailyQuestState.Chest2Key, () => PickChest(1), null, null, 0, 0, 0, 0, null, 1, "[Btn]", 1, false)[
                        Img("ui.daily.lock", GameState.DailyQuestState.Chest2Lock),
                        Img("ui.daily.chestglow", GameState.DailyQuestState.Chest2Glow),
                        ImgFixed("ui.marker.info", GameState.DailyQuestState.Chest2Lock, alignContent: Anchor.RightTop, right: 4, top: 4)
                    ],
                    Btn(GameState.DailyQuestState.Chest3Key, () => PickChest(2), null, null, 0, 0, 0, 0, null, 1, "[Btn]", 1, false)[
                        Img("ui.daily.lock", GameState.DailyQuestState.Chest3Lock),
                        Img("ui.daily.chestglow", GameState.DailyQuestState.Chest3Glow),
                        ImgFixed("ui.marker.info", GameState.DailyQuestState.Chest3Lock, alignContent: Anchor.RightTop, right: 4, top: 4)
                    ]
                ]
            ];
        }

        /// <summary>
        /// ChestStates value 0 opens the rewards preview, and 1 claims the chest through RpcLock.
        /// Any other value does nothing. The index must be in the range 0 to 2, both for
        /// ChestStates and for _rewardInfoTitles.
        /// </summary>
        void PickChest(int index)
        {
            int state = GameState.DailyQuestState.ChestStates[index];
            if (state == 0) {
                MWindow.DailyQuestRewardsInfo(GameState.DailyQuestState.GetRewards(index), _rewardInfoTitles[index]);
            } else if (state == 1) {
                RpcLock.FarmDailyQuest();
            }
        }

        /// <summary>
        /// One daily quest row. The 412-wide progress bar carries three tick marks at x 100, 232
        /// and 364, labelled Goal1 to Goal3 with green, blue and violet keys, which match the three
        /// chests. The Start button shows until Complete becomes true, and then the Ready row with
        /// a check mark replaces it.
        /// </summary>
        IObj DailyQuestEntry(SingleQuestState quest)
        {
            return Area.Light(U.Parent, 114)[
                VDiv(on: U.Parent, alignContent: Anchor.MiddleBottom, colMet: 1)[
                    HDiv(on: U.Parent)[
                        Txt.Accent(quest.Title),
                        FillSpacer(),
                        Txt.Accent(quest.Points)
                    ],
                    Spacer(6),
                    HDiv(on: U.Parent, h: 60, pad: 12)[
                        ProgressBar(w: 412, fill: quest.Progress),
                        Div(show: quest.Complete.Not(), width: U.Parent)[
                            ui.q.lego.alias.Btn.Green(L.Btn.Quest.Start, true, () => BeginQuest(quest.EventCondition), 184)
                        ],
                        HDiv(vis: quest.Complete, on: U.Parent, pad: 12) [ // if complete
                            Txt.Accent(L.Wnd.Quest.Ready),
                            Img("mission.marker.check")
                        ],
                        ImgFixed("coregame.ability.bar", alignContent: Anchor.LeftMiddle, left: 100, w: 1, h: 6)[
                            Txt.SmallerLight(quest.Goal1),
                            ImgFixed("ui.daily.green.key", alignContent: Anchor.MiddleBottom, bottom: -8)
                        ],
                        ImgFixed("coregame.ability.bar", alignContent: Anchor.LeftMiddle, left: 232, w: 1, h: 6)[
                            Txt.SmallerLight(quest.Goal2),
                            ImgFixed("ui.daily.blue.key", alignContent: Anchor.MiddleBottom, bottom: -8)
                        ],
                        ImgFixed("coregame.ability.bar", alignContent: Anchor.LeftMiddle, left: 364, w: 1, h: 6)[
                            Txt.SmallerLight(quest.Goal3),
                            ImgFixed("ui.daily.violet.key", alignContent: Anchor.MiddleBottom, bottom: -8)
                        ]
                    ]
                ]
            ];
        }

        /// <summary>
        /// One cell is drawn per entry in DailyBonusState.States. A cell whose index modulo 7 is 6
        /// gets the gold frame, as do indices 6 and 13. The day label is index plus one, so index 0
        /// reads as day 1. Both the glow button on each cell and the Take button call
        /// FarmDailyBonus. The timer row is hidden while CanFarm is true.
        /// </summary>
        IObj DailyBonus()
        {
            return VDiv(on: U.Parent, onParent: U.Parent, alignContent: Anchor.MiddleTop, rows: 1, rowMet: 1)[
                Spacer(6),
                Txt.AccentCenter(L.Wnd.Quest.Reward.Do),
                Spacer(12),
                GridDiv(U.Parent, 490, 7, 84, 118, 0, 0, 0, 0, 6, 6)[
                    GameState.DailyBonusState.States.Select(info => 
                        Img(info.index % 7 == 6 ? "ui.daily.gold" : "ui.daily.frame")[
                            VDiv(on: null, onParent: U.Parent, alignContent: Anchor.MiddleTop, padL: 4, rows: 1, rowMet: 1)[
                                Txt.SmallerDark(L.Wnd.Quest.Day(info.index + 1)),
                                Img("ui.frame.small2", 0, 2)[
                                    Img(info.AssetKey, 0, -1),
                                    ImgFixed("mission.marker.check", info.Tick, alignContent: Anchor.RightBottom, right: -12)
                                ],
                                Spacer(3),
                                Txt.SmallerLight(info.Amount.CastToT())
                            ],
                            BtnFixed("ui.daily.glow", info.Glow, RpcLock.FarmDailyBonus)
                        ]
                    ).ToArray()
                ],
                Spacer(12),
                HDiv(on: U.Parent, h: 60)[
                    BtnSliced("splash.btn.green", GameState.DailyBonusState.CanFarm, RpcLock.FarmDailyBonus, 200, h: 4)[
                        Txt.BtnGreen(L.Btn.Quest.Take)
                    ],
                    HDiv(vis: GameState.DailyBonusState.CanFarm.Not(), pad: 8)[
                        Txt.Accent(L.Wnd.Quest.Next.Reward),
                        Img("ui.timer"),
                        Txt.LargeTimer(GameState.DailyBonusState.TimeToNext)
                    ]
                ],
                Spacer(8),
                Txt.AccentCenter(GameState.DailyBonusState.ExpiresIn)
            ];
        }
    }
}
