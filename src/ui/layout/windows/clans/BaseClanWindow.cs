/*
 * Builds the shared parts of the clan windows: a crest editor, a sortable member list, and input
 * checks for level, name and motto that tell the user when input is rejected. The crest editor
 * splits one packed long into five reactive selections. Its buttons set those selections, and a
 * derived value packs them back together, so the preview and check marks follow each click without
 * an explicit refresh. Done passes the packed value to the caller's handler and then pops the
 * window, while Cancel only pops. The member list reads its rows and sort settings from the shared
 * clan state, and closing the window clears that state's refresh flag.
 */
namespace ui.layout.windows.clans {
    using System;
    using library.settings.allianceInputValidate;
    using state;
    using state.clan;
    using system.localization;
    using ui.layout.windows.basic;
    using ui.layout.windows.userinfo;
    using ui.managers;
    using ui.q.lego.@alias;
    using ui.q.lego.windows;
    using ui.q.types;
    using ui.support;
    using ui.x;
    using ui.x.iface;
    using ui.x.prop;
    using ui.x.support;
    using UnityEngine;

    public abstract class BaseClanWindow : TabbedWindow {
        protected BaseClanWindow() : base(true) {}

        /// <summary>
        /// Unpacks curValue one byte at a time, starting from the lowest: icon color, icon shape,
        /// back color, back pattern, then back shape in bits 32 to 39. For example, 0x0302010504
        /// gives icon color 4, icon shape 5, back color 1, back pattern 2 and back shape 3.
        /// </summary>
        protected IObj CrestEditor(long curValue, Action<long> handler) {
            var curCrest = curValue;
            var iconColor = new AVar<int>((int)(curCrest & 0xFF));
            curCrest >>= 8;
            var iconShape = new AVar<int>((int)(curCrest & 0xFF));
            curCrest >>= 8;
            var backColor = new AVar<int>((int)(curCrest & 0xFF));
            curCrest >>= 8;
            var backPattern = new AVar<int>((int)(curCrest & 0xFF));
            curCrest >>= 8;
            // Bits above the fifth byte are dropped. Each byte is kept as it is, with no clamping
            // to the range of buttons offered below.
            var backShape = new AVar<int>((int)(curCrest & 0xFF));

            // Indexed by the current back shape, so the pattern thumbnails match the chosen shape.
            // Only indices 0 to 3 exist.
            var shapeLetters = new[] {"a", "b", "c", "d"};

            // Recomputes whenever any of the five selections changes, repacking them in the same
            // byte order used above, so an unedited crest packs back to its low five bytes. With
            // bs=3, bp=2, bc=1, ish=5 and ic=4, the result is 0x0302010504. Casting bs to long
            // first keeps the four shifts from overflowing int.
            var config = AFunc<long>.Of(
                backColor, backShape, backPattern, iconColor, iconShape,
                (bc, bs, bp, ic, ish) => ((((long)bs << 8 | bp) << 8 | bc) << 8 | ish) << 8 | ic
            );

            // The left column holds the live preview, bound to the packed value, above the Done
            // and Cancel buttons. The right column holds the five pickers, each bound to its own
            // selection.
            return X.HDiv(
                U.Parent, U.Parent, 12, 12, 12, 12, 12
            )[
                X.VDiv(
                    null, U.Parent, 0, 0, 0, 0, 12, Anchor.MiddleTop
                )[
                    Crest.Editable(config),
                    Btn.Green(L.Btn.Clan.Done, true,
                        delegate {
                            // Reads the packed value at click time, before Pop closes the editor.
                            // The handler therefore gets the latest selections.
                            handler(config.Get());
                            Pop();
                        },
                        maxWidth: 164),
                    Btn.AlwaysBlue(L.Btn.Clan.Cancel, Pop, maxWidth: 164)
                ],
                X.VDiv(
                    U.Parent, U.Parent, 0, 0, 0, 0, 0, Anchor.LeftTop
                )[
                    // Shape.
                    Txt.Accent(L.Wnd.Clan.Editor.Shape),
                    WinBlock.Spacer(8),
                    Area.Light(U.Parent, U.Content)[
                        X.HDiv(
                            U.Parent, U.Content, 0, 0, 0, 0, 12, Anchor.LeftMiddle
                        )[
                            IconBtn("clan.crest.shape.a", 0, backShape),
                            IconBtn("clan.crest.shape.b", 1, backShape),
                            IconBtn("clan.crest.shape.c", 2, backShape),
                            IconBtn("clan.crest.shape.d", 3, backShape, true)
                        ]
                    ],
                    WinBlock.Spacer(8),

                    // Pattern.
                    Txt.Accent(L.Wnd.Clan.Editor.Pattern),
                    WinBlock.Spacer(8),
                    Area.Light(U.Parent, U.Content)[
                        X.HDiv(
                            U.Parent, U.Content, 0, 0, 0, 0, 12, Anchor.LeftMiddle
                        )[
                            IconBtn(backShape.Map(s => "clan.crest.back." + shapeLetters[s] + "1.small"), 0, backPattern),
                            IconBtn(backShape.Map(s => "clan.crest.back." + shapeLetters[s] + "2.small"), 1, backPattern),
                            IconBtn(backShape.Map(s => "clan.crest.back." + shapeLetters[s] + "3.small"), 2, backPattern),
                            IconBtn(backShape.Map(s => "clan.crest.back." + shapeLetters[s] + "4.small"), 3, backPattern, true)
                        ]
                    ],
                    WinBlock.Spacer(12),

                    // Back Color.
                    Area.Light(U.Parent, U.Content)[
                        X.ScrollBox(U.Parent, U.Content, Anchor.LeftMiddle)[
                            X.HDiv(U.Content, U.Content, spacing: 12)[
                                ColorBtn(Crest.ShapeColors[0], 0, backColor),
                                ColorBtn(Crest.ShapeColors[1], 1, backColor),
                                ColorBtn(Crest.ShapeColors[2], 2, backColor),
                                ColorBtn(Crest.ShapeColors[3], 3, backColor),
                                ColorBtn(Crest.ShapeColors[4], 4, backColor),
                                ColorBtn(Crest.ShapeColors[5], 5, backColor, true)
                            ]
                        ]
                    ],
                    WinBlock.Spacer(8),

                    // Icon
                    Txt.Accent(L.Wnd.Clan.Editor.Icon),
                    WinBlock.Spacer(8),
                    Area.Light(U.Parent, U.Content)[
                        X.ScrollBox(U.Parent, U.Content, Anchor.LeftMiddle)[
                            X.HDiv(U.Content, U.Content, 0, 0, 0, 0, 12, Anchor.LeftMiddle)[
                                IconBtn("clan.crest.front.f1.small", 0, iconShape),
                                IconBtn("clan.crest.front.f2.small", 1, iconShape),
                                IconBtn("clan.crest.front.f3.small", 2, iconShape),
                                IconBtn("clan.crest.front.f4.small", 3, iconShape),
                                IconBtn("clan.crest.front.f5.small", 4, iconShape),
                                IconBtn("clan.crest.front.f6.small", 5, iconShape),
                                IconBtn("clan.crest.front.f7.small", 6, iconShape, true),
                                IconBtn("clan.crest.front.f8.small", 7, iconShape, true)
                            ]
                        ]
                    ],
                    WinBlock.Spacer(12),

                    // Icon color.
                    Area.Light(U.Parent, U.Content)[
                        X.ScrollBox(U.Parent, U.Content, Anchor.LeftMiddle)[
                            X.HDiv(U.Content, U.Content, spacing: 12)[
                                ColorBtn(Crest.IconColors[0], 0, iconColor),
                                ColorBtn(Crest.IconColors[1], 1, iconColor),
                                ColorBtn(Crest.IconColors[2], 2, iconColor),
                                ColorBtn(Crest.IconColors[3], 3, iconColor),
                                ColorBtn(Crest.IconColors[4], 4, iconColor),
                                ColorBtn(Crest.IconColors[5], 5, iconColor, true)
                            ]
                        ]
                    ]
                ]
            ];
        }

        /// <summary>
        /// A locked entry is a plain framed image with a lock badge and no click handler, so the UI
        /// can never set the selector to that index. An unlocked entry sets the selector to ix when
        /// clicked and shows a check mark while the selector equals ix. Here color index 5 is the
        /// locked one in both rows.
        /// </summary>
        static IObj ColorBtn(Color32 color, int ix, AVar<int> selector, bool locked = false) {
            var img = X.ImgSliced("ui.shade.white100", 56, 56);
            img.Color = color;
            if (locked)
                return X.Img("ui.frame.small2", 0, 2)[
                    img,
                    X.ImgFixed("ui.lock.small", x: 0, y: 0, alignment: Anchor.RightBottom)
                ];
            return X.Btn("ui.frame.small2", delegate { selector.Set(ix); }, content: "[Btn]")[
                img,
                X.ImgFixed("mission.marker.check",
                    selector.Map(v => v == ix),
                    alignment: Anchor.RightBottom
                )
            ];
        }

        /// <summary>
        /// Takes the asset key as a property, so the image follows changes to its source. The
        /// pattern buttons use this overload to swap thumbnails when the back shape changes.
        /// Otherwise it behaves like the string overload: locked entries cannot be selected, and
        /// the check mark follows the selector.
        /// </summary>
        static IObj IconBtn(Prop<string> assetKey, int ix, AVar<int> selector, bool locked = false) {
            var img = X.ImgSliced(assetKey);
            if (locked)
                return X.Img("ui.frame.small2", 0, 2)[
                    img,
                    X.ImgFixed("ui.lock.small", x: 0, y: 0, alignment: Anchor.RightBottom)
                ];
            return X.Btn("ui.frame.small2", delegate { selector.Set(ix); }, content: "[Btn]")[
                img,
                X.ImgFixed("mission.marker.check",
                    selector.Map(v => v == ix),
                    alignment: Anchor.RightBottom
                )
            ];
        }

        /// <summary>
        /// Used for fixed images: the four back shapes and the eight icons, of which icons 6 and 7
        /// are locked.
        /// </summary>
        static IObj IconBtn(string assetKey, int ix, AVar<int> selector, bool locked = false) {
            var img = X.ImgSliced(assetKey);
            if (locked)
                return X.Img("ui.frame.small2", 0, 2)[
                    img,
                    X.ImgFixed("ui.lock.small", x: 0, y: 0, alignment: Anchor.RightBottom)
                ];
            return X.Btn("ui.frame.small2", delegate { selector.Set(ix); }, content: "[Btn]")[
                img,
                X.ImgFixed("mission.marker.check",
                    selector.Map(v => v == ix),
                    alignment: Anchor.RightBottom
                )
            ];
        }

        /// <summary>
        /// Opens the keyboard prefilled with the current level. A parsed number is clamped to
        /// 1..GameState.MaxLevel before reaching the handler, so 0 becomes 1 and MaxLevel+5 becomes
        /// MaxLevel. Text that does not parse, including empty input or a number outside the int
        /// range, shows an error and never calls the handler.
        /// </summary>
        protected static void ChangeLevel(int curValue, Action<int> successHandler) {
            Keyboard.GetUserInput(curValue.ToString(), delegate(string s) {
                int level;
                if (int.TryParse(s, out level)) {
                    if (level < 1)
                        level = 1;
                    if (level > GameState.MaxLevel)
                        level = GameState.MaxLevel;

                    successHandler(level);
                } else {
                    MWindow.Notify(
                        L.Wnd.Title.Error,
                        L.Wnd.Clan.Wrong.Level
                    );
                }
            });
        }

        /// <summary>
        /// Checks the name against the allowed characters and the title length limits from the
        /// alliance input settings. On failure it shows the error itself, so callers only need to
        /// branch on the result.
        /// </summary>
        protected static bool CheckName(string name) {
            AllianceInputValidate settings = GameState.LibSettings.AllianceInputValidate;
            if (Keyboard.IsValidString(name, settings.AllowedCharacters, settings.TitleMinLength, settings.TitleMaxLength)) return true;

            MWindow.Notify(
                L.Wnd.Title.Error,
                L.Wnd.Clan.Wrong.Name
            );
            return false;
        }

        /// <summary>
        /// Works the same as CheckName but uses the description length limits instead of the title
        /// limits.
        /// </summary>
        protected static bool CheckMotto(string motto) {
            AllianceInputValidate settings = GameState.LibSettings.AllianceInputValidate;
            if (Keyboard.IsValidString(motto, settings.AllowedCharacters, settings.DescriptionMinLength, settings.DescriptionMaxLength)) return true;

            MWindow.Notify(
                L.Wnd.Title.Error,
                L.Wnd.Clan.Wrong.Motto
            );
            return false;
        }

        /// <summary>
        /// The player's own row gets its own background. Other rows alternate, with odd indices
        /// striped and even ones transparent. Clicking a row opens user info built from the member
        /// together with the clan id, crest and title passed in.
        /// </summary>
        protected static IObj MemberInfo(ClanMember member, int id, long crest, string title) {
            return X.BtnSliced(
                member.Me
                    ? "ui.rating.you"
                    : member.Index%2 == 1
                        ? "ui.rating.back"
                        : "ui.shade.white00",
                delegate { MWindow.UserInfo(new UserInfo(member, id, crest, title)); },
                U.Parent, U.Content, 12, 12
            )[
                X.HDiv(U.Parent, U.Content)[

                    // Leader crown, or Index.
                    member.Role == 255
                        ? (IObj) X.Img("clan.icon.leader")
                        : member.Me
                            ? Txt.AhoyAccent(member.Index, 30)
                            : Txt.Accent(member.Index, 30),

                    // Level and Name.
                    X.HDiv(70, spacing: 4)[
                        X.Img(member.Me ? "ui.rating.lightstar" : "ui.marker.star"),
                        member.Me ? Txt.AhoyAccent(member.Level) : Txt.Accent(member.Level)
                    ],
                    member.Me
                        ? Txt.AhoyAccentLeftEllipsis(L.Fixed(member.Name))
                        : Txt.AccentLeftEllipsis(L.Fixed(member.Name)),

                    // Weekly and total points.
                    member.Me ? Txt.AhoyAccentRight(member.PointsWeek, 110) : Txt.AccentRight(member.PointsWeek, 110),
                    member.Me ? Txt.AhoyAccentRight(member.PointsTotal, 110) : Txt.AccentRight(member.PointsTotal, 110)
                ]
            ];
        }

        /// <summary>
        /// The header widths (30, 70, flexible, 110, 110) match the row columns in MemberInfo, so
        /// headings line up over their values. Repeat builds one row per entry of the shared clan
        /// member list.
        /// </summary>
        protected IObj MembersList(int id, long crest, string title) {
            return X.VDiv(U.Parent, U.Parent)[
                X.HDiv(U.Parent, null, 12, 12)[
                    WinBlock.Spacer(30),
                    MembersListColumn(0, L.Wnd.Clan.List.Lvl, 70),
                    Txt.AccentLeft(L.Wnd.Clan.List.Name),
                    MembersListColumn(2, L.Wnd.Clan.List.Week, 110),
                    MembersListColumn(3, L.Wnd.Clan.List.Total, 110)
                ],
                X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
                    X.VDiv(U.Parent, U.Content)[
                        GameState.ClanState.Members.Repeat(delegate(ClanMember member) {
                            return MemberInfo(member, id, crest, title);
                        })
                    ]
                ]
            ];
        }

        /// <summary>
        /// Shows three arrows whose visibility is bound to the shared sort settings. A faded arrow
        /// appears while this column is not the sort column. A plain arrow appears when it is the
        /// sort column sorted descending. An arrow rotated 180 degrees appears when it is the sort
        /// column sorted ascending. Clicking hands the column index to UpdateSort, which owns the
        /// sort change.
        /// </summary>
        IObj MembersListColumn(int index, L title, U width) {
            var selector = GameState.ClanState.SortColumn;
            var order = GameState.ClanState.SortDesc;
            var desc = X.Img("clan.misc.arrow", selector.Map(c => index != c));
            desc.Opacity = .5;
            return X.BtnSliced("ui.shade.white00", delegate { GameState.ClanState.UpdateSort(index); }, U.Content, U.Content)[
                X.HDiv(width, spacing: 4)[
                    desc,
                    X.Img("clan.misc.arrow", AFunc<bool>.Of<int, bool>(selector, order, (c, d) => c == index && d)),
                    X.Img("clan.misc.arrow", AFunc<bool>.Of<int, bool>(selector, order, (c, d) => c == index && d == false), 180),
                    Txt.Accent(title)
                ]
            ];
        }

        /// <summary>
        /// Runs the base close first, then clears the refresh flag on the shared clan state.
        /// </summary>
        protected override void OnClose() {
            base.OnClose();
            GameState.ClanState.NeedRefreshUi = false;
        }
    }
}
