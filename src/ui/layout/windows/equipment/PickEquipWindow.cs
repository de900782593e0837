/*
 * Lets the player pick which of a slot's items a hero wears. A grid of the slot's items sits on
 * the right, and the selected item's details with equip buttons sit on the left. The selection and
 * the equipped item are held in observable vars that the layout maps to text, images and markers,
 * so changing them redraws the view. UpdateBtn has to run after every change to either var to
 * refresh the button label and availability. The constructor preselects the first item, so an
 * empty Items would throw there.
 */
using ui.layout.windows.basic;
using ui.managers;
using ui.rpc;
using library.item.libraryItem.heroItemBonusList;
using state;
using state.assetkey;
using state.equip;
using state.items;
using state.reject;
using system.localization;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace ui.layout.windows.equipment
{
  public class PickEquipWindow : SimplePopupBase
  {
    readonly SHero _hero;
    readonly int _slotId;
    readonly EquipForSlot _equipment;
    /// <summary>
    /// Label of the green button: unequip when the selection is the equipped item, equip otherwise.
    /// </summary>
    readonly AVar<L> equipTitle = new AVar<L>();
    /// <summary>
    /// Drives the green button, while its negation drives the dark info button, so only one of the
    /// two acts at a time.
    /// </summary>
    readonly AVar<bool> equipAvailable = new AVar<bool>();
    readonly AVar<SHeroItem> _selItem = new AVar<SHeroItem>();
    readonly AVar<SHeroItem> _equippedItem = new AVar<SHeroItem>();
    
    public PickEquipWindow(SHero hero, int slotId, EquipForSlot equipment) : base(true, false)
    {
      _hero = hero;
      _slotId = slotId;
      _equipment = equipment;
      
      _selItem.Set(equipment.Items[0]);
      // Equipped item may be null when nothing is worn in the slot; UpdateBtn then treats every
      // selection as an equip.
      _equippedItem.Set(equipment.EquippedItem);
      UpdateBtn();
    }

    void UpdateBtn()
    {
      equipTitle.Set(_equippedItem.Get() == _selItem.Get() ? L.Btn.Equip.Off : L.Btn.Equip.On);
      // Unequipping is always allowed, while equipping needs the hero level to reach the item's
      // PLvl. With hero level 10 and PLvl 12, the flag is false and the dark button takes over.
      equipAvailable.Set(_selItem.Get() == _equippedItem.Get() || _hero.Level.NumValue.Get() >= _selItem.Get().LibItem.PLvl);
    }
    
    protected override IObj ContentPane()
    {
      // The left column shows the selected item's name, art, level requirement, stock, hero class
      // and bonuses, re-rendered through Map and MapNode, above the two buttons. The right column
      // is a scrolling 4-column grid of 64x64 buttons whose tick and used markers follow the two
      // vars.
      return X.HDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)[
        X.VDiv(U.Parent, U.Parent, 0, 0, 0, 0, 8)[
          Area.Light(U.Parent, U.Parent)[
            X.VDiv(U.Parent, U.Parent, 0, 0, 0, 0, 0, Anchor.MiddleTop)[
              Txt.AccentCenter(_selItem.Map(v => v.Name())),
              WinBlock.Spacer(8),
              X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[
                X.Div(null, null)[
                  _selItem.MapNode(v => X.Img(v.BackAssetKey(AssetSize.Small), image: 1)[
                    X.Img(v.AssetKey(AssetSize.Small), image: 1),
                    X.Img(v.StarsAssetKey(AssetSize.Small), image: 2)
                  ])
                ],
                X.VDiv(U.Parent, U.Parent)[
                  X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                    Txt.AccentLeft(L.Wnd.Equip.From),
                    X.Img("res.level.tiny", image: 1),
                    Txt.Accent(_selItem.Map(v => (L)v.LibItem.PLvl))
                  ],
                  WinBlock.FillSpacer(),
                  X.HDiv(U.Parent)[
                    Txt.AccentLeft(L.Wnd.Equip.Instock),
                    Txt.Accent(_selItem.Map(v => (L)v.TotalAmount))
                  ]
                ]
              ],
              WinBlock.Spacer(8),
              X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                Txt.AccentLeft(L.Wnd.Hero.Class),
                X.Img(_hero.ClassAssetKey, image:1),
                Txt.Accent(_hero.ClassName)
              ],
              WinBlock.Spacer(2),
              X.Div(U.Parent, null)[
                _selItem.MapNode(vv => X.VDiv(U.Parent, null, 0, 0, 0, 0, 2)[
                  vv.LibItem.BonusList.Select(vx => X.HDiv(U.Parent)[
                    Txt.AccentLeft(L.Item.Name(vx.Id)),
                    Txt.Accent(L.Item.Bonus.Extravalue(vx.Id, vx.Value))
                  ]).ToArray()
                ])
              ]
            ]
          ],
          X.BtnSliced("splash.btn.green", equipAvailable, DoEquip, width: 172, marginBot: 4)[
            Txt.BtnGreen(equipTitle)
          ],
          X.BtnSliced("ui.btn.dark", equipAvailable.Not(), ShowMissingLevel, width: 172, marginBot: 4)[
            Txt.BtnDisabled(L.Btn.Equip.On),
            X.ImgFixed("ui.marker.info", markerType: Anchor.RightTop, markerX: -10, markerY: -10)
          ]
        ],
        Area.Light(316, U.Parent)[
          X.ScrollBox(U.Parent, U.Parent, Anchor.LeftMiddle)[
            X.GridDiv(U.Content, U.Parent, 4, 64, 64, 0, 0, 0, 0, 12, 12, Anchor.LeftTop)[
              _equipment.Items.Select(v =>
                X.Btn(v.BackAssetKey(AssetSize.Small), () => PickEquip(v))[
                  X.Img(v.AssetKey(AssetSize.Small), image: 1),
                  X.Img(v.StarsAssetKey(AssetSize.Small), image: 2),
                  X.ImgFixed("ui.equipment.marker.tick", _selItem.Map(item => item == v), markerType: Anchor.RightBottom, priority: 3),
                  X.ImgFixed("ui.equipment.marker.used", _equippedItem.Map(item => item == v), markerType: Anchor.RightTop, priority: 3)
                ]).ToArray()
            ]
          ]
        ]
      ];
    }

    /// <summary>
    /// Neither var changes here; the state is updated only inside the RPC callbacks, and UpdateBtn
    /// then refreshes the button.
    /// </summary>
    void DoEquip()
    {
      if (_equippedItem.Get() == _selItem.Get())
      {
        // The selection is already worn, so the button acts as unequip and clears the equipped
        // item afterward.
        RpcLock.UnequipItem(_selItem.Get().TypeId, _hero.TypeId, () =>
        {
          _equippedItem.Set(null);
          UpdateBtn();
        });
      }
      else
      {
        // Equipping sends a one-item list, and after the callback the selection becomes the
        // equipped item, which moves the used marker.
        RpcLock.EquipItems(new List<int> {_selItem.Get().TypeId}, _hero.TypeId, () =>
        {
          _equippedItem.Set(_selItem.Get());
          UpdateBtn();
        });
      }
    }

    void ShowMissingLevel()
    {
      // Builds a requirement of the selected item's PLvl against the hero's level item and opens
      // the missing-level popup for it.
      MWindow.MissingMasteryOrLevel(_hero.Level, new RejectEntry( _hero.Level, _selItem.Get().LibItem.PLvl));
    }
    
    void PickEquip(SHeroItem item)
    {
      // Only the selection changes; the equipped state stays as it is until DoEquip succeeds in
      // its callback.
      _selItem.Set(item);
      UpdateBtn();
    }
    
    protected override L Title()
    {
      return EquipUtils.SlotTitle(_slotId);
    }

    protected override U Width()
    {
      return 684;
    }

    protected override U Height()
    {
      return 494;
    }
  }
}
