/*
 * Shows a read-only info popup for one hero item. It displays the name, a layered item picture,
 * the required level and stock count, the item class, and one row per bonus from the library item.
 * The title comes from the item's equipment slot through EquipUtils.SlotTitle. All values are read
 * from the SHeroItem given to the constructor when the content is built.
 */
using System.Linq;
using system.localization;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.layout.windows.basic;
using ui.x;
using ui.x.iface;
using ui.x.support;
using state.equip;
using state.items;
using library.item.libraryItem.heroItemBonusList;

namespace ui.layout.windows.equipment
{
  public class EquipInfoWindow : SimplePopupBase
  {
    /// <summary>
    /// Source of every displayed value. Name, asset keys, TotalAmount, class and ClassName come
    /// from the item itself, while PLvl, BonusList and Slot come from its LibItem.
    /// </summary>
    private readonly SHeroItem _item;

    public EquipInfoWindow(SHeroItem item) : base(true, false)
    {
      _item = item;
    }

    /// <summary>
    /// The item picture stacks the background, the item and the stars image, the stars at z 2.
    /// The level and stock rows sit at the top and bottom of the column beside it, kept
    /// apart by a fill spacer. Bonus rows follow the library item's bonus list in order; an empty
    /// list shows none.
    /// </summary>
    protected override IObj ContentPane()
    {
      // The 12-pixel padding wraps a light area that fills the popup. The column inside is
      // top-anchored, so short bonus lists leave empty space at the bottom.
      return X.Div(U.Parent, U.Parent, 12, 12, 12, 12)[new IObj[1]
      {
        Area.Light(U.Parent, U.Parent)[new IObj[1]
        {
          X.VDiv(U.Parent, U.Parent, 0, 0, 0, 0, 0, Anchor.MiddleTop)[new IObj[7]
          {
            Txt.AccentCenter(_item.Name()),
            WinBlock.Spacer(8),
            X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[new IObj[2]
            {
              X.Div(null, null)[new IObj[1]
              {
                ((IObj) X.Img(_item.BackAssetKey(state.assetkey.AssetSize.Small)))[new IObj[2]
                {
                  X.Img(_item.AssetKey(state.assetkey.AssetSize.Small)),
                  X.Img(_item.StarsAssetKey(state.assetkey.AssetSize.Small), 0, 2)
                }]
              }],
              X.VDiv(U.Parent, U.Parent)[new IObj[3]
              {
                X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[new IObj[3]
                {
                  Txt.AccentLeft(L.Wnd.Equip.From),
                  X.Img("res.level.tiny"),
                  Txt.Accent((L) _item.LibItem.PLvl)
                }],
                WinBlock.FillSpacer(),
                X.HDiv(U.Parent)[new IObj[2]
                {
                  Txt.AccentLeft(L.Wnd.Equip.Instock),
                  Txt.Accent((L) _item.TotalAmount)
                }]
              }]
            }],
            WinBlock.Spacer(8),
            X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[new IObj[3]
            {
              Txt.AccentLeft(L.Wnd.Hero.Class),
              X.Img(_item.ClassAssetKey),
              Txt.Accent(_item.ClassName)
            }],
            WinBlock.Spacer(2),
            X.Div(U.Parent)[new IObj[1]
            {
              X.VDiv(U.Parent, null, 0, 0, 0, 0, 2)[_item.LibItem.BonusList.Select<HeroItemBonusList, IObj>((System.Func<HeroItemBonusList, IObj>)(vx =>
              {
                // Each bonus row pairs the localized name for the bonus id with Extravalue, which
                // formats the bonus value for that same id. The label and value therefore always
                // refer to one bonus entry.
                return X.HDiv(U.Parent)[new IObj[2]
                {
                  Txt.AccentLeft(L.Item.Name(vx.Id)),
                  Txt.Accent(L.Item.Bonus.Extravalue(vx.Id, (object) vx.Value))
                }];
              })).ToArray()]
            }]
          }]
        }]
      }];
    }

    protected override L Title()
    {
      // The title names the equipment slot, not the item; the item name appears as the first line
      // of the content.
      return EquipUtils.SlotTitle(_item.LibItem.Slot);
    }

    protected override U Width()
    {
      // Fixed size of 400 by 422, unlike LanguageWindow, which sizes to its content.
      return (U) 400;
    }

    protected override U Height()
    {
      return (U) 422;
    }
  }
}
