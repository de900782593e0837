/*
 * Shows the mission victory popup with the earned reward items and, when possible, a bonus section
 * that the player unlocks by watching a rewarded video. The constructor sets the starting bonus
 * state and plays the victory sound. MakeContent then binds the bonus section, its check mark, the
 * share button and the video button to mappings of that state. A successful video sets the state
 * to 2, and through those bindings the popup changes in place without being rebuilt. The Ok button
 * leaves the popup, completes the mission and may open a level-up window.
 */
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
using UnityEngine.Events;
using utils.lang;
using tutor.runner;
using state.utils;
using static system.fb.Share;
using state;
using state.video;
using system.sound;
using system.localization;

namespace ui.layout.windows.ahoy {

    public class AhoyVictory : Popup {

        /// <summary>
        /// Each pair holds an item type id (First, resolved through GameState.OfTypeId) and the
        /// amount shown under its frame (Second).
        /// </summary>
        readonly List<Pair<int, int>> _rewards;
        readonly List<Pair<int, int>> _bonus;

        readonly int _missionId;
        readonly int _attemptId;

        /**
         *  0 - нет бонуса
         *  1 - бонус есть и можно получить
         *  2 - бонус получен
         */
        readonly AVar<int> _bonusState = new AVar<int>(0);

        public AhoyVictory(List<Pair<int, int>> rewards, List<Pair<int, int>> bonus, int missionId, int attemptId) : base(false, false) {
            state.video.Video.CheckNow();
            _rewards = rewards;
            _bonus = bonus;
            _missionId = missionId;
            _attemptId = attemptId;

            // The bonus can only be claimed if there are bonus items and a mission bonus video is
            // available; otherwise the bonus section stays hidden from the start.
            if (bonus.Count == 0 || !Video.HasMissionBonusVideo.Get()) {
                _bonusState.Set(0);
            } else {
                _bonusState.Set(1);
            }

            Audio.Victory();
        }

        protected override IObj MakeContent() {
            var rewardList = new List<IObj>();
            for (var i = 0; i < _rewards.Count; i++) {
                var pair = _rewards[i];
                // The third AniConfig argument grows by 0.2 per item (0, 0.2, 0.4 for three
                // rewards), so the frame animations are staggered rather than in sync.
                rewardList.Add(X.VDiv()[
                    Frame.SmallWithTooltip(GameState.OfTypeId(pair.First))[
                        X.AniFixed("ani.ahoy_frame", new AniConfig(12, AniMode.SingleLoop, i * 0.2))
                    ],
                    Txt.AhoyNormal(pair.Second)
                ]);
            }

            var bonusList = new List<IObj>();
            var frames = new List<IObj>();
            // Bonus frames start without the frame animation and are kept in frames so the video
            // callback can add it to these same objects later.
            for (var i = 0; i < _bonus.Count; i++) {
                var pair = _bonus[i];
                IObj frame = Frame.SmallWithTooltip(GameState.OfTypeId(pair.First));
                bonusList.Add(X.VDiv()[
                    frame,
                    Txt.AhoyNormal(pair.Second)
                ]);
                frames.Add(frame);
            }

            var dark1 = X.ImgSliced("ui.area.dark")[
                X.GridDiv(464, U.Content, 6, 64, 92, 0, 0, 0, 0, 12, 12)[rewardList.ToArray()]
            ];

            // Uses the same grid settings as dark1, so bonus items line up with the reward items
            // above.
            var dark2 = X.ImgSliced("ui.area.dark")[
                X.GridDiv(464, U.Content, 6, 64, 92, 0, 0, 0, 0, 12, 12)[bonusList.ToArray()]
            ];

            return X.Div(520)[
                X.ImgSliced("ui.wnd.reward.pane", U.Parent, U.Content, 12, 12, 118, 14)[
                    X.VDiv(U.Parent, null, 12, 12, 0, 12, 12)[
                        X.Img("ui.wnd.reward.tape")[
                            Txt.AhoyYellow(L.Wnd.Mission.Rewards)
                        ],
                        dark1,
                        X.VDiv(_bonusState.Map(v => v > 0), spacing: 12)[
                            X.Img("ui.wnd.reward.tape")[
                                X.HDiv(spacing: 12)[
                                    X.Img("mission.marker.check", _bonusState.Map(v => v == 2)),
                                    Txt.AhoyYellow(L.Wnd.Mission.Bonus)
                                ]
                            ],
                            dark2
                        ],
                        X.HDiv(spacing: 12)[
                            Btn.AlwaysGreen(L.Btn.Ok, () => {
                                // The windows are closed and the map, header and footer are reset
                                // before the mission is marked complete and the level is checked.
                                MWindow.PopAll();
                                MMain.LastRegion();
                                MHeader.Default();
                                MFooter.Navigation(NavigationKind.InMap);
                                Scenarios.CompleteMission(_missionId);

                                // A true result opens the level-up window after the popup has been
                                // left.
                                if (PlayerLevelsInfo.SetAndCheckPlayerLevel()) {
                                    MWindow.PlayerLevelUp();
                                }
                            }, 168),
                            X.BtnSliced("ui.btn.blue", _bonusState.Map(v => v != 1), () => {
                                Posting.MissionWin(GetType().Name);
                            }, 168)[
                                Txt.BtnBlue(L.Btn.Share)
                            ],
                            X.BtnSliced("ui.btn.blue", _bonusState.Map(v => v == 1), () => {
                                // The attempt id goes with the "missionBonus" request as a string;
                                // the result arrives asynchronously through the callback.
                                GameState.RewardVideoState.WatchVideo("missionBonus", _attemptId.ToString(), success => {
                                    if (!success) {
                                        // On failure the state stays 1, so the video button
                                        // remains and the player can try again.
                                        MWindow.Notify(L.Wnd.Title.Error, L.Notify.Ad.Unsuccessful);
                                    } else {
                                        // Setting 2 hides the video button, shows the share button
                                        // and the check mark, then staggers the bonus frame
                                        // animations like the rewards.
                                        _bonusState.Set(2);
                                        for (var i = 0; i < frames.Count; i++) {
                                            frames[i].Add(X.AniFixed("ani.ahoy_frame", new AniConfig(12, AniMode.SingleLoop, i * 0.2)));
                                        }
                                    }
                                });
                            }, 268)[
                                X.HDiv(U.Parent, spacing: 4)[
                                    Txt.BtnBlue(L.Btn.Getbonus),
                                    X.Img("ui.video")
                                ],
                                X.ImgFixed("ui.marker.videocount", null, null, 0, 0, 0, 0, Anchor.RightTop, null, -8, -8)[
                                    Txt.SmallerLight(Video.AvailableMissionBonusVideoCount.CastToT<string>())
                                ]
                            ]
                        ]
                    ]
                ],
                X.DivFixed(0, 0, Anchor.MiddleTop, y: 60, z: 4)[
                    X.AniFixed("ani.victory", AniConfig.LoopAndWait, Anchor.Middle, 0, -124, -1),
                    X.DivFixed(y: 10)[
                       Txt.AhoyVictory(L.Wnd.Title.Ahoy.Victory)
                    ]
                ],
                X.DivFixed(0, 0, Anchor.MiddleBottom, z: 4)[
                    X.AniFixed("ani.anchor", AniConfig.LoopAndWait, Anchor.Middle, 0, 64, 1)
                ]
            ];
        }
    }
}
