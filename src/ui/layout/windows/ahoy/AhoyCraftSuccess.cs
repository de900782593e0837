/*
 * Builds the popup shown after a successful craft, filling the title, tape and content hooks of
 * the Ahoy base from one crafted item and two counts passed in by the caller. The content stacks
 * the item's slot name, a layered icon, its level, class and crafted amount, then the broken
 * count, then a button that closes the popup.
 */
using system;
using system.localization;
using state.equip;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.x;
using ui.x.iface;
using ui.x.support;
using UnityEngine;

namespace ui.layout.windows.ahoy {
public class AhoyCraftSuccess : Ahoy {
  private readonly state.items.SHeroItem _item;
  /// <summary>
  /// Number of items made; it is shown in the Amount row and not used in any calculation.
  /// </summary>
  private readonly int _successAmount;
  /// <summary>
  /// This count is shown in its own dark area under the item card, apart from the crafted amount.
  /// </summary>
  private readonly int _broken;

  public AhoyCraftSuccess(state.items.SHeroItem item, int successAmount, int broken) {
    _item = item;
    _successAmount = successAmount;
    _broken = broken;
  }

  protected override L Title() {
    return L.Wnd.Title.Ahoy.Forge.Success;
  }

  protected override IObj TapeValue() {
    return X.HDiv(U.Content, null, 0, 0, 0, 0, 8)[
      Txt.AhoyYellow(L.Wnd.Equip.Youget)
    ];
  }

  protected override IObj AhoyContent() {
    return X.VDiv(U.Parent, null, 12, 12, 8, 12,12)[
      Area.Dark()[
        X.VDiv(U.Parent, null, 0, 0, 0, 0, 0)[
          Txt.AhoyAccent(EquipUtils.SlotTitle(_item.LibItem.Slot)),
          WinBlock.Spacer(8),
          X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[
            X.Img(_item.BackAssetKey(state.assetkey.AssetSize.Small))[
              X.Img(_item.AssetKey(state.assetkey.AssetSize.Small)),
              X.Img(_item.StarsAssetKey(state.assetkey.AssetSize.Small), z: 2)
            ],
            X.VDiv(U.Parent, null, 0, 0, 0, 0, 4)[
              X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                Txt.AhoyAccentLeft(L.Wnd.Equip.From),
                X.Img("res.level.tiny"),
                Txt.AhoyAccent(_item.LibItem.PLvl)
              ],
              X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                Txt.AhoyAccentLeft(L.Wnd.Hero.Class),
                X.Img(_item.ClassAssetKey),
                Txt.AhoyAccent(_item.ClassName)
              ],
              X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                Txt.AhoyAccentLeft(L.Wnd.Equip.Amount),
                Txt.AhoyAccent(_successAmount)
              ]
            ]
          ]
        ]
      ],
      Area.Dark()[
        X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
          Txt.AhoyAccent(L.Wnd.Equip.Broken),
          Txt.AhoyAccent(_broken)
        ]
      ],
      Btn.AlwaysGreen(L.Btn.Equip.Get, () => { MWindow.Pop(); }, 168)
    ];
  }
}}
