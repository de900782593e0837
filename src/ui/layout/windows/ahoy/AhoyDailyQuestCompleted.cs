/*
 * Shows the rewards of a finished daily quest through the AhoyUpgrade base, turning each reward
 * entry into an icon, name and amount row and offering a quest-complete share post.
 */
using System.Collections.Generic;
using System.Linq;
using static api.R;
using system.fb;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.x;
using ui.x.iface;
using ui.x.support;
using utils.lang;

namespace ui.layout.windows.ahoy {
public class AhoyDailyQuestCompleted : AhoyUpgrade {
  private readonly List<RewardItem> _reward;


  public AhoyDailyQuestCompleted(List<RewardItem> reward) {
    _reward = reward;
  }

  protected override L Title() {
    return L.Wnd.Title.Ahoy.Quest;
  }

  protected override IObj TapeValue() {
    return X.HDiv(U.Content, null, 0, 0, 0, 0, 8)[
      Txt.AhoyYellow(L.Wnd.Ahoy.Quest.Reward)
    ];
  }

  /// <summary>
  /// Rewards keep their order; the item is resolved from game state by type id for both the icon
  /// and the name, and the raw amount becomes the right-hand label.
  /// </summary>
  protected override List<Triplet<state.items.Item, L, L>> NowAvailable() {
    return _reward.Select(r => new Triplet<state.items.Item, L, L> {
      First = state.GameState.OfTypeId(r.TypeId),
      Second = state.GameState.OfTypeId(r.TypeId).Name(),
      Third = (L)r.Amount
    }).ToList();
  }

  protected override void ShareAction() {
    Share.Posting.QuestComplete(GetType().Name);
  }

  protected override bool ShowNowAvailableText() {
    return false;
  }
}}
