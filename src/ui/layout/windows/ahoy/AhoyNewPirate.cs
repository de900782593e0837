/*
 * Announces a newly obtained hero with portrait, name and skill frames, and its constructor may
 * add that hero to the crew as a side effect.
 */
using System;
using System.Linq;
using state;
using state.items;
using system.fb;
using system.localization;
using system.storage;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.x;
using ui.x.iface;
using ui.x.support;

namespace ui.layout.windows.ahoy {
public class AhoyNewPirate : Ahoy {
  private readonly SHero _hero;

  public AhoyNewPirate(SHero hero) {
    _hero = hero;
    // Heroes whose type id is in ExcludedAutoCrew are never auto-added; otherwise the hero is
    // toggled in only while the stored team holds fewer than 5, so a team of 4 grows to 5 and a
    // full team of 5 is left alone.
    if (!GameState.LibSettings.ExcludedAutoCrew.Contains(_hero.TypeId)) {
      var team = LocalStorage.Team.Get();
      if (team.Count < 5) {
        _hero.ToggleInTeam();
      }
    }
  }

  protected override L Title() {
    return L.Wnd.Title.Ahoy.Newpirate;
  }

  protected override IObj TapeValue() {
    return X.HDiv(U.Content, null, 0, 0, 0, 0, 8)[
      Txt.AhoyYellow(_hero.Name())
    ];
  }

  protected override IObj AhoyContent() {
    return X.VDiv(U.Parent, null, 12, 12, 0, 12, 12)[
      X.Img("ui.frame.metal")[
        X.Img(_hero.AssetKey(state.assetkey.AssetSize.Normal))
      ],
      Txt.AhoyAccent(L.Wnd.Ahoy.Capabilities),
      Area.Dark()[
        X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[
          _hero.Skills.Select<SSkill, IObj>(SkillFrame.Small).ToArray()
        ]
      ],
      X.HDiv()[
        Btn.AlwaysGreen(L.Btn.Ok, () => { MWindow.Pop(); }, 168),
        Btn.AlwaysBlue(L.Btn.Share, () => {
          Share.CommonShare(GetType().Name);
        }, 168)
      ]
    ];
  }
}}
