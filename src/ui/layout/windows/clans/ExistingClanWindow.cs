/*
 * Builds the clan window for a player who is already in a clan. It has two tabs: one for the
 * clan's identity, settings and members, and one for daily help exchange plus a fortress section.
 * Widgets bind to reactive values from GameState.ClanState and Gs.ClanHelp, so text, checkmarks
 * and button conditions follow state changes. Edits go to the server through RpcLock.ClanEdit as a
 * field key plus the new value. Building the tabs flags clan state for a UI refresh and
 * invalidates it, and switching to the fort tab invalidates help data.
 */
using state;
using state.clan;
using ui.layout.resource;
using ui.q.lego.@alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.support;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using system.localization;
using UnityEngine.UI;
using ui.managers;
using ui.rpc;
using Object = UnityEngine.Object;

namespace ui.layout.windows.clans {
    public class ExistingClanWindow : BaseClanWindow {
        protected override double TabWidth() => 160;
        protected override int Width() => 704;
        protected override int Height() => 810;
        protected override L Title() => L.Wnd.Title.Clan0;

        /// <summary>
        /// Tabs are added in order, so the clan tab has index 0 and the fort tab index 1, which
        /// SelectTab relies on. After the tabs are registered, the clan state is flagged for a UI
        /// refresh and invalidated each time this runs.
        /// </summary>
        protected override void MakeTabs() {
            AddTab(L.Tab.Clan.Clan0, ClanTab);
            AddTab(L.Tab.Clan.Fort, FortTab, Gs.ClanHelp.Marker);

            GameState.ClanState.NeedRefreshUi = true;
            GameState.ClanState.Invalidate();
        }
        
        /// <summary>
        /// Index 1 is the fort tab because of the AddTab order in MakeTabs; reordering those calls
        /// would invalidate help data for the wrong tab. Selecting the clan tab does nothing here.
        /// </summary>
        protected override void SelectTab(int index) {
            if (index == 1) {
                Gs.ClanHelp.Invalidate();
            }
        }

        /// <summary>
        /// Stacks, top to bottom: crest with title and level, member count with open toggle, level
        /// requirement, editable description, and the member list. The crest, title and id passed
        /// to MembersList are read once with Get, so the list gets the values current when the tab
        /// is built.
        /// </summary>
        IObj ClanTab() {
            var state = GameState.ClanState;
            
            return 
                X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12, null, 1, 1, 1)
                [
                    X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 12, null, 1)
                    [
                        X.Div(140, null, 0, 0, 0, 0)
                        [
                            Crest.Editable(state.Crest)
                            [
                                X.BtnFixed("clan.icon.edit", state.Leader, () => 
                                    Push(CrestEditor(state.Crest.Get(), v => RpcLock.ClanEdit("flag", v))), null, null, Anchor.RightBottom)
                            ]
                        ],
                        
                        X.VDiv(U.Parent, null, 0, 0, 0, 0, 12, null, 1, 1, 1)
                        [
                            X.HDiv(U.Parent, null, 0, 0, 0, 0, 12, null, 1)
                            [
                                Txt.AccentLeft(state.Title.Map(L.Fixed), U.Parent),
                                X.Btn("clan.icon.edit", state.Leader, () =>
                                {
                                    // The keyboard starts with the current title. A value that
                                    // CheckName rejects is dropped, and no RPC is sent.
                                    Keyboard.GetUserInput(state.Title.Get(), (v) => {
                                        if (CheckName(v)) RpcLock.ClanEdit("title", v);
                                    });
                                }),
                                X.Btn("clan.icon.exit", state.Leader.Not(), LeaveClan),
                                X.Btn("clan.icon.delete", state.Leader, DisbandClan)
                            ],
                            Area.Light(U.Parent, 100)
                            [
                                X.VDiv(U.Parent, null, 0, 0, 0, 0, 6, null, 1, 1, 1)
                                [
                                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 0, Anchor.LeftMiddle, 1)
                                    [
                                        Txt.Accent(L.Wnd.Clan.Level, null),
                                        WinBlock.Spacer(8),
                                        X.Img("clan.icon.level"),
                                        WinBlock.Spacer(8),
                                        Txt.Accent(state.Level.CastToT())
                                    ],
                                    X.ProgressBar(464, new AVar<double>(0)),
                                    Txt.Accent(L.Fixed("0/0"))
                                ]
                            ]
                        ]
                    ],
                    
                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 0, Anchor.LeftMiddle, 1)
                    [
                        X.Img("clan.icon.member"),
                        WinBlock.Spacer(6),
                        Txt.AccentLeft(state.MembersCount.Map(m => L.Fixed(m + "/" + ClanState.MaxMembers)), 100),
                        Txt.Accent(L.Wnd.Clan.Open, null),
                        WinBlock.Spacer(8),
                        X.BtnSliced("ui.area.light", (() => {
                            // This button takes no condition argument, so the leader check happens
                            // inside the click handler; clicks from non-leaders are ignored. It
                            // sends the inverse of the current Open value, for example true sends
                            // false. The checkmark bound to state.Open changes once the state
                            // does.
                            if (state.Leader.Get()) RpcLock.ClanEdit("open", !state.Open.Get());
                        }), 28, 28, 12, 12, 12, 12, null, 1, 1, 1)
                        [
                            X.Img("mission.marker.check", state.Open)
                        ]
                    ],
                    
                    X.HDiv(U.Parent, null, 0, 0, 0, 0, 0, null, 1)
                    [
                        Txt.AccentLeft(L.Wnd.Clan.Requirements0, U.Parent),
                        X.Img("res.playerlevel.tiny"),
                        WinBlock.Spacer(8),
                        Txt.Accent(state.RequiredLevel.CastToT()),
                        WinBlock.Spacer(8),
                        X.Btn("clan.icon.edit", state.Leader, () =>
                        {
                            // ChangeLevel starts from the current required level, and the chosen
                            // level is sent under the "requirementLevel" key.
                            ChangeLevel(state.RequiredLevel.Get(), (lvl) => RpcLock.ClanEdit("requirementLevel", lvl));
                        })
                    ],
                    
                    X.BtnSliced("ui.area.light", (() => {
                        // As with the open toggle, the leader check runs at click time, so for
                        // other members the description area only displays text.
                        if (state.Leader.Get()) {
                            Keyboard.GetUserInput(state.Description.Get(), (v) => {
                                // The description is checked with CheckMotto rather than
                                // CheckName, so it follows different rules from the title.
                                if (CheckMotto(v)) RpcLock.ClanEdit("description", v);
                            });
                        }
                    }), 
                        U.Parent, 96, 12, 12, 12, 12, null, 1, 1, 1)
                    [
                        Txt.NormalMultilineCenter(state.Description.Map(L.Fixed), U.Parent)
                    ],
                    MembersList(state.ClanId, state.Crest.Get(), state.Title.Get())
                ];
        }
        
        /// <summary>
        /// Leaving and disbanding both go through a timed confirmation. The RPC is passed in as the
        /// confirm action and runs only from there.
        /// </summary>
        void LeaveClan() => MWindow.TimedConfirm(L.Wnd.Clan.Sure.Leave, RpcLock.ClanLeave);
        void DisbandClan() => MWindow.TimedConfirm(L.Wnd.Clan.Sure.Disband, RpcLock.ClanDisband);
       
        /// <summary>
        /// The sent-help counter joins HelpSent and HelpSendLimit through AFunc, so it is rebuilt
        /// when either value changes; for example, 2 and 5 show "2/5". The received counter maps
        /// only HelpRcvd and reads HelpRcvdLimit at the time of mapping. The send and accept
        /// buttons are conditioned on CanSend and CanFarm. The fortress block shows a "soon" label
        /// over its image and a disabled go button.
        /// </summary>
        IObj FortTab() {
            return 
                X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 8, Anchor.MiddleTop, 1, 1, 1)
                [
                    X.HDiv(null, null, 0, 0, 0, 0, 8)[
                        Txt.Accent(L.Wnd.Clan.Help0),
                        X.Btn("ui.marker.info", () => MWindow.Tooltip(L.Wnd.Clan.Info.Help))
                    ],
                    Txt.AccentLeft(L.Wnd.Clan.Help.Sent),
                    Area.Light()[
                        X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                            Frame.Small("clan.icon.help"),
                            Txt.AccentLeft(AFunc<L>.Of(state.Gs.ClanHelp.HelpSent, state.Gs.ClanHelp.HelpSendLimit, 
                                (a, b) => L.Fixed(a + "/" + b))),
                            Btn.Green(L.Btn.Clan.Help.Send, state.Gs.ClanHelp.CanSend, Rpc.SendDailyHelp, 160)
                        ]
                    ],
                    Txt.AccentLeft(L.Wnd.Clan.Help.Received),
                    Area.Light()[
                        X.HDiv(U.Parent, null, 0, 0, 0, 0, 8)[
                            Frame.Small("clan.icon.help"),
                            Txt.AccentLeft(state.Gs.ClanHelp.HelpRcvd.Map(r => L.Fixed(r + "/" + state.Gs.ClanHelp.HelpRcvdLimit))),
                            Btn.Green(L.Btn.Clan.Help.Accept, state.Gs.ClanHelp.CanFarm, Rpc.FarmDailyHelp, 160)
                        ]
                    ],
                    X.HDiv(null, null, 0, 0, 0, 0, 8)[
                        Txt.Accent(L.Wnd.Clan.Fort),
                        X.Btn("ui.marker.info", () => MWindow.Tooltip(L.Wnd.Clan.Info.Fort))
                    ],
                    Area.Light()[
                        X.HDiv(U.Parent, null, 0, 0, 0, 8)[
                            X.Img("ui.nav.fort")[
                                X.ImgFixed("ui.area.button", null, null, 0, 0, 0, 0, Anchor.MiddleBottom, null, 0, -8)[
                                    Txt.SmallerLight(L.Wnd.Soon0)
                                ]
                            ],
                            WinBlock.FillSpacer(),
                            Btn.Disabled(L.Btn.Clan.Fort.Go, 160)
                        ]
                    ]
                ];
        }
    }
}
