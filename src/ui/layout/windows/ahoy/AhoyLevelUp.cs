/*
 * Builds the level-up popup for one hero: the tape shows the new level, and a scrolling list shows
 * each learned skill with the highest level it can now reach, followed by the hero's current value
 * for each of a fixed set of base bonuses. OK closes the popup, and Share posts a common share
 * named after this class.
 */
using System.Collections.Generic;
using System.Linq;
using state;
using state.items;
using system.fb;
using system.localization;
using system.storage;
using tutor.tag;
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

namespace ui.layout.windows.ahoy {
public class AhoyLevelUp : Ahoy {
  private readonly SHero _hero;

  public AhoyLevelUp(SHero hero) {
    _hero = hero;
  }

  /// <summary>
  /// These eleven permanent bonus ids are listed in display order, and each one is also the key
  /// into the hero's BaseBonuses.
  /// </summary>
  private static int[] BaseBonuses = {
    PermanentId.BonusStrength,
    PermanentId.BonusStamina,
    PermanentId.BonusAgility,
    PermanentId.BonusHealth,
    PermanentId.BonusAttack,
    PermanentId.BonusArmor,
    PermanentId.BonusCrit,
    PermanentId.BonusDodge,
    PermanentId.BonusAntiCrit,
    PermanentId.BonusAntiDodge,
    PermanentId.BonusIgnoreArmor,
  };

  protected override L Title() {
    return L.Wnd.Title.Ahoy.Hero.Levelup;
  }

  protected override IObj TapeValue() {
    return X.HDiv(U.Content, null, 0, 0, 0, 0, 8)[
      Txt.AhoyYellow(L.Wnd.Level.Full),
      Txt.AhoyYellow(_hero.Level.NumValue.CastToT())
    ];
  }

  private List<Triplet<Item, L, L>> Skills() {
    // Null slots and skills whose value is zero or less are left out, so only learned skills
    // appear; the level label is the cap for the hero's current level.
    return _hero.Skills.Where(el => el != null && el.NumValue.Get() > 0).Select(skill =>
      new Triplet<Item, L, L> {
        First = skill,
        Second = skill.Name(),
        Third = L.Wnd.Level.Short(skill.MaxLevelForHeroLevel(_hero.Level.NumValue.Get()))
      }
    ).ToList();
  }

  private List<Triplet<Item, L, L>> Bonuses() {
    return BaseBonuses.Select(b => {
      var p = GameState.OfTypeId(b);
      return new Triplet<Item, L, L> {
        First = p,
        Second = p.Name(),
        Third = L.Item.Bonus.Value(b, _hero.BaseBonuses[b].Get())
      };
    }).ToList();
  }

  protected override IObj AhoyContent() {
    var skills = Skills();
    var bonuses = Bonuses();
    return X.VDiv(U.Parent, null, 12, 12, 0, 12, 12)[
      X.Div()[
        Txt.AhoyAccent(L.Wnd.Ahoy.Available.Now)
      ],
      Area.Dark()[
        X.ScrollBox(U.Parent, 250)[
          X.VDiv(U.Parent, null, 0, 0, 0, 0, 12, default, 1, 1)[
            skills.Select(el => X.HDiv(U.Parent, null, 0, 0, 0, 0, 0)[
              Frame.SmallWithTooltip(el.First),
              WinBlock.Spacer(12),
              Txt.AhoyAccent(el.Second),
              WinBlock.FillSpacer(),
              Txt.AhoyAccent(el.Third)
            ]).Concat(bonuses.Select(el => X.HDiv(U.Parent, null, 0, 0, 0, 0, 0)[
              Frame.SmallWithTooltip(el.First)[
                X.ImgFixed("ui.pvp.stat", null, null, 0, 0, 0, 0, Anchor.RightBottom, null, -2, -2, 1, 1, 0, 1, null)
              ],
              WinBlock.Spacer(12),
              Txt.AhoyAccent(el.Second),
              WinBlock.FillSpacer(),
              Txt.AhoyAccent(el.Third)
            ])).ToArray()
          ]
        ]
      ],
      X.HDiv()[
        Btn.AlwaysGreen(L.Btn.Ok, () => { MWindow.Pop(); }, 168).Tag("ok"),
        Btn.AlwaysBlue(L.Btn.Share, ShareAction, 168)
      ]
    ];
  }

  private void ShareAction() {
    Share.CommonShare(GetType().Name);
  }
}}
