/*
 * Builds the header bar UI trees for three screens: a default header, an arena header and a
 * mission preview. Each tree puts a player-level button on the right and a horizontal row of
 * counters, where each counter has an icon and a bar holding a value text and, for resources, a
 * plus button that opens a purchase or info window. Default and Arena call EnsureInit first, so
 * their gold, gem and arena-coin counters read shared static smoothed variables instead of the raw
 * state values. MissionPreview skips that step and shows goal amounts instead of resources.
 */
using ui.x;
using ui.x.support;
using ui.layout.utils;
using UnityEngine.Events;
using ui.x.iface;
using ui.layout.resource;
using ui.managers;
using ui.q.types;
using system.localization;
using state;
using library.item.libraryItem.missionGoals;
using System.Collections.Generic;
using ui.x.prop;
using System.Linq;

namespace ui.layout
{
    public static class HeaderUi
    {
        /// <summary>
        /// Displayed gold amount. EnsureInit creates it once, and it is kept in step with the gold
        /// state value through DependOn and a Smoother. Every header built afterwards shares the
        /// same instance.
        /// </summary>
        static AVar<int> _smoothGold;       
        static AVar<int> _smoothGem;       
        static AVar<int> _smoothArenaCoin;       
        /// <summary>
        /// Guards EnsureInit so that the three smoothed variables and their Smoother objects are
        /// created only once, not on every header build.
        /// </summary>
        static bool _smoothInit = false;

        /// <summary>
        /// Counters run food, then gold, then gem. Food is read straight from GameState, so its
        /// text follows the raw value, while gold and gem read the smoothed fields. The plus
        /// buttons call BuyFood(true), BuyGold(-1), and PopAll followed by RubyLawka.
        /// </summary>
        public static IObj Default()
        {
            // Must run before the tree is built, because the gold and gem texts below read the
            // static fields; on the first call those fields are still unset until EnsureInit
            // assigns them.
            EnsureInit();
            return X.Div(U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 10000)[
                X.ImgSlicedFixed("ui.marginal.header.back", U.Parent, null, 0, 0, 0, 0, Anchor.MiddleTop, 0, 0, 1, 1, 1)[
                    X.HDiv(U.Parent, null, 20, 20, 0, 0, 14)[
                        X.Div((U)70d, null, 0, 0, 0, 0, Anchor.RightTop)[
                            X.Btn("res.playerlevel.header", ToPlayer, null, null, 0, 0, 0, 0, null, 1, "[Btn]", 1, false)[
                                Txt.HeaderPlayerLvl(Ext.CastToT(GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue))
                            ]
                        ],
                        X.HDiv(U.Parent, null, 0, 0, 2, 0, 10)[
                            X.Div(U.Parent, null, 32)[
                                X.ImgFixed("res.food.header", null, null, 0, 0, 0, 0, Anchor.LeftMiddle, null, 0, 0, 1, 1),
                                X.ImgSliced("ui.bar.light", U.Parent, U.Content, 0, 4, 4, 6)[
                                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                                        Txt.Header(Ext.CastToT(GameState.OfTypeId(PermanentId.IdFood).NumValue)),
                                        X.Btn("ui.btn.plus", () => MWindow.BuyFood(true))
                                    
                                    ]
                                ]
                            ],
                            X.Div(U.Parent, null, 32)[
                                X.ImgFixed("res.gold.header", null, null, 0, 0, 0, 0, Anchor.LeftMiddle, null, 0, 0, 1, 1),
                                X.ImgSliced("ui.bar.light", U.Parent, U.Content, 0, 4, 4, 6)[
                                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                                        Txt.Header(Ext.CastToT(_smoothGold)),
                                        X.Btn("ui.btn.plus", () => MWindow.BuyGold(-1), default, default, 0, 0, 0, 0, default, 1, "[Btn]", 1, true)
                                    
                                    ]
                                ]
                            ],
                            X.Div(U.Parent, null, 32)[
                                X.ImgFixed("res.gem.header", null, null, 0, 0, 0, 0, Anchor.LeftMiddle, null, 0, 0, 1, 1),
                                X.ImgSliced("ui.bar.light", U.Parent, U.Content, 0, 4, 4, 6)[
                                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                                        Txt.Header(Ext.CastToT(_smoothGem)),
                                        X.Btn("ui.btn.plus", () => { MWindow.PopAll(); MWindow.RubyLawka(); })
                                    
                                    ]
                                ]
                            ]
                        ]
                    ]



                                ]
            ];
        }

        /// <summary>
        /// Same layout as Default but with arena counters. Arena tokens are read raw from
        /// GameState, while arena coin and gem use the smoothed fields. The arena-coin plus button
        /// opens a notification showing the coin's name and info text, not a purchase window.
        /// </summary>
        public static IObj Arena()
        {
            // Required for the same reason as in Default: the arena-coin and gem texts read the
            // static fields set up there.
            EnsureInit();
            return X.Div(U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 10000)[
                X.ImgSlicedFixed("ui.marginal.header.back", U.Parent, null, 0, 0, 0, 0, Anchor.MiddleTop, 0, 0, 1, 1, 1)[
                    X.HDiv(U.Parent, null, 20, 20, 0, 0, 14)[
                        X.Div((U)70d, null, 0, 0, 0, 0, Anchor.RightTop)[
                            X.Btn("res.playerlevel.header", ToPlayer, null, null, 0, 0, 0, 0, null, 1, "[Btn]", 1, false)[
                                Txt.HeaderPlayerLvl(Ext.CastToT(GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue))
                            ]
                        ],
                        X.HDiv(U.Parent, null, 0, 0, 2, 0, 10)[
                            X.Div(U.Parent, null, 32)[
                                X.ImgFixed("res.pvptoken.header", null, null, 0, 0, 0, 0, Anchor.LeftMiddle, null, 0, 0, 1, 1),
                                X.ImgSliced("ui.bar.light", U.Parent, U.Content, 0, 4, 4, 6)[
                                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                                        Txt.Header(Ext.CastToT(GameState.OfTypeId(PermanentId.IdArenaToken).NumValue)),
                                        X.Btn("ui.btn.plus", MWindow.BuyArenaTokens, default, default, 0, 0, 0, 0, default, 1, "[Btn]", 1, true)
                                    
                                    ]
                                ]
                            ],
                            X.Div(U.Parent, null, 32)[
                                X.ImgFixed("res.pvpcoin.header", null, null, 0, 0, 0, 0, Anchor.LeftMiddle, null, 0, 0, 1, 1),
                                X.ImgSliced("ui.bar.light", U.Parent, U.Content, 0, 4, 4, 6)[
                                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                                        Txt.Header(Ext.CastToT(_smoothArenaCoin)),
                                        X.Btn("ui.btn.plus", () => MWindow.Notify(GameState.OfTypeId(PermanentId.IdArenaCoin).Name(), L.Wnd.Arenacoin.Info), default, default, 0, 0, 0, 0, default, 1, "[Btn]", 1, true)
                                    
                                    ]
                                ]
                            ],
                            X.Div(U.Parent, null, 32)[
                                X.ImgFixed("res.gem.header", null, null, 0, 0, 0, 0, Anchor.LeftMiddle, null, 0, 0, 1, 1),
                                X.ImgSliced("ui.bar.light", U.Parent, U.Content, 0, 4, 4, 6)[
                                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                                        Txt.Header(Ext.CastToT(_smoothGem)),
                                        X.Btn("ui.btn.plus", () => { MWindow.PopAll(); MWindow.RubyLawka(); })
                                    
                                    ]
                                ]
                            ]
                        ]
                    ]



                                ]
            ];
        }

        
        /// <summary>
        /// Builds one counter per goal in list order through Select and ToArray. Each counter shows
        /// the goal's banner image with a small frame of its asset key and a text of goal.Amount,
        /// and has no plus button. An empty list leaves the row empty beside the level button,
        /// while a null list makes Select throw. EnsureInit is not called because no smoothed field
        /// is read here.
        /// </summary>
        public static IObj MissionPreview(List<MissionGoal> goals)
        {
            return X.Div(U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 10000)[
                X.ImgSlicedFixed("ui.marginal.header.back", U.Parent, null, 0, 0, 0, 0, Anchor.MiddleTop, 0, 0, 1, 1, 1)[
                    X.HDiv(U.Parent, null, 20, 20, 0, 0, 14)[
                        X.Div((U)70d, null, 0, 0, 0, 0, Anchor.RightTop)[
                            X.Btn("res.playerlevel.header", ToPlayer, null, null, 0, 0, 0, 0, null, 1, "[Btn]", 1, false)[
                                Txt.HeaderPlayerLvl(Ext.CastToT(GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue))
                            ]
                        ],
                        X.HDiv(U.Parent, null, 0, 0, 2, 0, 10)[
                            goals.Select(goal => X.Div(U.Parent, null, 32)[

                                X.ImgFixed(goal.BannerAssetKey, null, null, 0, 0, 12, 0, Anchor.LeftMiddle, Anchor.MiddleTop, 0, 16, 1, 1)[
                                    Frame.Small(goal.AssetKey)
                                ],
                                X.ImgSliced("ui.bar.light", U.Parent, (U)62d, 0, 4, 4, 6)[
                                    X.HDiv(U.Parent, null, 60, 4, 0, 0, 4, Anchor.Middle)[
                                        Txt.HeaderMissionGoal(goal.Amount)
                                    ]
                                ]
                            ]).ToArray()
                        ]
                    ]   
                ]
            ];
        }
        

        /// <summary>
        /// Click handler for the player-level button shared by all three headers. It calls PopAll
        /// before PlayerInfo, so the player window is not opened on top of whatever windows were
        /// already shown.
        /// </summary>
        static void ToPlayer()
        {
            MWindow.PopAll();
            MWindow.PlayerInfo();
        }

        /// <summary>
        /// For gold, gem and arena coin in turn, it reads the state value, seeds a new AVar with
        /// that value's current Get(), makes the AVar depend on the state value and links the two
        /// with a new Smoother. The code keeps no reference to the Smoother objects it creates.
        /// </summary>
        static void EnsureInit()
        {
            if (!_smoothInit)
            {
                var gold = GameState.OfTypeId(PermanentId.IdGold).NumValue;
                // Seeding with the current amount means that the first header built shows the real
                // value. For example, with gold at 250, the text starts at 250.
                _smoothGold = new AVar<int>(gold.Get());
                _smoothGold.DependOn(gold);
                new Smoother(gold, _smoothGold);
                
                var gem = GameState.OfTypeId(PermanentId.IdGem).NumValue;
                _smoothGem = new AVar<int>(gem.Get());
                _smoothGem.DependOn(gem);
                new Smoother(gem, _smoothGem);
                
                var arenacoin = GameState.OfTypeId(PermanentId.IdArenaCoin).NumValue;
                _smoothArenaCoin = new AVar<int>(arenacoin.Get());
                _smoothArenaCoin.DependOn(arenacoin);
                new Smoother(arenacoin, _smoothArenaCoin);
                // The flag is set only after all three variables exist. Because the field is
                // static, the block runs once for the life of the class, and later calls of
                // Default or Arena reuse these variables.
                _smoothInit = true;
            }
        }
    }
}
