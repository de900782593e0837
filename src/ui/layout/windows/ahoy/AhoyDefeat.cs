/*
 * Builds the defeat popup for a mission: it plays the defeat sound when constructed, reports the
 * loss to the tutorial scenarios when its content is built, and lists each objective's progress
 * against its target. Three buttons send the player to the team window, the Lawka window or back
 * to the map, each first resetting the window stack, header and footer. Animated defeat and anchor
 * art sit fixed above and below the panel.
 */
using System.Collections.Generic;
using System.Linq;
using static api.R;
using system.fb;
using system.localization;
using tutor.tag;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using UnityEngine;

namespace ui.layout.windows.ahoy {
public class AhoyDefeat : Popup {
  private readonly List<Objective> _goals;
  private readonly int _missionId;

  public AhoyDefeat(List<Objective> goals, int missionId) : base(false, false) {
    _goals = goals;
    _missionId = missionId;
    system.sound.Audio.Defeat();
  }

  protected override IObj MakeContent() {
    // This runs on every call to MakeContent, not in the constructor, so the scenarios hear of the
    // loss when the popup's content is built.
    tutor.runner.Scenarios.LoseMission(_missionId);
    // Each objective gets one row 142 wide that reads as progress/count, for example 3/5 when
    // three of five are done.
    var tasks = X.ImgSliced("ui.area.dark", U.Parent, U.Content, 12, 12, 12, 12, null)[
      X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[
        _goals.Select(
          el => X.HDiv(142, null, 0, 0, 0, 0, 0, Anchor.LeftMiddle)[
            Frame.Small(el.AssetKey),
            WinBlock.Spacer(8),
            Txt.AhoyNormal(el.Progress),
            Txt.AhoyNormal(L.Fixed("/")),
            Txt.AhoyNormal(el.Count)
          ]
        ).ToArray()
      ]
    ];
    return X.Div(520)[
      X.ImgSliced("ui.wnd.reward.pane", U.Parent, U.Content, 12, 12, 118, 14)[
        X.VDiv(U.Parent, null, 12, 12, 0, 12, 12)[
          X.Img("ui.wnd.reward.tape")[
            Txt.AhoyYellow(L.Wnd.Mission.Tasks)
          ],
          tasks,
          Area.Dark()[
            X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[
              X.Img("ui.frame.small2")[
                X.Img("res.mastery.small")
              ],
              Txt.AhoyNormalMultiline(L.Wnd.Ahoy.Do.Upgrade),
              Btn.AlwaysGreen(L.Btn.Team, () => {
                // The team window is opened last, after PopAll, so clearing the stack does not
                // remove it.
                MMain.Village();
                MFooter.Navigation(NavigationKind.InVillage);
                MWindow.PopAll();
                MHeader.Default();
                MWindow.Team();
              }, 140)
            ]
          ],
          Area.Dark()[
            X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[
              X.Img("ui.frame.small2")[
                X.Img("res.gold.small")
              ],
              Txt.AhoyNormalMultiline(L.Wnd.Ahoy.Do.Buy),
              Btn.AlwaysGreen(L.Btn.Lawka, () => {
                MMain.Village();
                MFooter.Navigation(NavigationKind.InVillage);
                MWindow.PopAll();
                MHeader.Default();
                MWindow.Lawka();
              }, 140)
            ]
          ],
          X.HDiv()[
            Btn.AlwaysGreen(L.Btn.Map, () => {
              // Unlike the other two buttons, this one does not switch to the village; it restores
              // the map footer and returns to the last region.
              MWindow.PopAll();
              MHeader.Default();
              MFooter.Navigation(NavigationKind.InMap);
              MMain.LastRegion();
            }, 168).Tag("map")
          ]
        ]
      ],
      X.DivFixed(0, 0, Anchor.MiddleTop, 0, 60)[
        X.AniFixed("ani.defeat", AniConfig.LoopAndWait, Anchor.Middle, 0, -124, -1),
        X.DivFixed(yy: 10)[
          Txt.AhoyDefeat(L.Wnd.Title.Ahoy.Defeat)
        ]
      ],
      X.DivFixed(0, 0, Anchor.MiddleBottom)[
        X.AniFixed("ani.anchor", AniConfig.LoopAndWait, anchor: Anchor.Middle, yy: 64)
      ]
    ];
  }
}}
