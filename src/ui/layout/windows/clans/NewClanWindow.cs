/*
 * Builds the clan window for a player outside a clan, with one tab to browse or search clans and
 * one to create a clan. The search tab writes server results into a static list, and the row
 * repeater redraws from that list. Clicking a row fetches that clan's details and pushes a preview
 * with a join button. The create tab keeps the form in reactive fields, and the create button is
 * enabled only while the name and motto are both non-empty. Building the tabs also flags the
 * shared clan state for a UI refresh and invalidates it.
 */
using System.Collections.Generic;
using static api.R;
using state;
using state.clan;
using system.localization;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.lego.windows;
using ui.q.types;
using ui.rpc;
using ui.scene;
using ui.support;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using utils.SimpleJSON;
using static ui.q.lego.windows.WinBlock;

namespace ui.layout.windows.clans {
	public class NewClanWindow : BaseClanWindow {
		/// <summary>
		/// Static, so results outlive a single window: a newly opened window first shows whatever
		/// the last search in the process returned.
		/// </summary>
		private static AVar<List<AllianceSearchRowResponse>> searchResults = new AVar<List<AllianceSearchRowResponse>>(new List<AllianceSearchRowResponse>());

		private AVar<string> _clanName = new AVar<string>(string.Empty);
		private AVar<string> _clanMotto = new AVar<string>(string.Empty);
		private AVar<long> _clanCrest = new AVar<long>(0L);
		private AVar<int> _minLevel = new AVar<int>(1);
		private AVar<bool> _open = new AVar<bool>(true);
		private Prop<bool> _inputValid;

		/// <summary>
		/// Static flag, so the automatic search runs only on the first FindClan call in the
		/// process; later windows rely on the refresh and search buttons.
		/// </summary>
		private static bool _init = false;

		public NewClanWindow() {
			// Recomputed whenever the name or motto changes. For example, name "A" with an empty
			// motto gives false, which disables the create button and routes presses to the error
			// notice.
			_inputValid = AFunc<bool>.Of(_clanName, _clanMotto, (s1, s2) => !string.IsNullOrEmpty(s1) && !string.IsNullOrEmpty(s2));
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
			return L.Wnd.Title.Clan0;
		}

		protected override void MakeTabs() {
			AddTab(L.Tab.Clan.Enter, FindClan);
			AddTab(L.Tab.Clan.Create, CreateClan);
			GameState.ClanState.NeedRefreshUi = true;
			GameState.ClanState.Invalidate();
		}

		private IObj FindClan() {
			// Created fresh on each call, so typed search text is not kept between builds of this
			// tab.
			var searchTerm = new AVar<string>(string.Empty);

			if (!_init) {
				_init = true;
				// Searches with an empty term; the response rows replace the whole shared list
				// rather than appending to it.
				RpcLock.ClanSearch(searchTerm.Get(), resp => {
					searchResults.Set(resp.SearchRows);
				});
			}

			return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12, null, 1, 1)[
				X.HDiv()[
					X.Btn("clan.icon.refresh", () => {
						// The refresh button reruns the search with the current text, exactly like
						// the Search button below.
						RpcLock.ClanSearch(searchTerm.Get(), resp => {
							searchResults.Set(resp.SearchRows);
						});
					}),
					Txt.Accent(L.Wnd.Clan.Recommended)
				],
				X.ScrollBox(U.Parent, U.Parent, Anchor.MiddleTop)[
					X.VDiv(U.Parent, U.Content, 0, 0, 0, 0, 12, null, 1, 1)[
						Ext.Repeat(searchResults, b => X.BtnSliced("ui.area.light", () => {
							// Fetches full details by the row's id, then builds the preview from
							// the "alliance" child node of the reply.
							RpcLock.ClanInfo(b.Id, node => {
								Push(ClanPreview(node["alliance"]));
							});
						}, U.Parent, U.Content, 12, 12, 12, 12)[
							X.HDiv(U.Parent, null, 0, 0, 0, 0, 0)[
								X.Div(28, U.Content)[Crest.Tiny(b.Crest)],
								Spacer(8),
								X.Img("ui.marker.star"),
								Spacer(8),
								X.Div(40)[Txt.AccentLeft(b.Level)],
								X.Div(U.Parent)[Txt.AccentLeftEllipsis(L.Fixed(b.Title))],
								X.Img("clan.icon.member"),
								Spacer(8),
								X.Div(100)[Txt.AccentLeft(L.Fixed(b.MembersCount + "/" + ClanState.MaxMembers))],
								X.Div(28)[X.Img("clan.icon.lock", Ext.Bool(!b.Open))]
							]
						])
					]
				],
				X.HDiv(U.Parent)[
					Btn.TextInput(U.Parent, U.Parent, searchTerm, s => true, L.Fixed("_")),
					Btn.Green(L.Btn.Clan.Search, true, () => {
						RpcLock.ClanSearch(searchTerm.Get(), resp => {
							searchResults.Set(resp.SearchRows);
						});
					}, 164)
				]
			];
		}

		private IObj CreateClan() {
			// Reads only the first configured cost entry; the same amount is shown on the create
			// button and checked when it is pressed.
			var needGold = GameState.LibSettings.AllianceCreateCost[0].Amount;

			return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12, null, 1, 1)[
				Btn.TextInput(U.Parent, 52, _clanName, CheckName, L.Wnd.Clan.Pick.Name),
				X.HDiv(U.Parent, 270)[
					Area.Light(U.Parent, U.Parent)[
						X.VDiv(null, U.Parent, 0, 0, -6, 0, 0)[
							Txt.Accent(L.Wnd.Clan.Banner),
							X.Div(null, U.Parent)[Crest.Editable(_clanCrest)],
							Btn.Green(L.Btn.Change, true, () => {
								// The editor receives the current crest and the field's setter as
								// its callback, so a chosen crest writes straight back into
								// _clanCrest and the editable crest above.
								Push(CrestEditor(_clanCrest.Get(), _clanCrest.Set));
							}, 164)
						]
					],
					Area.Light(U.Parent, U.Parent)[
						X.VDiv(null, U.Parent, 0, 0, 0, 0, 0)[
							Txt.Accent(L.Wnd.Clan.Requirements.Short),
							FillSpacer(),
							X.HDiv(164)[
								Txt.AccentLeft(L.Wnd.Clan.Open, U.Parent),
								X.BtnSliced("ui.area.light", () => _open.Set(!_open.Get()), 28, 28)[
									X.Img("mission.marker.check", _open)
								]
							],
							Spacer(12),
							X.HDiv(164)[
								X.Img("res.playerlevel.tiny"),
								Txt.AccentLeft(_minLevel.CastToT(), U.Parent),
								X.Btn("clan.icon.edit", () => {
									// ChangeLevel receives the current value and the setter; the
									// label beside it follows _minLevel through CastToT.
									ChangeLevel(_minLevel.Get(), _minLevel.Set);
								})
							],
							FillSpacer()
						]
					]
				],
				X.BtnSliced("ui.area.light", () => {
						Keyboard.GetUserInput(_clanMotto.Get(), s => {
							// Input that fails CheckMotto is dropped without notice, and the
							// previous motto stays.
							if (CheckMotto(s)) {
								_clanMotto.Set(s);
							}
						});
					}, U.Parent, 96)[
					_clanMotto.MapNode(v => string.IsNullOrEmpty(v) ?
						Txt.NormalMultilineCenter(L.Wnd.Clan.Motto, U.Parent) :
						Txt.AccentMultilineCenter(L.Fixed(v), U.Parent))],
				Txt.AccentMultilineCenter(L.Wnd.Clan.Explanation, U.Parent, U.Parent),
				Btn.GreenWithCost(
					L.Btn.Clan.Create,
					_inputValid,
					() => {
						// Compares the amount held for type id 3 with the cost. Only if it covers
						// the cost is the form sent, with the crest as a decimal string; otherwise
						// MWindow.Lawka is called instead.
						if (GameState.OfTypeId(3).NumValue.Get() >= needGold) {
							RpcLock.ClanCreate(
								_clanName.Get(),
								_clanMotto.Get(),
								_open.Get(),
								_minLevel.Get(),
								_clanCrest.Get().ToString()
							);
						} else {
							MWindow.Lawka();
						}
					},
					() => MWindow.Notify(L.Wnd.Title.Error, L.Wnd.Clan.Wrong.Input),
					GameState.OfTypeId(3), needGold, 316
				)];
		}

		private IObj ClanPreview(JSONNode config) {
			var id = config["id"].AsInt;
			// The crest arrives as a string and is parsed with long.Parse, which throws if the
			// value is empty or not numeric.
			var crest = long.Parse(config["flag"].Value);
			var title = config["title"].Value;
			var motto = config["description"].Value;
			var open = config["open"].AsBool;
			var membersCount = config["membersCount"].AsInt;
			var score = config["score"].AsInt;
			var level = config["level"].AsInt;
			var needLevel = config["requirementLevel"].AsInt;
			// Side effect: replaces the shared clan member data with this clan's members, which
			// MembersList below presumably renders.
			GameState.ClanState.SetMembers(config["members"]);

			// Evaluated once when the preview is built. If MaxMembers were 50, a clan with 49
			// members and a player at level 10 against a requirement of 8 gives true. The callback
			// sets it to false after a request succeeds, which disables the button.
			var canJoin = new AVar<bool>(membersCount < ClanState.MaxMembers && GameState.OfTypeId(PermanentId.IdPlayerLevel).NumValue.Get() >= needLevel);

			return X.VDiv(U.Parent, U.Parent, 12, 12, 12, 12, 12, null, 1, 1)[
				X.HDiv(U.Parent, U.Content, 0, 0, 0, 0, 12, Anchor.MiddleTop)[
					X.Div(140)[Crest.Large(crest)],
					X.VDiv(U.Parent)[
						Txt.AccentLeft(L.Fixed(title), U.Parent),
						Area.Light(U.Parent, 54)[
							X.VDiv(U.Parent, null, 0, 0, 0, 0, 6)[
								X.HDiv(U.Parent, null, 0, 0, 0, 0, 0)[
									Txt.Accent(L.Wnd.Clan.Level),
									Spacer(8),
									X.Img("clan.icon.level"),
									Spacer(8),
									Txt.Accent(level),
									FillSpacer(),
									Txt.Accent(L.Wnd.Clan.Points),
									Spacer(8),
									X.Img("clan.icon.points"),
									Spacer(8),
									Txt.Accent(score)
								]
							]
						]
					]
				],
				X.HDiv(U.Parent, null, 0, 0, 0, 0, 0)[
					X.Img("clan.icon.member"),
					Spacer(6),
					Txt.AccentLeft(L.Fixed(membersCount + "/" + ClanState.MaxMembers), 100),
					Txt.Accent(L.Wnd.Clan.Open),
					Spacer(8),
					X.ImgSliced("ui.area.light", 28, 28, 12, 12, 12, 12)[
						open ? X.Img("mission.marker.check") : null],
					FillSpacer(),
					X.HDivFixed(null, null, 0, 0, 0, 0, 0, Anchor.RightBottom)[
						Btn.Green(
							open ? L.Btn.Clan.Join.Open : L.Btn.Clan.Join.Closed,
							canJoin,
							() => RpcLock.ClanRequestToClan(id, () => canJoin.Set(false)),
							200
						)]
				],
				X.HDiv(U.Parent, null, 0, 0, 0, 0, 0)[
					Txt.AccentLeft(L.Wnd.Clan.Requirements0, U.Parent),
					X.Img("res.playerlevel.tiny"),
					Spacer(8),
					Txt.Accent(needLevel)
				],
				X.ImgSliced("ui.area.light", U.Parent, 96, 12, 12, 12, 12)[
					Txt.NormalMultilineCenter(L.Fixed(motto), U.Parent, U.Content)
				],
				MembersList(id, crest, title)
			];
		}
	}
}
