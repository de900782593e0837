/*
 * Shows one player's profile popup from a UserInfo and turns its capability flags into clan action
 * buttons. Kick, Invite and Accept call the RPC layer and pop the window. Kick also calls
 * UserInfo.Kick on success, so the shared object's flags are recomputed. The window keeps only a
 * reference to the UserInfo, so changes it makes are visible to whoever passed that object in.
 */
using System.Linq;
using state;
using system.localization;
using ui.layout.resource;
using ui.layout.windows.clans;
using ui.q.lego.@alias;
using ui.q.types;
using ui.managers;
using ui.rpc;
using ui.x;
using ui.x.iface;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;
using utils.lang;

namespace ui.layout.windows.userinfo
{
    public class UserInfoWindow : basic.SimplePopupBase
    {
        private readonly UserInfo _info;

        public UserInfoWindow(UserInfo info) : base(true, false)
        {
            _info = info;
        }

        /// <summary>
        /// From top to bottom, the pane shows: a name row with a leader icon when the role is 0xff;
        /// a clan row only when ClanId is nonzero; a horizontally scrolling strip of hero frames
        /// with their levels; then one button for each capability flag that is true.
        /// </summary>
        protected override IObj ContentPane() =>
            X.VDiv(U.Parent, U.Content, 12, 12, 12, 12, 12, null, 1, 1, 1)[
                X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 8, Anchor.LeftMiddle, 1)[
                    _info.AllianceRole == 0xff ? X.Img("clan.icon.leader", 0, 1) : null,
                    Txt.AccentLeftEllipsis(L.Fixed(_info.Name)),
                    X.Img("ui.marker.star", 0, 1),
                    Txt.Accent(_info.Level)
                ],

                _info.ClanId == 0
                    ? null
                    : X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 8, Anchor.LeftMiddle, 1)[
                        Crest.Tiny(_info.Crest),
                        Txt.Accent(L.Fixed(_info.ClanName))
                    ],

                Area.Light(U.Parent, U.Content)[
                    X.ScrollBox(U.Parent, U.Content, Anchor.LeftMiddle)[
                        X.HDiv(null, null, 0, 0, 0, 0, 12, null, 1)[
                            _info.Heroes
                                .Select(h => X.VDiv(U.Content, U.Content, 0, 0, 0, 0, 0, null, 1, 1, 1)[
                                    Frame.SmallWithTooltip(GameState.OfTypeId(h.First)),
                                    X.HDiv(null, null, 0, 0, 0, 0, 0, null, 1)[
                                        X.Img("ui.marker.star", 0, 1),
                                        Txt.Accent(h.Second)
                                    ]
                                ])
                                .ToArray()
                        ]
                    ]
                ],

                ActionButton(
                    _info.CanMakeLeader,
                    L.Btn.Clan.Action.Leader,
                    MakeLeader,
                    false
                ),

                ActionButton(
                    _info.CanMakeOfficer,
                    L.Btn.Clan.Action.Promote,
                    MakeOfficer,
                    false
                ),

                ActionButton(
                    _info.CanUnmakeOfficer,
                    L.Btn.Clan.Action.Demote,
                    DemoteOfficer,
                    false
                ),

                ActionButton(
                    _info.CanKickFromClan,
                    L.Btn.Clan.Action.Kick,
                    KickFromClan,
                    true
                ),

                ActionButton(
                    _info.CanInvite,
                    L.Btn.Clan.Action.Invite,
                    InviteToClan,
                    false
                ),

                ActionButton(
                    _info.CanAcceptRequest,
                    L.Btn.Clan.Action.Accept,
                    AcceptToClan,
                    false
                )
            ];

        protected override L Title() => L.Wnd.Title.Info;
        protected override U Width() => 420;
        protected override U Height() => U.Content;

        /// <summary>
        /// Returns null when the flag is false, so that button adds nothing to the pane. The red
        /// style is chosen only for Kick.
        /// </summary>
        private IObj ActionButton(bool condition, L title, UnityAction handler, bool red) =>
            !condition
                ? null
                : red
                    ? Btn.AlwaysRed(title, handler, 296)
                    : Btn.AlwaysGreen(title, handler, 296);

        private void MakeLeader()
        {
        }

        private void MakeOfficer()
        {
        }

        private void DemoteOfficer()
        {
        }

        /// <summary>
        /// Asks for a timed confirmation first. Only when the RPC succeeds does it clear the clan
        /// on the shared UserInfo, which recomputes its flags, and then pop the window.
        /// </summary>
        private void KickFromClan()
        {
            MWindow.TimedConfirm(L.Wnd.Clan.Sure.Kick, () =>
            {
                RpcLock.ClanKickMember(_info.Id,
                    () =>
                    {
                        _info.Kick();
                        MWindow.Pop();
                    });
            });
        }

        /// <summary>
        /// Pops the window before the request is sent. The success callback clears CanInvite on the
        /// UserInfo, so any pane built later from the same object hides the Invite button.
        /// </summary>
        private void InviteToClan()
        {
            MWindow.Pop();
            RpcLock.ClanRequestFromClan(_info.Id, () => _info.CanInvite = false);
        }

        /// <summary>
        /// Pops the window and sends the accept for the stored request without a callback, so the
        /// UserInfo flags are left as they were.
        /// </summary>
        private void AcceptToClan()
        {
            MWindow.Pop();
            Rpc.ClanAccept(_info.Request);
        }
    }
}
