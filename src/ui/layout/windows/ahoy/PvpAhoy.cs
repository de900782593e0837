/*
 * Shows the PvP battle result popup: a victory or defeat header, damage bars for both sides, the
 * change in place, any quest rewards and the closing buttons. Fighters are split into the viewer's
 * team and everyone else, and each side's bars are scaled against that side's top damage. The
 * damage block is built first and placed inside the returned content, and the place tape, reward
 * row and buttons are then appended to it in that order. Both closing buttons return to the stage
 * map and open the arena window.
 */
using System.Linq;
using System.Collections.Generic;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using utils.lang;
using state;
using state.assetkey;
using static system.fb.Share;
using coregame.pvp;
using state.video;
using system.localization;

namespace ui.layout.windows.ahoy {

    public class PvpAhoy : Popup {
        readonly List<Fighter> _fighters;
        /// <summary>
        /// The team the result is shown for; the battle counts as a win when it equals _winTeam.
        /// </summary>
        readonly int _forTeam;
        readonly int _winTeam;

        /// <summary>
        /// The sign picks the up or down icon and only the magnitude is printed.
        /// </summary>
        readonly int _deltaPlace;
        readonly List<Pair<int, int>> _rewards;

        public PvpAhoy(List<Fighter> fighters, int forTeam, int winTeam, int deltaPlace, List<Pair<int, int>> rewards) : base(false, false) {
            _fighters = fighters;
            _forTeam = forTeam;
            _winTeam = winTeam;
            _deltaPlace = deltaPlace;
            _rewards = rewards;
        }

        protected override IObj MakeContent() {
            var win = _winTeam == _forTeam;

            var fs1 = _fighters.Where(f => f.Team == _forTeam).ToList();
            // Bars are TotalDamage divided by this maximum, e.g. 300 and 150 give 1.0 and 0.5. An
            // all-zero side is set to 1 so every bar shows 0 instead of dividing by zero.
            var dmgLeft = fs1.Select(f => f.TotalDamage).Max();
            if (dmgLeft == 0) {
                dmgLeft = 1;
            }

            // Every fighter not on _forTeam goes to the right column, whatever its team.
            var fs2 = _fighters.Where(f => f.Team != _forTeam).ToList();
            var dmgRight = fs2.Select(f => f.TotalDamage).Max();
            if (dmgRight == 0) {
                dmgRight = 1;
            }

            var item = X.VDiv(U.Parent, null, 12, 12, 0, 12, 12)[
                X.Img("ui.wnd.reward.tape")[
                    Txt.AhoyYellow(L.Wnd.Ahoy.Damage)
                ],
                X.HDiv(U.Parent, null, 0, 0, 0, 0, 0, Anchor.MiddleTop)[
                    X.VDiv(U.Parent, spacing: 4)[
                        fs1.Select(f => X.HDiv(spacing: 4)[
                            Frame.Small(GameState.OfTypeId(f.TypeId).AssetKey(AssetSize.Small)),
                            X.VDiv(spacing: 4)[
                                Txt.AhoyNormal(f.TotalDamage),
                                X.ProgressGreen(160, f.TotalDamage * 1.0 / dmgLeft)
                            ]
                        ]).ToArray()
                    ],
                    X.VDiv(U.Parent, spacing: 4)[
                        fs2.Select(f => X.HDiv(spacing: 4)[
                            X.VDiv(spacing: 4)[
                                Txt.AhoyNormal(f.TotalDamage),
                                X.ProgressRed(160, f.TotalDamage * 1.0 / dmgRight)
                            ],
                            Frame.Small(GameState.OfTypeId(f.TypeId).AssetKey(AssetSize.Small))
                        ]).ToArray()
                    ]
                ]
            ];

            var content = X.Div(520)[
                X.ImgSliced("ui.wnd.reward.pane", U.Parent, U.Content, 12, 12, 118, 14)[
                    item
                ],
                X.DivFixed(0, 0, Anchor.MiddleTop, y: 60, z: 4)[
                    X.AniFixed(win ? "ani.victory" : "ani.defeat", AniConfig.LoopAndWait, Anchor.Middle, 0, -124, -1),
                    X.DivFixed(y: 10)[
                        win ? Txt.AhoyVictory(L.Wnd.Title.Ahoy.Victory) : Txt.AhoyDefeat(L.Wnd.Title.Ahoy.Defeat)
                    ]
                ],
                X.DivFixed(0, 0, Anchor.MiddleBottom, z: 4)[
                    X.AniFixed("ani.anchor", AniConfig.LoopAndWait, Anchor.Middle, 0, 64, 1)
                ]
            ];

            // Three cases: place change only, place change plus the quest reward label, or the
            // label only. With no place change and no rewards no tape is added; for example -3
            // shows the down icon and 3.
            if (_deltaPlace != 0 && _rewards.Count == 0) {
                item.Add(X.Img("ui.wnd.reward.tape")[
                    X.HDiv(spacing: 4)[
                        X.Img(_deltaPlace > 0 ? "ui.pvp.up" : "ui.pvp.down"),
                        Txt.AhoyYellow(_deltaPlace > 0 ? _deltaPlace : -_deltaPlace)
                    ]
                ]);
            } else if (_deltaPlace != 0 && _rewards.Count > 0) {
                item.Add(X.Img("ui.wnd.reward.tape")[
                    X.HDiv(spacing: 4)[
                        X.Img(_deltaPlace > 0 ? "ui.pvp.up" : "ui.pvp.down"),
                        Txt.AhoyYellow(_deltaPlace > 0 ? _deltaPlace : -_deltaPlace),
                        WinBlock.Spacer(4),
                        Txt.AhoyYellow(L.Wnd.Ahoy.Quest.Reward)
                    ]
                ]);
            } else if (_deltaPlace == 0 && _rewards.Count > 0) {
                item.Add(X.Img("ui.wnd.reward.tape")[
                    Txt.AhoyYellow(L.Wnd.Ahoy.Quest.Reward)
                ]);
            }

            if (_rewards.Count > 0) {
                var rewards = new List<IObj>();
                // Reward frames get the same staggered animation offset as on the mission victory
                // popup, 0.2 per item.
                for (var i = 0; i < _rewards.Count; i++) {
                    var pair = _rewards[i];
                    rewards.Add(X.VDiv()[
                        Frame.SmallWithTooltip(GameState.OfTypeId(pair.First))[
                            X.AniFixed("ani.ahoy_frame", new AniConfig(12, AniMode.SingleLoop, i * 0.2))
                        ],
                        Txt.AhoyNormal(pair.Second)
                    ]);
                }

                // Rewards are laid out in a single horizontal row.
                var dark = X.ImgSliced("ui.area.dark")[
                    X.HDiv(U.Parent, U.Content, 12, 12, 12, 12, 12)[rewards.ToArray()]
                ];

                item.Add(dark);
            }

            // A win adds the Great and Share buttons; a loss gets only Ok, whose callback does the
            // same navigation.
            if (win) {
                item.Add(X.HDiv(spacing: 12)[
                    Btn.AlwaysGreen(L.Btn.Great, () => {
                        MWindow.PopAll();
                        MMain.StageMap();
                        MFooter.Navigation(NavigationKind.InMap);
                        // The arena window is opened last, after PopAll, the map switch and the
                        // footer update.
                        MWindow.Arena();
                    }, 168),
                    X.BtnSliced("ui.btn.blue", () => {
                        Posting.MissionWin(GetType().Name);
                    }, 168)[
                        Txt.BtnBlue(L.Btn.Share)
                    ]
                ]);
            } else {
                item.Add(Btn.AlwaysGreen(L.Btn.Ok, () => {
                    MWindow.PopAll();
                    MMain.StageMap();
                    MFooter.Navigation(NavigationKind.InMap);
                    MWindow.Arena();
                }, 168));
            }

            // content is returned, not item, since item is nested in its pane and already holds
            // every row added above.
            return content;
        }
    }
}
