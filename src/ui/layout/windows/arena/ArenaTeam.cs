/*
 * A window for picking an arena attack or defence team of up to five heroes: two frontline slots
 * and three backline slots. The slots, the selected slot index and the total might are static
 * reactive values. They are seeded by the constructor and read by the slot tiles, the hero grid
 * and the buttons. PickSlot chooses which slot the next hero fills. PickHero places or removes a
 * hero, keeps each hero's check mark in step and moves the selection on. SaveTeam hands the slot
 * contents back as a list of hero type ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using state;
using state.assetkey;
using state.items;
using system.localization;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using utils.lang;

namespace ui.layout.windows.arena
{
    public class ArenaTeam : UntabbedWindowBase
    {
        /// <summary>
        /// Five slot values held in static fields, so every ArenaTeam shares them; each constructor
        /// call overwrites all five.
        /// </summary>
        static AVar<state.items.SHero>[] _slots = new[]
        {
            new AVar<state.items.SHero>(null), new AVar<state.items.SHero>(null), new AVar<state.items.SHero>(null), new AVar<state.items.SHero>(null),
            new AVar<state.items.SHero>(null)
        };

        private static AVar<int> _might = new AVar<int>(0);
        /// <summary>
        /// Slot index from 0 to 4 that the next PickHero call fills.
        /// </summary>
        private static AVar<int> _selIndex = new AVar<int>(0);
        private readonly Action<List<int>> _handler;
        private readonly bool _defence;

        public ArenaTeam(List<int> src, Action<List<int>> handler, bool defence)
        {
            _handler = handler;
            _defence = defence;
            // Marks every hero whose TypeId appears anywhere in src, so grid check marks match the
            // incoming team.
            foreach (var hero in GameState.ListAll<SHero>())
                hero.ArenaTeamMark.Set(src.Contains(hero.TypeId));
            // Missing or zero entries become empty slots. For example, src [12, 0] gives hero 12
            // in slot 0 and slots 1 to 4 empty. Entries past the fifth are not placed.
            for (var i = 0; i < 5; i++)
                _slots[i].Set(src.Count <= i || src[i] == 0 ? null : GameState.OfTypeId<SHero>(src[i]));
            UpdateMight();
        }

        protected override int Width()
        {
            return 552;
        }

        protected override int Height()
        {
            return 844;
        }

        protected override L Title()
        {
            return _defence ? L.Wnd.Arena.Defence : L.Wnd.Arena.Attack;
        }

        /// <summary>
        /// True while any slot holds a hero; it enables the save and battle buttons.
        /// </summary>
        static Prop<bool> NotEmpty = AFunc<bool>.Of(_slots[0], _slots[1], _slots[2], _slots[3], _slots[4],
            (SHero a, SHero b, SHero c, SHero d, SHero e) => a != null || b != null || c != null || d != null || e != null
        );

        static void UpdateMight()
        {
            // Empty slots count as 0, so the total is the Migth sum of the filled slots only.
            _might.Set(
                _slots.Select(s => s.Get() == null ? 0 : s.Get().Migth.Get()).Sum()
            );
        }

        static void PickSlot(int ix)
        {
            _selIndex.Set(ix);
        }

        static void PickHero(SHero hero)
        {
            // Clicking a hero already in a slot removes it and selects the freed slot. A marked
            // hero found in no slot falls through and is placed like any other.
            if (hero.ArenaTeamMark.Get())
            {
                for (var i = 0; i < 5; i++)
                    if (_slots[i].Get() == hero)
                    {
                        _slots[i].Set(null);
                        hero.ArenaTeamMark.Set(false);
                        _selIndex.Set(i);
                        UpdateMight();
                        return;
                    }
            }

            var index = _selIndex.Get();
            // The displaced hero loses its check mark before the new one takes the slot.
            if (_slots[index].Get() != null)
                _slots[index].Get().ArenaTeamMark.Set(false);
            _slots[index].Set(hero);
            hero.ArenaTeamMark.Set(true);
            // Scans the four following slots cyclically for the first empty one. For example,
            // after filling slot 3 with slots 4 and 0 full and slot 1 empty, i runs 4, 5, 6 and
            // selects 1. If all are full, the selection stays on index.
            for (var i = index + 1; i < index + 5; i++)
            {
                if (_slots[i % 5].Get() != null) continue;
                _selIndex.Set(i % 5);
                break;
            }

            UpdateMight();
        }

        /// <summary>
        /// One slot tile: a button that selects slot ix, the hero portrait or a placeholder, a glow
        /// while selected, and a star with level shown only when filled.
        /// </summary>
        static IObj PirateSmallBlock(int ix)
        {
            var s = _slots[ix];
            return X.VDiv(null, 92, 0, 0, 0, 0, 0, Anchor.MiddleTop)[
                X.Btn("ui.frame.small2", () => { PickSlot(ix); }, null, null, 0, 0, 0, 0, null, 1, "[Btn]", 2, false)[
                    X.ImgSliced(s.Map(v => v == null ? "ui.rating.you" : v.AssetKey(AssetSize.Small)), 56, 56),
                    X.ImgSlicedFixed("coregame.ability.glow", _selIndex.Map(v => v == ix), 92, 92)
                ],

                X.HDiv(s.Map(v => v != null), spacingX: 4)[
                    X.Img("ui.marker.star"),
                    Txt.Accent(s.Map(v => v == null ? (L)0 : v.Level.ValueFormatted.Get()))
                ]
            ];
        }

        void SaveTeam()
        {
            // Always five entries in slot order, with 0 for each empty slot.
            _handler(_slots.Select(s => s.Get()).Select(s => s == null ? 0 : s.TypeId).ToList());
        }

        protected override IObj WindowContent()
        {
            // The battle price is the amount of the first PvpCost entry, paid from the ticket
            // item's count.
            var battleCost = GameState.LibSettings.PvpArena.PvpCost[0].Amount;
            var ticket = GameState.OfTypeId(1428);
            // The grid width 140*3+12*2+16*2 = 488 fits three 140-wide columns, two 12 gaps and 16
            // padding each side. Only heroes with level above 0 are offered. In attack mode the
            // button is enabled only when the team is not empty and the ticket count is at least
            // battleCost.
            return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)[
                Area.Light(null, 164)[
                    X.HDiv(U.Parent, U.Parent, 12, 12, 0, 0, 12)[
                        X.ImgSliced("ui.bar.light", 182, U.Parent)[
                            X.VDiv(U.Parent, spacingY: 4)[Txt.Accent(L.Wnd.Arena.Frontline),
                                X.HDiv(spacingX: 12)[
                                    PirateSmallBlock(0), PirateSmallBlock(1)]
                            ]
                        ],
                        X.ImgSliced("ui.bar.light", 262, U.Parent)[
                            X.VDiv(U.Parent, spacingY: 4)[Txt.Accent(L.Wnd.Arena.Backline),
                                X.HDiv(spacingX: 12)[
                                    PirateSmallBlock(2),
                                    PirateSmallBlock(3),
                                    PirateSmallBlock(4)]
                            ]
                        ]
                    ]
                ],
                X.ImgSliced("ui.area.light", U.Parent, U.Parent)[
                    X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                        X.GridDiv(140 * 3 + 12 * 2 + 16 * 2, U.Content, 3, 140, 140,
                                12, 12, 12, 12, 16, 16, Anchor.LeftTop)[
                                GameState.ListAll<SHero>().Where(h => h.Level.NumValue.Get() > 0).Select(h =>
                                    X.Btn("ui.frame.metal", () => { PickHero(h); }, null, null, 0, 0, 0, 0, null, 1, "[Btn]", 1, false)[
                                        X.Img(h.AssetKey(AssetSize.Normal)),
                                        X.ImgFixed("ui.marker.check", h.ArenaTeamMark, null, null, 0, 0, 0, 0, Anchor.LeftBottom, null, -10, -10)
                                    ]
                                ).ToArray()
                            ]
                    ]
                ],
                X.HDiv(spacingX: 4)[
                    X.Img("ui.pvp.force"),
                    Txt.AccentLeft(_might.CastToT(), 80),
                    X.Img("ui.pvp.medal"),
                    Txt.AccentLeft(GameState.ArenaState.MyPlace.CastToT(), 80)
                ],
                _defence
                    ? Btn.Green(L.Btn.Save, NotEmpty, SaveTeam, width: 200)
                    : Btn.GreenWithCost(L.Btn.Tobattle, AFunc<bool>.Of(NotEmpty, ticket.NumValue, (bool e, int t) => e && !(t < battleCost)), SaveTeam, () =>
                        {
                            // This fallback runs when the button is not enabled: with a team set,
                            // the shortfall must be tickets, so the token purchase opens;
                            // otherwise an error asks for a team.
                            if (NotEmpty.Get()) MWindow.BuyArenaTokens();
                            else MWindow.Notify(L.Wnd.Title.Error, L.Wnd.Arena.Selectteam);
                        },
                        ticket, battleCost, width: (120 - 40) * 2
                    )
            ];
        }
    }
}
