/*
 * Builds the info popups shown for a mastery or level, a skill, or a missing resource. Each public
 * method returns a 520-wide SimplePopup whose height fits a vertical stack of rows, and the
 * private helpers below build those rows. The missing-resource popups all end with WhereToGet,
 * which lists where the item can be found. When there is nowhere to find it, WhereToGet instead
 * shows a hint and a button to the stage map. STier items are written as tier letters rather than
 * plain numbers, both in headers and in required amounts.
 */
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.managers;
using library.item.libraryItem.heroSkillLevels;
using state;
using state.items;
using state.wheretoget;
using state.assetkey;
using state.reject;
using system.localization;
using ui.q.lego.@alias;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using UnityEngine;
using utils.lang;
using System.Collections.Generic;
using System.Linq;

namespace ui.layout.windows
{
  public static class InfoWindowUtils
  {
    /// <summary>
    /// Shown when a mastery or level falls short: a header with its value, its description, the
    /// required amount on one row, then where to get it.
    /// </summary>
    public static Popup MasteryOrLevelMissingResource(Item masteryOrLevel, RejectEntry missingResource)
    {
      return new SimplePopup(width:520, height: U.Content, title:masteryOrLevel.Name(), content: X.VDiv(U.Parent, null, 12, 12, 12, 12, 12)[
        MasteryOrLevelShortInfo(masteryOrLevel),
        Txt.NormalMultiline(masteryOrLevel.Description(), U.Parent),
        ResRequiredRight(missingResource),
        WhereToGet(missingResource)
      ]);
    }

    /// <summary>
    /// Plain skill info: the framed skill icon with its description, then the table of current and
    /// next level values.
    /// </summary>
    public static Popup SkillInfo(SSkill skill)
    {
      return new SimplePopup(width:520, height: U.Content, title:skill.Name(), content: X.VDiv(U.Parent, null, 12, 12, 12, 12, 12)[
        SkillGeneralInfo(skill),
        SkillStats(skill)
      ]);
    }

    /// <summary>
    /// Same as SkillInfo plus the missing resource, drawn with a tiny plain icon rather than a
    /// framed one, followed by where to get it.
    /// </summary>
    public static Popup SkillRequiredResource(SSkill skill, RejectEntry missingResource)
    {
      return new SimplePopup(width:520, height: U.Content, title:skill.Name(), content: X.VDiv(U.Parent, null, 12, 12, 12, 12, 12)[
        SkillGeneralInfo(skill),
        SkillStats(skill),
        ResRequiredRightTiny(missingResource),
        WhereToGet(missingResource)
      ]);
    }

    /// <summary>
    /// When left is true, the title is the item's name and the slash frame is anchored left-middle.
    /// When it is false, the generic Required title is used and the frame has no explicit anchor.
    /// </summary>
    public static Popup ShowCollectionMissingResource(RejectEntry missingResource, bool left)
    {
      return new SimplePopup(width: 520, height: U.Content, title: left ? missingResource.Item.Name() : L.Wnd.Required, content: X.VDiv(U.Parent, null, 12, 12, 12, 12, 12)[
        left ? ResRequiredLeft(missingResource) : ResRequiredMiddle(missingResource),
        WhereToGet(missingResource)
      ]);
    }

    /// <summary>
    /// An STier value shows as a tier letter plus tier name. Anything else shows the Level label
    /// and the raw number, so a non-tier value of 5 reads "Level 5".
    /// </summary>
    static IObj MasteryOrLevelShortInfo(Item masteryOrLevel)
    {
      return masteryOrLevel is STier
        ? X.HDiv(U.Parent, null, 0, 0, 0, 0, 8, Anchor.LeftMiddle)[
          X.Img(masteryOrLevel.AssetKey(AssetSize.Tiny), image: 1),
          Txt.Accent(L.Hero.Tier.Letter(masteryOrLevel.NumValue.Get())),
          Txt.Accent(L.Hero.Tier.Name(masteryOrLevel.NumValue.Get()))
        ]
        : X.HDiv(U.Parent, null, 0, 0, 0, 0, 8, Anchor.LeftMiddle)[
          X.Img(masteryOrLevel.AssetKey(AssetSize.Tiny), image: 1),
          Txt.Accent(L.Wnd.Level.Full),
          Txt.Accent((L)masteryOrLevel.NumValue.Get())
        ];
    }

    static IObj SkillGeneralInfo(SSkill skill)
    {
      return X.HDiv(U.Parent, null, 0, 0, 0, 0, 12)[
        X.Img("ui.frame.ability", image: 1)[
          X.Img(skill.AssetKey(AssetSize.Normal), image: 1)
        ],
        Txt.NormalMultiline(skill.Description(), U.Parent)
      ];
    }

    static IObj SkillStats(SSkill skill)
    {
      int lvl = skill.NumValue.Get();
      // Levels are found by their Level value, not by list index, so either lookup can return null
      // when no entry matches.
      HeroSkillLevels curLevel = skill.LibItem.Levels.Find(l => l.Level == lvl);
      HeroSkillLevels nextLevel = skill.LibItem.Levels.Find(l => l.Level == lvl+1);
      
      // The first row is the level itself. It shows the current number and then lvl+1, or Max when
      // no next-level entry exists; with lvl 3 and no entry for 4, it reads 3 then Max.
      List<Triplet<L, L, L>> lst = new List<Triplet<L, L, L>> {
        new Triplet<L, L, L>(L.Wnd.Level.Full, (L)lvl, nextLevel == null ? L.Wnd.Max : (L)(lvl+1))
      };
      int paramsCount = skill.LibItem.ParamsCount;
      // Adds one row per parameter. Localization ids are 1-based (i+1), while Params is read from
      // index i. A missing current level shows 0, and a missing next level shows Max.
      for (int i = 0; i < paramsCount; i++)
      {
        lst.Add(new Triplet<L, L, L>(
          L.Skill.Param.Name(skill.TypeId, i+1),
          curLevel == null ? (L)0 : L.Skill.Param.Value(skill.TypeId, i+1, curLevel.Params[i]),
          nextLevel == null ? L.Wnd.Max : L.Skill.Param.Value(skill.TypeId, i+1, nextLevel.Params[i])
        ));
      }
      
      // Each triplet becomes one row: the name in a 150-wide left column, the current value, a
      // next marker, then the next value.
      return Area.Light()[
        X.VDiv(U.Parent, null, 0, 0, 0, 0, 8)[
          lst.Select(p => X.HDiv(U.Parent)[
            Txt.AccentLeft(p.First, 150),
            Txt.AccentCenter(p.Second),
            X.Img("ui.marker.next", image: 1),
            Txt.AccentCenter(p.Third)
          ]).ToArray()
        ]
      ];
    }
    /// <summary>
    /// Shows the required item's name, its framed icon with a tooltip, and the needed amount
    /// formatted by AmountFormatted.
    /// </summary>
    static IObj ResRequiredRight(RejectEntry amount)
    {
      return X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
        Txt.Accent(L.Wnd.Required),
        Txt.AccentCenter(amount.Item.Name()),
        Frame.SmallWithTooltip(amount.Item),
        Txt.Accent(AmountFormatted(amount))
      ];
    }
    
    /// <summary>
    /// Like ResRequiredRight, but with a tiny plain icon in place of the tooltip frame;
    /// SkillRequiredResource uses this version.
    /// </summary>
    static IObj ResRequiredRightTiny(RejectEntry amount)
    {
      return X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
        Txt.Accent(L.Wnd.Required),
        Txt.AccentCenter(amount.Item.Name()),
        X.Img(amount.Item.AssetKey(AssetSize.Tiny), image: 1),
        Txt.Accent(AmountFormatted(amount))
      ];
    }

    /// <summary>
    /// Shows the item frame together with the single needed value; it differs from
    /// ResRequiredMiddle only by its left-middle anchor.
    /// </summary>
    static IObj ResRequiredLeft(RejectEntry amount)
    {
      return X.HDiv(U.Parent, null, 0, 0, 0, 0, 8, Anchor.LeftMiddle)[
        Frame.SmallWithSlash(amount.Item, amount.Needed.GetSingleValue())
      ];
    }
    
    static IObj ResRequiredMiddle(RejectEntry amount)
    {
      return X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
        Frame.SmallWithSlash(amount.Item, amount.Needed.GetSingleValue())
      ];
    }
    
    /// <summary>
    /// An STier requirement becomes a tier letter; anything else is the plain number, so Needed 3
    /// on a non-tier item shows "3".
    /// </summary>
    static L AmountFormatted(RejectEntry amount)
    {
      return amount.Item is STier ? L.Hero.Tier.Letter(amount.Needed.GetSingleValue()) : (L)amount.Needed.GetSingleValue();
    }
    
    /// <summary>
    /// The item is asked for locations that match this particular requirement, not just the item in
    /// general.
    /// </summary>
    static IObj WhereToGet(RejectEntry requirement)
    {
      List<ItemLocation> whereItCanBeFound = requirement.Item.WhereToGet(requirement);

      // With no locations, the header is followed by a Nowhere message and a Map button that pops
      // every window and opens the stage map.
      if (whereItCanBeFound.Count == 0)
      {
        return X.VDiv(U.Parent, null, 0, 0, 0, 0, 12)[
          Txt.AccentLeft(L.Wnd.Howtoget0),
          Area.Light(null, 84)[
            X.HDiv(U.Parent, U.Parent)[
              Txt.AccentMultiline(L.Wnd.Howtoget.Nowhere, U.Parent, U.Parent),
              Btn.AlwaysGreen(L.Btn.Map, () => { MWindow.PopAll(); MMain.StageMap(); }, width:140)
            ]
          ]
        ];
      }

      // Otherwise each location renders its own content, stacked under the same how-to-get header.
      return X.VDiv(U.Parent, null, 0, 0, 0, 0, 12)[
        Txt.AccentLeft(L.Wnd.Howtoget0),
        X.VDiv(U.Parent, null, 0, 0, 0, 0, 12)[
          whereItCanBeFound.Select(item => item.Content()).ToArray()
        ]
      ];
    }
  }
}
