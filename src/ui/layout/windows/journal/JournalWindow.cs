/*
 * Builds a three-tab window for journal entries, player ratings and clan mail. The journal tab
 * reads JournalManager.JournalEvents and lists the entries newest first. Opening that tab clears
 * the marker that JournalManager raises on each unlock. The ratings tab keeps its period,
 * category, rows and own place in local reactive variables, and asks RatingDs to refill them
 * whenever a button changes the selection. The mail tab renders Gs.ClanMailState.Requests and
 * shows a text instead when the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using library.root.rootJournal;
using state;
using state.clan;
using system.localization;
using ui.layout.resource;
using ui.layout.windows.basic;
using ui.layout.windows.clans;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine.Events;
using utils;
using utils.SimpleJSON;
using utils.lang;
using U = ui.x.support.U;

namespace ui.layout.windows.journal
{
    public class JournalWindow : TabbedWindow
    {
        /// <summary>
        /// Index of the tab to show first. It is applied in MakeTabs once the tabs exist.
        /// </summary>
        private readonly int _tab;

        public JournalWindow(int tab = 0) : base(true)
        {
            _tab = tab;
        }

        protected override double TabWidth() =>
            196;

        protected override int Width() =>
            704;

        protected override int Height() =>
            810;

        protected override L Title() =>
            L.Wnd.Title.Journal;

        /// <summary>
        /// Only index 0, the journal tab, has an effect here: it clears the marker set by
        /// JournalManager when an entry unlocks.
        /// </summary>
        protected override void SelectTab(int index)
        {
            if (index == 0)
                global::state.GameState.MarkerManager.JournalMarker.Set(false);
        }

        protected override void MakeTabs()
        {
            // The order of these calls fixes the tab indices used by SelectTab and the
            // constructor: 0 journal, 1 ratings, 2 mail. The journal and mail tabs pass a marker
            // prop for their badge.
            AddTab(L.Tab.Journal, Journal, global::state.GameState.MarkerManager.JournalMarker);
            AddTab(L.Tab.Ratings, Ratings);
            AddTab(L.Tab.Mail, ClanRequests, Gs.ClanMailState.Marker);

            // This is set after the three AddTab calls, so the indices 0 to 2 exist at this point.
            TabIndex = _tab;
        }


        /* Content */

        private IObj Journal()
        {
            // The mapped list is a reversed copy, so the newest unlock is drawn on top without
            // reordering JournalEvents itself.
            return X.Div(U.Parent, U.Parent, 12, 12, 12, 12)[
                X.ScrollBox(U.Parent, U.Parent)[
                    X.VDiv(U.Parent, default, 0, 0, 0, 0, 12)[
                        JournalManager.JournalEvents.Map(l => 
                            l.AsEnumerable().Reverse().ToList()).Repeat(JournalEntry)]
                ]
            ];
        }

        /// <summary>
        /// Draws the item icon, localized title and stored date in one row, with the description
        /// below. Each comment follows, indented by 76, with its icon and a speech bubble. Comment
        /// text keys are 1-based, so the first comment asks for index 1.
        /// </summary>
        private IObj JournalEntry(Pair<string, JournalItem> info)
        {
            return Area.Light()[
                X.VDiv(U.Parent, default, 0, 0, 0, 0, 12)[
                
                    X.HDiv(U.Parent, default, 0, 0, 0, 0, 12)[
                        Frame.Small(info.Second.IconAssetKey),
                        Txt.AccentLeft(L.Journal.Title(info.Second.JournalId)),
                        Txt.Accent(L.Fixed(info.First))
                    ],

                    Txt.NormalMultiline(L.Journal.Desc(info.Second.JournalId), U.Parent),

                    X.VDiv(U.Parent, null, 76, 0, 0, 0, 12)[
                        info.Second.Comments.Select((c, ix) => (IObj) X.HDiv(U.Parent, default, 0, 0, 0, 0, 4, Anchor.MiddleTop)[
                            Frame.Small(c.IconAssetKey),
                            X.ImgSliced("ui.area.bubble", U.Parent, U.Content, 24, 12, 12, 12)[
                                Txt.Comment(L.Journal.Comment(info.Second.JournalId, ix+1))
                            ]
                        ]).ToArray()]
                ]
            ];
        }

        
        /* Ratings */

        private static IObj Ratings()
        {
            // State lives in locals captured by the nested functions and button handlers. Each
            // call of Ratings therefore starts a separate selection at period 0 and category 0.
            var typeIndex = new AVar<int>(0);
            var periodIndex = new AVar<int>(0);
        
            var ratingData = new AVar<List<RatingRow>>(new List<RatingRow>());
            
            // -1 means the player has no place in the loaded list. hasPlace hides the find-me
            // button in that case.
            var myPlace = new AVar<int>(-1);
            var hasPlace = myPlace.Map(v => v != -1);
            // Filled in when Draw calls Scroller, which happens before the find-me button can be
            // clicked.
            IScroll scroll = null;
            
            // The first load asks for category 0 and period 0, which matches the starting values
            // of typeIndex and periodIndex.
            RatingDs.ResetCache();
            RatingDs.RefreshData(0, 0, ratingData, myPlace);

            return Draw();

            IObj Draw()
            {
                // Period buttons use indices 0 week, 1 last week and 2 all time. Category buttons
                // use 0 mission, 1 might, 2 arena and 3 clan.
                return X.VDiv(U.Parent, 658, 12, 12, 14, 12, 0)[
                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 4)[
                        PeriodButton(periodIndex, typeIndex, ratingData, myPlace, 0, L.Wnd.Rating.Week),
                        PeriodButton(periodIndex, typeIndex, ratingData, myPlace, 1, L.Wnd.Rating.Lastweek),
                        PeriodButton(periodIndex, typeIndex, ratingData, myPlace, 2, L.Wnd.Rating.Alltime)
                    ],
                    WinBlock.Spacer(8),
                    X.HDiv(U.Parent, null, 12, 12, 0, 0, 12)[
                        Txt.AccentLeft(L.Wnd.Rating.Filter, 156),
                        Txt.AccentLeft(L.Wnd.Rating.Position, 136),
                        Txt.AccentCenter(L.Wnd.Rating.Name),
                        X.Div(150, null, 0, 0, 0, 0, Anchor.RightMiddle)[
                            Txt.Accent(L.Wnd.Rating.Score)
                        ]
                    ],
                    WinBlock.Spacer(12),
                    X.HDiv(U.Parent, U.Parent, top: 180)[
                        X.VDivFixed(null, null, 0, 0, 0, 0, 18, Anchor.LeftTop, -38, 0, null, 1, "menu")[
                            TypeButton(typeIndex, periodIndex, ratingData, myPlace, L.Wnd.Rating.By.Mission, 0),
                            TypeButton(typeIndex, periodIndex, ratingData, myPlace, L.Wnd.Rating.By.Might, 1),
                            TypeButton(typeIndex, periodIndex, ratingData, myPlace, L.Wnd.Rating.By.Arena, 2),
                            TypeButton(typeIndex, periodIndex, ratingData, myPlace, L.Wnd.Rating.By.Clan, 3)
                        ],
                        Scroller()
                    ],
                    WinBlock.Spacer(12),
                    X.HDiv(null, 60, 0, 0, 0, 0, 16)[
                        X.Div(hasPlace)[
                            Btn.AlwaysBlue(L.Btn.Rating.Findme, delegate
                            {
                                // Rows are 32 high, so the offset is myPlace times 32 minus 248.
                                // For example, 20 gives 640 - 248 = 392, and 5 gives 160 - 248 =
                                // -88.
                                scroll.ScrollY = myPlace.Get() * 32 - 16 - 232;
                            }, 200)
                        ]
                    ]
                ];
            }

            IObj Scroller()
            {
                // The scroll box is kept as IScroll so the find-me handler can set its vertical
                // offset.
                return scroll = (IScroll) X.ScrollBox()[
                    X.VDiv(U.Parent, U.Content, 0, 0, 0, 0, 0)[ratingData.Repeat(DrawRow)]
                ];
            }
        }

        /// <summary>
        /// Stores the chosen period and reloads with the current category. Only the button whose
        /// periodIx equals the selected period shows the green light.
        /// </summary>
        private static IObj PeriodButton(AVar<int> periodIndex, Prop<int> typeIndex, AVar<List<RatingRow>> ratingData, AVar<int> myPlace, int periodIx, L title)
        {
            return X.Btn("ui.rating.period", delegate
            {
                periodIndex.Set(periodIx);
                // The period is set first, so this refresh reads the new value.
                RatingDs.RefreshData(typeIndex.Get(), periodIndex.Get(), ratingData, myPlace);
            }, null, null, 0, 36)[
                Txt.Tab(title),
                X.ImgFixed("ui.rating.greenlight", periodIndex.Map(v => v == periodIx), null, null, 0, 0, 0, 0, Anchor.RightMiddle, null, 10)
            ];
        }

        /// <summary>
        /// Stores the chosen category and reloads with the current period. Only the selected
        /// category shows the arrow.
        /// </summary>
        private static IObj TypeButton(AVar<int> typeIndex, AVar<int> periodIndex, AVar<List<RatingRow>> ratingData, AVar<int> myPlace, L title, int type)
        {
            return X.Btn("ui.rating.menu", delegate
            {
                typeIndex.Set(type);
                RatingDs.RefreshData(typeIndex.Get(), periodIndex.Get(), ratingData, myPlace);
            }, null, null, 38, 0, 0, 4, Anchor.LeftMiddle)[
                X.ImgFixed("ui.rating.menuarrow", typeIndex.Map(v => v == type), null, null, 0, 0, 0, 0, Anchor.LeftMiddle, null, -2, -2),
                Txt.AhoyNormal(title)
            ];
        }

        /// <summary>
        /// The player's own row uses accent text, a light star and a full overlay. Other rows draw
        /// a background only when Place is even, which gives alternating stripes. A Crest of -1
        /// leaves the 28-wide slot empty.
        /// </summary>
        private static IObj DrawRow(RatingRow row)
        {
            return X.Btn("ui.shade.white00", delegate
                {
                    // Clan rows load clan info and open it through MWindow.ClanPreview; other rows
                    // request user info by id.
                    if (row.Clan)
                        RpcLock.ClanInfo(row.Id, MWindow.ClanPreview);
                    else
                        RpcLock.UserInfo(row.Id);
                }, U.Parent, U.Content)[
                X.HDiv(U.Parent, 32, 12, 12, 0, 0, 0)[
                    row.Me
                        ? new IObj[]
                        {
                            Txt.AhoyAccentLeft(row.Place, 50),
                            X.Div(28)[
                                row.Crest == -1 ? null : Crest.Tiny(row.Crest)
                            ],
                            X.Img("ui.rating.lightstar"),
                            WinBlock.Spacer(4),
                            Txt.AhoyAccentLeft(row.Level, 36),
                            Txt.AhoyAccentLeftEllipsis(L.Fixed(row.Name), U.Parent),
                            Txt.AhoyAccentRight(row.Score, 120),
                            X.ImgSlicedFixed("ui.rating.you", U.Parent, U.Parent)
                        }
                        : new IObj[]
                        {
                            Txt.NormalLeft(row.Place, 50),
                            X.Div(28)[
                                row.Crest == -1 ? null : Crest.Tiny(row.Crest)
                            ],
                            X.Img("ui.marker.star"),
                            WinBlock.Spacer(4),
                            Txt.NormalLeft(row.Level, 36),
                            Txt.NormalLeftEllipsis(L.Fixed(row.Name), U.Parent),
                            Txt.NormalRight(row.Score, 120),
                            X.ImgFixed("ui.rating.back", ((row.Place % 2) == 0).Bool(), U.Parent, U.Parent)
                        }]
            ];
        }
        
        
        
        /* ClanRequests */

        private IObj ClanRequests()
        {
            // The two layers fill the same area and depend on opposite tests of the request count,
            // so only one of the list and the empty text shows at a time.
            return X.Div(U.Parent, U.Parent, 12, 12, 12, 12)[
                X.Div(Gs.ClanMailState.Requests.Map(r => r.Count > 0), U.Parent, U.Parent)[
                    X.ScrollBox()[
                        X.VDiv(U.Parent, default, 0, 0, 0, 0, 12)[Gs.ClanMailState.Requests.Repeat(ClanRequestItem)]
                    ]
                ],
                X.Div(Gs.ClanMailState.Requests.Map(r => r.Count == 0), U.Parent, U.Parent)[
                    Txt.Accent(L.Wnd.Mail.Empty)
                ]
            ];
        }

        /// <summary>
        /// Requests sent by the user leave out the crest and show the to-clan text. Other requests
        /// show the clan crest and name. Accept and Decline pass the request's own Accept and
        /// Reject as handlers, and the bottom row shows the expiry time.
        /// </summary>
        private IObj ClanRequestItem(ClanRequest r)
        {
            return Area.Light()[
                X.VDiv(U.Parent, U.Content, 0, 0, 0, 0, 8)[
                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                        r.ByUser ? null : Crest.Tiny(r.ClanCrest),
                        Txt.Accent(L.Fixed(r.UserName)),
                        X.Img("ui.marker.star"),
                        Txt.Accent(r.UserLevel),
                        WinBlock.FillSpacer(),
                        Txt.Accent(DateUtils.FormatTsSimple(r.Ts))
                    ],
                    Txt.NormalMultiline(r.ByUser ? L.Wnd.Clan.Request.To.Clan : L.Wnd.Clan.Request.To.User(r.ClanName), U.Parent),
                    X.HDiv(null, null, 0, 0, 0, 0, 12)[
                        Btn.AlwaysGreen(L.Btn.Clan.Request.Accept, r.Accept, 200),
                        Btn.AlwaysGreen(L.Btn.Clan.Request.Decline, r.Reject, 200)
                    ],
                    null,
                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 8, Anchor.RightMiddle)[
                        Txt.Normal(L.Wnd.Clan.Request.Expires),
                        Txt.Normal(DateUtils.FormatTsSimple(r.ExpireTs))
                    ]
                ]
            ];
        }

    }
}
