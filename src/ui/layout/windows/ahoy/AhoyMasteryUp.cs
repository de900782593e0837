/*
 * Shows a mastery upgrade through the AhoyUpgrade base: the tape gives the hero's tier letter and
 * name, and the one newly opened skill is listed at level 1.
 */
using System.Collections.Generic;
using state.items;
using system.fb;
using system.localization;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
public class AhoyMasteryUp : AhoyUpgrade {
  private readonly SHero _hero;

  public AhoyMasteryUp(SHero hero) {
    _hero = hero;
  }

  protected override L Title() {
    return L.Wnd.Title.Ahoy.Masteryup;
  }

  protected override IObj TapeValue() {
    return X.HDiv(U.Content, null, 0, 0, 0, 0, 8)[
      X.Img("res.mastery.tiny"),
      Txt.AhoyYellow(_hero.Tier.NumValue.Map(L.Hero.Tier.Letter)),
      Txt.AhoyYellow(_hero.Tier.NumValue.Map(L.Hero.Tier.Name))
    ];
  }

  protected override List<Triplet<Item, L, L>> NowAvailable() {
    // Tier is read as a one-based index into the skill list, so tier 2 picks Skills[1]; the tier
    // must be at least 1.
    var skill = _hero.Skills[_hero.Tier.NumValue.Get() - 1];
    return new List<Triplet<Item, L, L>> {
      new Triplet<Item, L, L> {
        First = skill,
        Second = skill.Name(),
        Third = L.Wnd.Level.Short(1)
      }
    };
  }

  protected override void ShareAction() {
    Share.Posting.CollectionUpgraded(GetType().Name);
  }
}}
