/*
 * Lays out rewards as a dark area holding one horizontal row. Each pair becomes a column, with the
 * item found by the type id in First shown as a small tooltip frame and Second shown as the amount
 * below it. An empty list gives an empty row.
 */
using System.Collections.Generic;
using System.Linq;
using state;
using state.items;
using system;
using system.localization;
using tutor.tag;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.support;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;
using ui.q.lego.windows.brick;
using ui.layout.resource;
using ui.layout.utils;
using utils.lang;

namespace ui.q.lego.alias 
{
    public static class RewardBlock
    {
        public static IObj WithAmount(List<Pair<int, int>> items)
        {
            return Area.Dark()[
                X.HDiv(U.Parent, U.Content, 12, 12, 0, 0, 12)[
                    items
                        .Select(r =>
                            X.VDiv(gap: 0)[
                                Frame.SmallWithTooltip(GameState.OfTypeId(r.First)), 
                                Txt.AhoyNormal(r.Second)])
                        .ToArray()]
            ];
        }
    }
}
