/*
 * Builds a clan preview window from a JSON config and draws clan crests from a packed 64-bit
 * value. ClanPreview keeps only the "alliance" node. When the window is built, WindowContent reads
 * that node, sorts and numbers the members, and lays out a header, join controls, requirements,
 * the description and a scrollable member list. The flag is parsed with Crest.Parse and drawn with
 * Crest.Large. Crest splits the value into five bytes (icon color, icon, shape color, back id,
 * body shape), turns them into sprite names and tint colors, and maps any out-of-range byte to the
 * first sprite or color.
 */
namespace ui.layout.windows.clans
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using system.localization;
    using q.lego.windows;
    using x.support;
    using system.storage;
    using UnityEngine;
    using UnityEngine.Events;
    using q;
    using q.lego.alias;
    using q.types;
    using rpc;
    using state;
    using state.clan;
    using ui.layout.windows.basic;
    using global::utils.SimpleJSON;
    using x;
    using x.iface;
    using x.prop;
    using CrestConfig = System.Int64;
    
    public class ClanPreview : UntabbedWindowBase
    {
        /// <summary>
        /// Holds only the "alliance" sub-node; every field WindowContent reads is looked up under
        /// it.
        /// </summary>
        private readonly JSONNode _config;

        public ClanPreview(JSONNode config)
        {
            _config = config["alliance"];
        }

        protected override int Width()
        {
            return 704;
        }

        protected override int Height()
        {
            return 710;
        }

        protected override L Title()
        {
            return L.Wnd.Title.Clan0;
        }

        protected override IObj WindowContent()
        {
            var clanId = _config["id"].AsInt;
            // A flag that is not a valid long becomes -1, which Crest.Large draws as the fallback
            // crest.
            var flag = Crest.Parse(_config["flag"]);
            var title = _config["title"].Value;
            var description = _config["description"].Value;
            var open = _config["open"].AsBool;
            var members = _config["membersCount"].AsInt;
            var score = _config["score"].AsInt;
            var level = _config["level"].AsInt;
            var minLevel = _config["requirementLevel"].AsInt;
            // int.Parse throws if the stored user id is not numeric, so building the window needs
            // a numeric id.
            var me = int.Parse(LocalStorage.UserId);
            // Each member gets the current user's id; MemberInfo later reads member.Me to pick the
            // highlighted styles for that row.
            var memberList = new List<ClanMember>();
            foreach (var member in _config["members"].AsArray)
            {
                memberList.Add(new ClanMember(member, me));
            }

            // Sorts by role and then by level, both highest first, so rows with the largest role
            // value come first.
            memberList = memberList.OrderByDescending(m => m.Role).ThenByDescending(m => m.Level).ToList();
            // Index is 1-based and set after sorting, so it is the displayed rank and also drives
            // the row striping in MemberInfo.
            for (var i = 0; i < memberList.Count; i++)
            {
                memberList[i].Index = i + 1;
            }

            // Joining needs a free slot and a player level of at least minLevel; for example, with
            // minLevel 10 a level-9 player gets false. The value is computed once when the window
            // is built, and the RPC callback sets it to false so the button cannot send a second
            // request.
            var canJoin = new AVar<bool>(members < ClanState.MaxMembers && !(GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get() < minLevel));
            // Rows from top to bottom: crest with title, level and points; member count, open
            // marker and join button; level requirement; description; then a header whose column
            // widths (30, 70, flexible, 110, 110) match the cells built by MemberInfo. The join
            // button is left out entirely when the player is already in a clan.
            return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12)
            [
                X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 12, Anchor.MiddleTop)
                 [
                     // Left
                     X.Div(140, null, 0, 0, 0, 0)
                     [
                         Crest.Large(flag)
                     ],
                     // Right
                     X.VDiv(U.Parent, null, 0, 0, 0, 0, 12)
                     [
                         Txt.AccentLeft(L.Fixed(title), U.Parent),
                         Area.Light(U.Parent, 54)
                         [
                             X.VDiv(U.Parent, null, 0, 0, 0, 0, 6)
                             [
                                 X.HDiv(U.Parent, null, 0, 0, 0, 0, 0)
                                 [
                                     Txt.Accent(L.Wnd.Clan.Level),
                                     WinBlock.Spacer(8),
                                     X.Img("clan.icon.level"),
                                     WinBlock.Spacer(8),
                                     Txt.Accent(level),
                                     WinBlock.FillSpacer(),
                                     Txt.Accent(L.Wnd.Clan.Points),
                                     WinBlock.Spacer(8),
                                     X.Img("clan.icon.points"),
                                     WinBlock.Spacer(8),
                                     Txt.Accent(score)
                                 ]
                             ]
                         ]
                     ]
                 ],
                 X.HDiv(U.Parent, null, 0, 0, 0, 0, 0)
                 [
                     X.Img("clan.icon.member"),
                     WinBlock.Spacer(6),
                     Txt.AccentLeft(L.Fixed($"{members}/{ClanState.MaxMembers}"), 100),
                     Txt.Accent(L.Wnd.Clan.Open),
                     WinBlock.Spacer(8),
                     X.ImgSliced("ui.area.light", 28, 28)
                     [
                         open ? X.Img("mission.marker.check") : null
                     ],
                     WinBlock.FillSpacer(),
                     GameState.ClanState.InClan.Get() ? null : X.HDivFixed(null, null, 0, 0, 0, 0, 0, Anchor.RightBottom)
                     [
                         Btn.Green(open ? L.Btn.Clan.Join.Open : L.Btn.Clan.Join.Closed, canJoin, () => RpcLock.ClanRequestToClan(clanId, () => canJoin.Set(false)), 200)
                     ]
                 ],
                 X.HDiv(U.Parent, null, 0, 0, 0, 0, 0)
                 [
                     Txt.AccentLeft(L.Wnd.Clan.Requirements0, U.Parent),
                     X.Img("res.playerlevel.tiny"),
                     WinBlock.Spacer(8),
                     Txt.Accent(minLevel)
                 ],
                 X.ImgSliced("ui.area.light", U.Parent, 96)
                  [
                      Txt.NormalMultilineCenter(L.Fixed(description), U.Parent, U.Content)
                  ],
                 X.VDiv(U.Parent, U.Parent, 0, 0, 0, 0, 0)
                 [
                     X.HDiv(U.Parent, null, 12, 12, 0, 0, 0)
                     [
                         WinBlock.Spacer(30),
                         Txt.Accent(L.Wnd.Clan.List.Lvl, 70),
                         Txt.AccentLeft(L.Wnd.Clan.List.Name),
                         Txt.Accent(L.Wnd.Clan.List.Week, 110),
                         Txt.Accent(L.Wnd.Clan.List.Total, 110)
                     ],
                     X.ScrollBox()
                     [
                         X.VDiv(U.Parent, U.Content, 0, 0, 0, 0, 0)[
                             memberList.Select(MemberInfo).ToArray()
                         ]
                     ]
                 ]
            ];
        }

        /// <summary>
        /// Builds one list row. The current user's row uses "ui.rating.you"; other rows alternate
        /// by Index parity, with odd ranks on "ui.rating.back" and even ranks on
        /// "ui.shade.white00". A member whose Role is 255 shows the leader icon instead of a rank
        /// number. Every text cell switches to its Ahoy variant for the current user.
        /// </summary>
        private static IObj MemberInfo(ClanMember member)
        {
            return X.ImgSliced(member.Me ? "ui.rating.you" : member.Index % 2 == 1 ? "ui.rating.back" : "ui.shade.white00", U.Parent, U.Content, 12, 12, 0, 0)
            [
                X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 0)
                [
                    member.Role == 255 ? X.Img("clan.icon.leader") : member.Me ? Txt.AhoyAccent(member.Index, 30) : Txt.Accent(member.Index, 30),
                    X.HDiv(70, null, 0, 0, 0, 0, 4)
                     [
                         X.Img(member.Me ? "ui.rating.lightstar" : "ui.marker.star"),
                         member.Me ? Txt.AhoyAccent(member.Level) : Txt.Accent(member.Level)
                     ],
                    member.Me ? Txt.AhoyAccentLeftEllipsis(L.Fixed(member.Name)) : Txt.AccentLeftEllipsis(L.Fixed(member.Name)),
                    member.Me ? Txt.AhoyAccentRight(member.PointsWeek, 110) : Txt.AccentRight(member.PointsWeek, 110),
                    member.Me ? Txt.AhoyAccentRight(member.PointsTotal, 110) : Txt.AccentRight(member.PointsTotal, 110)
                ]
            ];
        }
    }

    /// <summary>
    /// Turns a packed crest value into layered images: a back shape tinted by one palette, with an
    /// icon tinted by a second palette added as its child.
    /// </summary>
    public static class Crest
    {
        /// <summary>
        /// Tint palette for the back shape, selected by bits 16-23 through ShapeColor.
        /// </summary>
        public static Color32[] ShapeColors = new Color32[]
        {
            new Color32(125, 125, 125, 255),
            new Color32(222, 135, 29, 255),
            new Color32(44, 164, 141, 255),
            new Color32(95, 164, 207, 255),
            new Color32(172, 133, 204, 255),
            new Color32(184, 72, 72, 255)
        };
        
        /// <summary>
        /// Tint palette for the icon, selected by bits 0-7 through IconColor.
        /// </summary>
        public static Color32[] IconColors = new Color32[]
        {
            new Color32(228, 228, 228, 255),
            new Color32(255, 224, 120, 255),
            new Color32(252, 223, 0, 255),
            new Color32(123, 255, 0, 255),
            new Color32(0, 242, 255, 255),
            new Color32(255, 43, 89, 255)
        };

        /// <summary>
        /// Returns -1 when the node's text is not a valid long. -1 has every bit set, so each
        /// decoded byte is 255 and every lookup falls back to its default: back "a1", icon "f1" and
        /// the first entry of each palette.
        /// </summary>
        public static long Parse(JSONNode value)
        {
            var success = long.TryParse(value.Value, out var result);
            return success ? result : -1;
        }

        /// <summary>
        /// Body shapes 1, 2 and 3 map to "b", "c" and "d"; 0 and any other value map to "a".
        /// </summary>
        private static string ShapeLetter(int shape)
        {
            switch (shape)
            {
                case 1: return "b";
                case 2: return "c";
                case 3: return "d";
                default: return "a";
            }
        }
        
        /// <summary>
        /// Back ids 0 to 3 become "1" to "4" (for example, 2 becomes "3"); anything else becomes
        /// "1".
        /// </summary>
        private static string ShapeBack(int back)
        {
            if (back >= 0 && back < 4)
            {
                return (back + 1).ToString();
            }

            return "1";
        }

        /// <summary>
        /// Icon ids 0 to 7 become "1" to "8"; anything else becomes "1".
        /// </summary>
        private static string Icon(int icon)
        {
            if (icon >= 0 && icon < 8)
            {
                return (icon + 1).ToString();
            }

            return "1";
        }

        /// <summary>
        /// Any index outside 0 to 5 returns the first shape color instead of throwing.
        /// </summary>
        private static Color32 ShapeColor(int index)
        {
            if (index >= 0 && index < 6)
            {
                return ShapeColors[index];
            }

            return ShapeColors[0];
        }
        
        /// <summary>
        /// Any index outside 0 to 5 returns the first icon color instead of throwing.
        /// </summary>
        private static Color32 IconColor(int index)
        {
            if (index >= 0 && index < 6)
            {
                return IconColors[index];
            }

            return IconColors[0];
        }

        /// <summary>
        /// Layout by byte: bits 0-7 icon color, 8-15 icon, 16-23 shape color, 24-31 back id, 32-39
        /// body shape; higher bits are ignored. For example, bytes body 2, back 1, shape color 3,
        /// icon 5 and icon color 4 give "clan.crest.back.c2.tiny" and "clan.crest.front.f6.tiny",
        /// tinted with ShapeColors[3] and IconColors[4].
        /// </summary>
        public static IObj Tiny(CrestConfig config)
        {
            var iconColor = config & 255;
            var icon = (config >> 8) & 255;
            var shapeColor = (config >> 16) & 255;
            var shapeBackId = (config >> 24) & 255;
            var shapeBodyId = (config >> 32) & 255;
            var shapeBackName = "clan.crest.back." + ShapeLetter((int)shapeBodyId) + ShapeBack((int)shapeBackId) + ".tiny";
            var iconName = "clan.crest.front.f" + Icon((int)icon) + ".tiny";
            var backImg = X.Img(shapeBackName);
            backImg.Color = ShapeColor((int)shapeColor);
            var iconImg = X.Img(iconName);
            iconImg.Color = IconColor((int)iconColor);
            backImg.Add(iconImg);
            return backImg;
        }

        /// <summary>
        /// Decodes exactly as Tiny but uses ".normal" sprites; this is the size the preview window
        /// shows.
        /// </summary>
        public static IObj Large(CrestConfig config)
        {
            var iconColor = config & 255;
            var icon = (config >> 8) & 255;
            var shapeColor = (config >> 16) & 255;
            var shapeBackId = (config >> 24) & 255;
            var shapeBodyId = (config >> 32) & 255;
            var shapeBackName = "clan.crest.back." + ShapeLetter((int)shapeBodyId) + ShapeBack((int)shapeBackId) + ".normal";
            var iconName = "clan.crest.front.f" + Icon((int)icon) + ".normal";
            var backImg = X.Img(shapeBackName);
            backImg.Color = ShapeColor((int)shapeColor);
            var iconImg = X.Img(iconName);
            iconImg.Color = IconColor((int)iconColor);
            backImg.Add(iconImg);
            return backImg;
        }

        /// <summary>
        /// Live version for a changing prop. The sprite names come from Map, so they follow the
        /// prop. The tints are applied in the OnChange handler, and that handler is added to
        /// backImg along with the icon.
        /// </summary>
        public static IObj Editable(Prop<CrestConfig> config)
        {
            var shapeName = config.Map(c =>  "clan.crest.back." + ShapeLetter((int)(c >> 32 & 255)) + ShapeBack((int)(c >> 24 & 255)) + ".normal");
            var iconName = config.Map(c =>  "clan.crest.front.f" + Icon((int)(c >> 8 & 255)) + ".normal");
            var backImg =  X.Img(shapeName);
            var iconImg = X.Img(iconName);
            var changeDynamic = config.OnChange((_, cc) =>
            {
                backImg.Color = ShapeColor((int)(cc >> 16 & 255));
                iconImg.Color = IconColor((int)(cc & 255));
            });
            // Sets the starting tints from the current value; without these lines both images
            // would keep their default colors until the handler runs.
            backImg.Color = ShapeColor((int)(config.Get() >> 16 & 255));
            iconImg.Color = IconColor((int)(config.Get() & 255));
            backImg.Add(changeDynamic);
            backImg.Add(iconImg);
            return backImg;
        }
    }
}
