/*
 * Shows a fixed-size window listing daily quest rewards under a caller-supplied title, with one
 * tooltip frame and amount label per reward and a Continue button that pops the window.
 */
using System.Collections.Generic;
using System.Linq;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.layout.windows.basic;
using ui.x;
using ui.x.iface;
using ui.x.support;
using utils.lang;
using UnityEngine.Events;

namespace ui.layout.windows
{
  public class DailyQuestRewardsInfo : UntabbedWindowBase
  {
    /// <summary>
    /// Each pair is (type id, amount). First is resolved through state.GameState.OfTypeId for the
    /// frame, and Second is cast to L for the label. Rewards appear left to right in list order,
    /// and an empty list leaves the row empty.
    /// </summary>
    private readonly List<Pair<int, int>> _rewards;
    private readonly L _title;

    public DailyQuestRewardsInfo(List<Pair<int, int>> rewards, L title)
    {
      _rewards = rewards;
      _title = title;
    }

    /// <summary>
    /// Fixed pixel size, 552 by 390, rather than sizing to the content.
    /// </summary>
    protected override int Width()
    {
      return 552;
    }

    protected override int Height()
    {
      return 390;
    }

    protected override L Title()
    {
      return _title;
    }

    protected override IObj WindowContent()
    {
      return X.VDiv(U.Parent, U.Parent, 0, 0, 12, 12)[new IObj[5]
      {
        Txt.Accent(L.Wnd.Mission.Rewards),
        WinBlock.Spacer(8),
        X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 48)[_rewards.Select<Pair<int, int>, IObj>((System.Func<Pair<int, int>, IObj>)(item => (IObj)X.VDiv(U.Content, null, 0, 0, 0, 0, 6)[new IObj[2]
        {
          (IObj) Frame.SmallWithTooltip(state.GameState.OfTypeId(item.First)),
          (IObj) X.Div(U.Parent)[new IObj[1]{
            (IObj) Txt.Accent((L) item.Second)
          }]
        }])).ToArray()],
        WinBlock.Spacer(12),
        Btn.AlwaysGreen(L.Btn.Continue, new UnityAction(MWindow.Pop), (U) 200)
      }];
    }
  }
}
