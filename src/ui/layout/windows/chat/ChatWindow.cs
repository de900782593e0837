/*
 * Shows the chat window with world, local and clan tabs, each bound to a channel from ChatState.
 * Selecting a tab sets ChatState.ActiveChannel, and closing the window clears it. Each channel tab
 * shows the message list, a draft field filled through Keyboard, and send controls driven by the
 * channel's CanSend, Banned and Wait values. While the web socket is disconnected, a notice with
 * an OK button replaces the tab content.
 */
using System;
using state;
using state.chat.message;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.@alias;
using ui.support;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using utils.lang;
using system.localization;
using state.chat;
using ui.q.types;
using UnityEngine.Events;
using ui.q.lego.windows;
using system.ws;

namespace ui.layout.windows.chat {
	public class ChatWindow : TabbedWindow {
		private readonly int _today;
		public ChatWindow() : base(true) {
			// ToOADate gives days as a double, with the time of day as the fraction; the int cast
			// truncates that to a whole day number.
			_today = (int) DateTime.Now.ToOADate();
		}
		
		protected override double TabWidth() {
			return 160;
		}
		
		protected override int Width() {
			return 704;
		}
		
		protected override int Height() {
			return 810;
		}
		
		protected override L Title() {
			return system.localization.L.Wnd.Title.Chat;
		}
		
		protected override void SelectTab(int index) {
			// Index 0 maps to global, 1 to local and 2 to clan, matching the order in which
			// MakeTabs adds the tabs.
			if(index==0) GameState.ChatState.ActiveChannel = GameState.ChatState["global"];
			if(index==1) GameState.ChatState.ActiveChannel = GameState.ChatState["local"];
			else if(index==2) GameState.ChatState.ActiveChannel = GameState.ChatState["clan"];
		}
		
		protected override void OnClose() {
			base.OnClose();
			// Clears ActiveChannel so that no channel stays selected after the window is closed.
			GameState.ChatState.ActiveChannel = null;
		}
		
		protected override void MakeTabs() {
			AddTab(L.Tab.Chat.World, () => ChatTab(GameState.ChatState["global"]), GameState.ChatState["global"].Marker);
			AddTab(L.Tab.Chat.Local, () => ChatTab(GameState.ChatState["local"]), GameState.ChatState["local"].Marker);
			// The clan tab goes through a wrapper so that players outside a clan see a find-clan
			// prompt instead of the chat.
			AddTab(L.Tab.Chat.Clan, ClanChatWrapper, GameState.ChatState["clan"].Marker);
			// This is set after all three tabs exist, so the window opens on the local tab.
			TabIndex = 1;
		}

		private IObj ClanChatWrapper() {
			var inClan = GameState.ClanState.InClan;
			// Both views are built, and InClan and its negation choose which one is visible.
			// Joining or leaving a clan therefore switches the view without rebuilding it.
			return X.Div(U.Parent, U.Parent)[
				X.Div(inClan, U.Parent, U.Parent)[ChatTab(GameState.ChatState["clan"])],
				X.VDiv(inClan.Not(), U.Parent, U.Parent, currency: 12)[
					Txt.AccentMultilineCenter(system.localization.L.Wnd.Clan.Notinclan, U.Parent, U.Default), 
					Btn.AlwaysGreen(system.localization.L.Btn.Clan.Find, MWindow.Clan, 144)
				]
			];
		}

		private IObj ChatTab(Channel channel) {
			// Init runs every time a tab's content is built, before the channel's messages are
			// bound to the list.
			channel.Init();
			// msg holds the draft text. It starts empty and feeds both the input label and the
			// send button's enabled state.
			var msg = new AVar<L>(L.Fixed(string.Empty));
			// The connected and disconnected layouts are both built and toggled by Connected and
			// its negation. The message scroll box is anchored at MiddleBottom.
			return X.Div(U.Parent, U.Parent)[
				X.VDiv(WebSocketWrapper.Instance.Connected, U.Parent, U.Parent, 12, 12, 12, 12, 12)[
					Area.Light(U.Parent, U.Parent)[
						X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleBottom)[
							X.VDiv(U.Parent, U.Content, currency: 8)[
								channel.Messages.Repeat((BaseMessage m) => m.Draw())
							]
						]
					],
					Area.Light(U.Parent, U.Content)[
						X.HDiv(U.Parent, U.Content, currency: 12)[
							X.Btn("ui.shade.white00", () => {
								// The keyboard opens with the current draft filled in, and the
								// returned text passes through Letters.Filter before it is stored.
								Keyboard.GetUserInput(msg.Get().Translation, (s) => {
									msg.Set(L.Fixed(Letters.Filter(s)));
								});
							}, U.Parent, U.Parent)[
								Txt.AccentLeftEllipsis(msg, U.Parent)
							],
							X.Div(channel.CanSend)[
								Btn.Green(L.Btn.Chat.Send, AFunc<bool>.Of<bool, L>(channel.CanSend, msg, (b, l) => b && l.Translation.Length>0), () => {
									// The send button is enabled only while CanSend is true and
									// the draft is not empty. After a send, the draft is reset to
									// empty.
									channel.SendMessage(msg.Get().Translation);
									msg.Set(L.Fixed(string.Empty));
								}, 214)
							],
							X.BtnSliced("ui.btn.dark", channel.CanSend.Not(), () => {
								// This dark button shows only while sending is blocked. If the
								// channel is banned, it shows the ban reason looked up by key; any
								// other block shows the wait message.
								MWindow.Tooltip(channel.Banned.Get()
										? L.OfKey(channel.BanReason)
										: L.Wnd.Chat.Wait);
							}, 214
							)[
								X.HDiv(currency: 4)[
									Txt.BtnDisabled(L.Btn.Chat.Send),
									X.Img("ui.chat.btn.ban", vis: channel.Banned),
									X.Img("ui.chat.btn.wait", vis: channel.Wait)
								],
								X.ImgFixed("ui.marker.info", channel.Banned, null, null, 0, 0, 0, 0, Anchor.RightTop, null, -10, -10)
							]
						]
					]
				],
				X.VDiv(WebSocketWrapper.Instance.Connected.Not(), U.Parent, U.Parent, 12, 12, 12, 12, 12)[
					Txt.AccentMultilineCenter(L.Wnd.Chat.Disconnect, U.Parent, U.Default),
					Btn.AlwaysGreen(L.Btn.Ok, MWindow.Pop, 160)
				]
			];
		}
	}
}
