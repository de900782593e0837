/*
 * Warns before a craft that consumes heroes. It shows the item picture, a "will be taken" message
 * and a framed row of the heroes by type id. Continue pops this popup and then runs the forge
 * resource check with the ruby flag. Cancel only pops.
 */
using System.Collections.Generic;
using System.Linq;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.layout.windows.basic;
using ui.x;
using ui.x.iface;
using ui.x.support;
using state.items;
using UnityEngine.Events;

namespace ui.layout.windows.equipment
{
  public class CraftWarnWindow : SimplePopupBase
  {
    /// <summary>
    /// Hero type ids, each resolved with state.GameState.OfTypeId into a small tooltip frame. They
    /// are shown in list order.
    /// </summary>
    private readonly List<int> _heroes;
    private readonly SHeroItem _item;
    /// <summary>
    /// Passed unchanged to Forge.ResourceCheck when the player continues, and not used for display.
    /// </summary>
    private readonly bool _ruby;

    public CraftWarnWindow(List<int> heroes, SHeroItem item, bool ruby) : base(true, false)
    {
      _heroes = heroes;
      _item = item;
      _ruby = ruby;
    }

    protected override IObj ContentPane()
    {
      return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 0, Anchor.MiddleBottom)[new IObj[9]
      {
        Txt.Accent(_item.Name()),
        WinBlock.Spacer(8),
        ((IObj) X.Img(_item.BackAssetKey(state.assetkey.AssetSize.Small)))[new IObj[2]
        {
          X.Img(_item.AssetKey(state.assetkey.AssetSize.Small)),
          X.Img(_item.StarsAssetKey(state.assetkey.AssetSize.Small))
        }],
        WinBlock.Spacer(8),
        Txt.Accent(L.Wnd.Equip.Willbetaken),
        WinBlock.Spacer(8),
        Area.Light(U.Parent, U.Content)[new IObj[1]
        {
          X.HDiv(null, null, 0, 0, 0, 0, 12)[_heroes.Select<int, IObj>((System.Func<int, IObj>)(h => Frame.SmallWithTooltip(state.GameState.OfTypeId(h)))).ToArray()]
        }],
        WinBlock.Spacer(12),
        X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[new IObj[2]
        {
          Btn.AlwaysBlue(L.Btn.Equip.Continue, new UnityAction(() =>
          {
            // The popup is removed before the resource check runs, so the check starts with this
            // warning already off the window stack.
            MWindow.Pop();
            state.GameState.Forge.ResourceCheck(_ruby);
          }), (U) 312),
          Btn.AlwaysGreen(L.Btn.Equip.Cancel, new UnityAction(MWindow.Pop), (U) 160)
        }]
      }];
    }

    protected override L Title()
    {
      return L.Wnd.Title.Warning;
    }

    protected override U Width()
    {
      // Fixed size of 576 by 406, large enough for the item picture, the hero row and the two
      // buttons.
      return (U) 576;
    }

    protected override U Height()
    {
      return (U) 406;
    }
  }
}
