/*
 * Shows a preview window for either a plain mission or a stage slot, and leads from that preview
 * into team selection and then into battle. The preview shows the NPC portrait, the description,
 * the goal list, the fixed rewards and the chanced rewards. A slot that is still refilling also
 * gets a countdown and speed-up buttons. Pressing continue pushes the team picker, whose hero grid
 * is rebuilt from static class-filter flags each time a filter changes. From there ToBattle
 * records the stage id and starts the fight through an RPC. Going back or closing restores the
 * default header and the location-based footer.
 */
using System.Collections.Generic;
using System.Linq;
using library.item.libraryItem.hero;
using library.item.libraryItem.missionGoals;
using library.rangedReward;
using state;
using state.assetkey;
using state.equip;
using state.items;
using state.video;
using system.localization;
using system.storage;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using tutor.tag;
using utils.lang;
using Btn = ui.q.lego.alias.Btn;

namespace ui.layout.windows
{
    using basic;
    
    /// <summary>
    /// Works in one of two modes chosen by the constructor used: mission mode, where _mission is
    /// given directly, or slot mode, where _slot is given and the mission is looked up from it when
    /// the content is built.
    /// </summary>
    public class MissionWindow : UntabbedWindowBase
    {
        /// <summary>
        /// In slot mode this stays unset until WindowContent resolves it from the slot, so the
        /// preview builders, SelectTeam and the OnReady path all depend on that lookup having run.
        /// </summary>
        private SMission _mission;
        private SStageSlot _slot;

        /// <summary>
        /// Decides whether Title, Description, ToBattle and the chanced reward list read from the
        /// slot or from the mission.
        /// </summary>
        private readonly bool _isSlot;
        /// <summary>
        /// Fixed at construction from the refill timer, so it only picks the window height and
        /// which preview to build; the widgets inside SlotPreview follow the live timer on their
        /// own.
        /// </summary>
        private readonly bool _waiting;
        /// <summary>
        /// Only the slot constructor can set this; when true, OnReady skips the preview and pushes
        /// team selection at once.
        /// </summary>
        private readonly bool _team;
        
        /// <summary>
        /// Sampled once when the window is created, so a video becoming available later does not
        /// show the watch-video speed-up button.
        /// </summary>
        private bool _hasVideo;

        /// <summary>
        /// Static, so the class filter choices are shared by every instance and kept from one
        /// opening of the window to the next; all three filters start enabled.
        /// </summary>
        private static AVar<bool>      _showSupport = new AVar<bool>(true);
        private static AVar<bool>      _showRange   = new AVar<bool>(true);
        private static AVar<bool>      _showWarrior = new AVar<bool>(true);
        /// <summary>
        /// Filled by UpdateHeroList and read by the Repeat in SelectTeam, so writing a new list
        /// redraws the hero grid.
        /// </summary>
        private static AVar<List<SHero>> _heroList    = new AVar<List<SHero>>(null);

        public MissionWindow(SMission mission)
        {
            _hasVideo = GameState.RewardVideoState.VideoAvailable();
            _mission = mission;
            _team = false;
            _isSlot = false;
        }
        
        public MissionWindow(SStageSlot mission, bool team)
        {
            _hasVideo = GameState.RewardVideoState.VideoAvailable();
            _team = team;
            _isSlot = true;
            _slot = mission;
            // A refill time of 0 or more counts as waiting; for example 0 gives true and -1 gives
            // false.
            _waiting = _slot.SecondsToRefill.Get() >= 0;
        }
        
        protected override int Width() => 552;
        /// <summary>
        /// The taller size leaves room for the timer block and the speed-up row that only
        /// SlotPreview adds.
        /// </summary>
        protected override int Height() => _waiting ? 936 : 844;
        protected override L Title() => _isSlot ? _slot.Name() : _mission.Name();
        private L Description() => _isSlot ? _slot.Description() : _mission.Description();

        protected override IObj WindowContent()
        {
            if (_isSlot)
            {
                // The slot's NumValue is used as the type id of the mission it holds, and it is
                // looked up again every time the content is built.
                _mission = GameState.OfTypeId<SMission>(_slot.NumValue.Get());

                if (_waiting)
                {
                    // A slot that has finished refilling falls through and uses the same preview
                    // as a plain mission.
                    return SlotPreview();
                }
            }
            return MissionPreview();
        }

        protected override void OnReady()
        {
            if (_team)
            {
                // Does the same three steps as the preview's Continue button: it pushes the team
                // picker, then swaps the header to the goal summary and sets the footer.
                Push(SelectTeam());
                MHeader.MissionPreview(_mission.LibItem.Goals);
                MFooter.MissionPreview();
            }
        }
        
        private IObj MissionPreview() => X.VDiv(
            U.Parent,
            U.Parent,
            12,
            12,
            12,
            padBottom: 12
        )[
            X.HDiv(U.Parent)[
                X.Img("ui.frame.metal")[
                    X.Img(_mission.LibItem.AssetKeyNpc)
                ],
               
                X.ImgSliced("ui.area.bubble", U.Parent, U.Parent, 24, 12)[
                    X.BtnSliced("ui.shade.white00", () =>
                    {
                        // The bubble shows the description cut short with an ellipsis; tapping it
                        // opens a tooltip with the full text.
                        MWindow.Tooltip(Description());
                    }, U.Parent, U.Parent)[
                        Txt.NormalMultilineEllipsis( Description(), U.Parent, U.Parent)
                    ]
                ]
            ],
            WinBlock.Spacer(8),
            Txt.Accent( L.Wnd.Mission.Tasks),
            WinBlock.Spacer(12),
            Area.Light(null, 240)[
                X.VDiv(
                    U.Parent,
                    U.Parent,
                    oy: 12,
                    anchor: Anchor.MiddleTop
                )[
                    _mission.LibItem.Goals.Select(goal =>
                        X.HDiv(
                            U.Parent,
                            null, 0, 0, 0, 0, 12
                        )[
                            Frame.Small(goal.AssetKey),
                            Txt.AccentLeft(L.OfKey(goal.TextKey)),
                            Txt.Accent(goal.Amount)
                        ]).ToArray()
                ]
            ],
            RewardsBlock(),
            WinBlock.Spacer(12),
            tutor.tag.TagStorage.Tag(Btn.AlwaysGreen( L.Btn.Continue, () =>
            {
                // Pushes team selection as a new page in this window; the header and footer are
                // switched here, and OnBack and OnClose restore them.
                Push(SelectTeam());
                MHeader.MissionPreview(_mission.LibItem.Goals);
                MFooter.MissionPreview();
            }, 200f), "mission_wnd_continue")
        ];
        
        /// <summary>
        /// The left column always holds three rows, one each for gold, experience and team xp, and
        /// a missing reward leaves an empty div in its row; the right column holds everything else.
        /// </summary>
        private IObj RewardsBlock() => X.HDiv(
            U.Parent,
            null, 0, 0, 8, 0, 12
        )[
            X.VDiv(196, oy: 12)[
                Txt.Accent( L.Wnd.Mission.Rewards),
                X.ImgSliced("ui.area.light", U.Parent, 164)[
                    X.VDiv(U.Parent, oy: 12)[
                        GetFixedRewardElement(_mission.LibItem.Rewards, PermanentId.IdGold),
                        GetFixedRewardElement(_mission.LibItem.Rewards, PermanentId.IdExperience),
                        GetFixedRewardElement(_mission.LibItem.Rewards, PermanentId.TeamXp)
                    ]
                ]
            ],
            X.VDiv(272, oy: 12)[
                Txt.Accent( L.Wnd.Mission.Chancetoget),
                X.ImgSliced("ui.area.light", U.Parent, 164)[
                    GetChancedRewards(_mission.LibItem.Rewards)
                ]
            ]
        ];
        
        /// <summary>
        /// Repeats the top of MissionPreview and then adds a timer block. The speed-up row is bound
        /// to a refill time of 0 or more, and the Continue button is bound to a negative refill
        /// time, so exactly one of the two is visible at any moment.
        /// </summary>
        private IObj SlotPreview() => X.VDiv(
            U.Parent,
            U.Parent,
            12,
            12,
            12,
            12
        )[
            X.HDiv(U.Parent)[
                X.Img("ui.frame.metal")[
                    X.Img(_mission.LibItem.AssetKeyNpc)
                ],
                
                X.ImgSliced("ui.area.bubble", U.Parent, U.Parent, 24, 12)[
                    X.BtnSliced("ui.shade.white00", () =>
                    {
                        // Same tap-for-full-description behaviour as in MissionPreview.
                        MWindow.Tooltip(Description());
                    }, U.Parent, U.Parent)[
                        Txt.NormalMultilineEllipsis( Description(), U.Parent, U.Parent)
                    ]
                ]
            ],
            WinBlock.Spacer(8),
            Txt.Accent( L.Wnd.Mission.Tasks),
            WinBlock.Spacer(12),
            Area.Light(null, 240)[
                X.VDiv(
                    U.Parent,
                    U.Parent,
                    oy: 12,
                    anchor: Anchor.MiddleTop
                )[
                    _mission.LibItem.Goals.Select(goal =>
                        X.HDiv(
                            U.Parent,
                            null, 0, 0, 0, 0, 12
                        )[
                            Frame.Small(goal.AssetKey),
                            Txt.AccentLeft(L.OfKey(goal.TextKey)),
                            Txt.Accent(goal.Amount)
                        ]).ToArray()
                ]
            ],
            RewardsBlock(),
            WinBlock.Spacer(12),
            X.VDiv((U)null, 80)[
                Txt.Accent(_slot.SecondsToRefill.Map(v => v >= 0 ? L.Wnd.Slot.Wait : L.Wnd.Slot.Ready)),
                
                X.HDiv(
                    _slot.SecondsToRefill.Map(v => v >= 0)
                , null, null, 0, 0, 0, 0, 12)[
                    X.Img("ui.timer"),
                    Txt.LargeTimer(_slot.SecondsToRefill.Map(v => L.Fixed(TimeFormat.Format(v))))
                ]
            ],
            WinBlock.Spacer(12),
            
            X.HDiv(_slot.SecondsToRefill.Map(v => v >= 0), null, null, 0, 0, 0, 0, 12)[
                X.Div(_slot.SpeedupCost.Map(v => v > 0))[
                    X.BtnSliced("splash.btn.green", () =>
                    {
                        // The paid button compares the amount of the item with type id 2 against
                        // the current speed-up cost; when it is short it opens MWindow.RubyLawka
                        // instead of sending the request.
                        var gold = GameState.OfTypeId(2);
                        if (gold.NumValue.Get() < _slot.SpeedupCost.Get())
                        {
                            MWindow.RubyLawka();
                        }
                        else
                        {
                            // Sends the slot together with the remaining seconds read at the
                            // moment of the tap.
                            RpcLock.AccelerateSlot(_slot, _slot.SecondsToRefill.Get());
                        }
                    }, 232f, null, 0, 0, 0, 4, null, 1, 1, 1, 1, null, true)[
                        X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                            Txt.BtnGreen( L.Btn.Speedup0),
                            X.Img("res.gem.tiny"),
                            Txt.BtnGreen(_slot.SpeedupCost.CastToT())
                        ]
                    ]
                ],
                
                X.Div(_slot.SpeedupCost.Map(v => v == 0))[
                    Btn.AlwaysGreen(L.Btn.Speedup.Free, () =>
                    {
                        // Shown only when the cost is exactly 0, so the free button and the paid
                        // button are never visible together.
                        RpcLock.AccelerateSlot(_slot, _slot.SecondsToRefill.Get());
                    }, 232f)
                ],

                X.Div(_slot.SpeedupCost.Map(v => v > 0 && _hasVideo))[
                    Btn.WatchVideo(232f, () =>
                    {
                        // Shown only when the cost is above zero and a video was available at
                        // construction. The video is tagged "accelerateStage" with the slot's type
                        // id, and the result arrives in the callback.
                        GameState.RewardVideoState.WatchVideo("accelerateStage", _slot.TypeId.ToString(), success =>
                        {
                            if (!success)
                            {
                                // A failed or cancelled video only shows a notice and leaves the
                                // slot unchanged.
                                MWindow.Notify(L.Wnd.Title.Error, L.Notify.Ad.Unsuccessful);
                            }
                            else
                            {
                                // On success this makes the same MWindow.SlotPreview call with
                                // true that the Continue button makes once refill has finished.
                                MWindow.SlotPreview(_slot, true);
                            }
                        });
                    })[
                        X.ImgFixed("ui.marker.videocount", anchor: Anchor.RightTop, posX: -8, posY: -8)[
                            Txt.SmallerLight(Video.AvailableAccelerateStageVideoCount.CastToT())
                        ]
                    ]
                ]
            ],
            
            X.Div(_slot.SecondsToRefill.Map(v => v < 0))[
                Btn.AlwaysGreen(L.Btn.Continue, () =>
                {
                    // Visible only once the refill timer has gone negative.
                    MWindow.SlotPreview(_slot, true);
                }, 200f)
            ]
        ];

        /// <summary>
        /// Keeps heroes with a level above zero that match the enabled class filters. When all
        /// three filters are off, every class is treated as enabled; for example, support on with
        /// the others off keeps only support heroes. Heroes of any other class are never listed.
        /// The result is sorted by level, highest first, with ties ordered by the library Sorting
        /// value.
        /// </summary>
        private void UpdateHeroList()
        {
            var support  = _showSupport.Get();
            var range    = _showRange.Get();
            var warrior  = _showWarrior.Get();
            var all      = !support && !range && !warrior;

            _heroList.Set(GameState.ListAll<SHero>()
                .Where(h => h.Level.NumValue.Get() > 0)
                .Where(h =>
                {
                    var cls = h.LibItem.HeroPirateClass;
                    return cls == HeroPirateClass.Support && (support || all)
                        || cls == HeroPirateClass.Range && (range || all)
                        || cls == HeroPirateClass.Warrior && (warrior || all);
                })
                .OrderByDescending(h => h.Level.NumValue.Get())
                .ThenBy(h => h.LibItem.Sorting)
                .ToList());
        }

        /// <summary>
        /// A tap can always remove a hero from the team, but it adds one only while TeamManager
        /// reports the team as not full.
        /// </summary>
        private IObj HeroFrame(SHero hero) => X.Btn("ui.frame.metal", () =>
        {
            if (hero.IsInTeam.Get() || TeamManager.TeamNotFull.Get())
            {
                hero.ToggleInTeam();
            }

        })[
            X.Img(hero.AssetKey(AssetSize.Normal)),
            X.ImgFixed("ui.marker.check", hero.IsInTeam, null, null, 0, 0, 0, 0, Anchor.RightTop, null, 0, 0, 1, 1, 0, 2),
            X.ImgSlicedFixed("village.level_bar", 128, null, 0, 0, 0, 0, Anchor.MiddleBottom, 0, 4, 1, 1, 2)[
                X.ImgFixed(hero.ClassAssetKey, anchor: Anchor.LeftMiddle, posX: 2, posY: -2),
                X.HDivFixed(U.Parent, null, 20, 0, 0, 4, 6)
                [
                    X.Img("ui.rating.lightstar"),Txt.SmallerLight(hero.Level.ValueFormatted),
                    X.Img("ui.marker.team.mastery"),Txt.SmallerLight(hero.Tier.NumValue.Map(L.Hero.Tier.Letter))
                ]
            ]
        ];

        /// <summary>
        /// The button's label follows team membership, and it is enabled under the same rule as the
        /// frame tap: the team is not full, or the hero is already in it.
        /// </summary>
        private IObj HeroButton(SHero hero) => Btn.Blue(
            hero.IsInTeam.Map(v => v ? L.Btn.Hero.From.Team : L.Btn.Hero.To.Team),
            AFunc<bool>.Of(TeamManager.TeamNotFull, hero.IsInTeam, (a, b) => a || b),
            hero.ToggleInTeam,
            144, "add_to_team_" + hero.TypeId);

        /// <summary>
        /// Flips the shared static flag and rebuilds the list right away; the check mark reads the
        /// flag directly, so it updates without a rebuild.
        /// </summary>
        private IObj ClassSelector(AVar<bool> show, string assetKey) =>
            X.BtnSliced("ui.area.light", () =>
            {
                show.Set(!show.Get());
                UpdateHeroList();
            }, U.Parent, U.Content, 12, 12, 12, 12)
            [
                X.HDiv(84, null, 0, 0, 0, 0, 12)[
                    X.Img(assetKey),
                    X.ImgSliced("ui.area.light", 24, 24)[
                        X.Img("mission.marker.check", show)
                    ]
                ]
            ];

        private IObj SelectTeam()
        {
            // The list is refreshed before the grid binds to it, so filter changes made in an
            // earlier opening are applied.
            UpdateHeroList();
            Item food = null;
            var   cost = 0;

            // Only the first AttemptCost entry is used as the price; with no entries, food stays
            // null and the plain start button is shown.
            if (_mission.LibItem.AttemptCost.Count > 0)
            {
                food = GameState.OfTypeId(_mission.LibItem.AttemptCost[0].TypeId);
                cost =  _mission.LibItem.AttemptCost[0].Amount;
            }
                // With a price set, the start button is enabled only while the owned amount is at
                // least the cost; the extra action opens MWindow.BuyFood.
                return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)
                [
                    X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 12)
                    [
                        ClassSelector(_showSupport, "ui.equipment.class.support"),
                        ClassSelector(_showRange,   "ui.equipment.class.shooter"),
                        ClassSelector(_showWarrior, "ui.equipment.class.warrior")
                    ],

                    Area.Light(U.Parent, U.Parent)
                    [
                        X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)
                        [
                            X.GridDiv(U.Parent, U.Content, 3, 140, 204, 6, 6, 0, 0, 12, 12, Anchor.MiddleTop)
                            [
                                _heroList.Repeat(hero =>
                                    X.VDiv(140, 204, oy: 4)
                                    [
                                        HeroFrame(hero),
                                        HeroButton(hero)
                                    ])
                            ]
                        ]
                    ],

                    X.Div(null, null, 0, 0, 0, 0, null, 1, 1, 10)[
                        food == null
                            ? (IObj)tutor.tag.TagStorage.Tag(Btn.AlwaysGreen(L.Btn.Tobattle, ToBattle, 160f), "mission_wnd_start")
                            : Btn.GreenWithCost(L.Btn.Tobattle, food.NumValue.Map(v => v >= cost), ToBattle, () =>
                        {
                            MWindow.BuyFood(false);
                        }, food, cost, 160, "mission_wnd_start")
                    ]
                ];
        }
        
        /// <summary>
        /// LastStageId is set before the RPC is sent. In slot mode the slot's NumValue goes along
        /// with its type id, and that is the same value WindowContent used as the mission id.
        /// </summary>
        private void ToBattle()
        {
            if (_isSlot)
            {
                MMain.LastStageId = _slot.LibItem.StageId;
                RpcLock.StartSlot(_slot.TypeId, _slot.NumValue.Get());
            }
            else
            {
                MMain.LastStageId = _mission.LibItem.StageId;
                RpcLock.StartMission(_mission.TypeId);
            }
        }

        private static IObj GetFixedRewardElement(List<RangedReward> rewards, int typeId)
        {
            // Only the first reward with a matching type id is shown; it is displayed as a range,
            // for example 10 - 25 for Min 10 and Max 25.
            var reward = rewards.FirstOrDefault(r => r.TypeId == typeId);
            if (reward == null)
            {
                // The empty div keeps the call valid when the mission does not grant this reward.
                return X.Div();
            }
            
            return X.HDiv(U.Content, U.Content, 0, 0, 0, 0, 8)[
                X.Img(GameState.OfTypeId(typeId).AssetKey(AssetSize.Tiny)),
                Txt.Accent(reward.Min),
                Txt.Accent(L.Fixed("-")),
                Txt.Accent(reward.Max)
            ];
        }
        
        private IObj GetChancedRewards(List<RangedReward> rw)
        {
            // Drops the three ids that the fixed column already shows. In slot mode it appends the
            // leveled slot rewards, and Distinct then removes any ids repeated across the two
            // sources.
            var ids = rw.Select(r => r.TypeId)
                .Where(id => id != PermanentId.IdGold && id != PermanentId.IdExperience && id != PermanentId.TeamXp).ToList();
            if (_isSlot)
            {
                ids.AddRange(EquipUtils.LeveledRewardsForSlot(_slot));
            }

            ids = ids.Distinct().ToList();

            var rewardCount = ids.Count;
            // more than 6 rewards, using 2 lines
            var maxColumns = rewardCount > 6 ? (rewardCount + 1) / 2 : 3;
            // Each cell is 64 wide with a 12 gap on both sides, so 3 columns give 64*3+12*4 = 240
            // and 4 columns give 316; the scroll box lets a grid wider than its column be
            // scrolled.
            var width = 64 * maxColumns + 12 * (maxColumns + 1);
            
            return X.ScrollBox(U.Parent, U.Parent, Anchor.LeftMiddle)
            [
                X.GridDiv(width, 164, maxColumns, 64, 64, 12, 12, 12, 12, 12, 12, Anchor.LeftTop)[
                    ids.Select(typeId => 
                        Frame.SmallWithTooltip(GameState.OfTypeId(typeId))
                    ).ToArray()
                ]
            ];
        }
        
        /// <summary>
        /// Builds a card with a name plate, a portrait with an in-team check mark, four skill
        /// frames in two columns (skills 0 and 2, then 1 and 3), and the same toggle rule as
        /// HeroButton. The hero must have at least four skills.
        /// </summary>
        private static IObj DrawTeamMember(SHero hero)
        {
            return X.Div(U.Parent, 196, 0, 0, 20)
            [
                X.ImgFixed("ui.frame.piratename", null, null, 0, 0, 0, 0, Anchor.MiddleTop, null, 0, 0, 1, 1, 0, 2)[
                    Txt.Accent(hero.Name())
                ],

                X.ImgSliced("ui.area.light", U.Parent, U.Parent, padTop: 24, padBottom: 12)
                [
                    X.HDiv(U.Parent, U.Parent, 12, 12, 0, 0, 12)
                    [
                        X.Img("ui.frame.metal")[
                            X.ImgFixed("ui.marker.check", hero.IsInTeam, null, null, 0, 0, 0, 0, Anchor.LeftBottom, null, -10, -10, 1, 1, 0, 2),
                            X.Img(hero.AssetKey(AssetSize.Normal))
                        ],

                        X.VDiv(oy: 12)[
                            SkillFrame.Small(hero.Skills[0]),
                            SkillFrame.Small(hero.Skills[2])
                        ],

                        X.VDiv(oy: 12)[
                            SkillFrame.Small(hero.Skills[1]),
                            SkillFrame.Small(hero.Skills[3])
                        ],

                        Btn.Blue(hero.IsInTeam.Map(v => v ? L.Btn.Hero.From.Team : L.Btn.Hero.To.Team),
                            AFunc<bool>.Of(TeamManager.TeamNotFull, hero.IsInTeam, (a, b) => a || b), hero.ToggleInTeam, 144,
                            "add_to_team_" + hero.TypeId)
                    ]
                ]
            ];
        }

        protected override void OnBack()
        {
            // Back and close do the same reset, undoing the header and footer swap made when team
            // selection was pushed.
            MHeader.Default();
            MFooter.Navigation(MMain.InVillage ? NavigationKind.InVillage : NavigationKind.InMap);
        }

        protected override void OnClose()
        {
            // The footer kind depends on whether the player is currently in the village or on the
            // map.
            MHeader.Default();
            MFooter.Navigation(MMain.InVillage ? NavigationKind.InVillage : NavigationKind.InMap);
        }
    }
}
