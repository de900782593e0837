/*
 * Builds the bottom navigation bar as one nested element tree. A footer back image holds a
 * horizontal row of window buttons, plus settings, chat and mail buttons pinned to its top
 * corners. Most buttons carry a marker image bound to a game-state marker. The fifth row button
 * depends on kind, so the bar is rebuilt through MFooter.Navigation whenever the player moves
 * between village and map.
 */
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.q.types;
using ui.q.lego.windows;
using UnityEngine;
using ui.x.support;
using ui.managers;
using tutor.tag;
using state;
using system.localization;

namespace ui.layout
{
	public static class NavigationUi
	{
		/// <summary>
		/// kind only decides the fifth row button; every other element is the same in both states.
		/// </summary>
		public static IObj NavPanel(NavigationKind kind)
		{
			return X.Div(U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 10000)[
				X.ImgSlicedFixed("ui.marginal.footer.back", U.Parent, null, 0, 0, 0, 0, Anchor.MiddleBottom)[
					X.HDiv(U.Parent, U.Parent, 0, 0, 0, 0, 22)[
						TagStorage.Tag(X.Btn("ui.nav.team", MWindow.Team), "team")[
							X.ImgFixed("ui.marker.exclaim", GameState.MarkerManager.HeroMarker,
								anchorMax: Anchor.RightTop),
							X.ImgFixed("ui.area.button",
									anchorMax: Anchor.MiddleBottom, y: -8)
								[ Txt.SmallerLight(L.Nav.Team) ]
						],
						TagStorage.Tag(X.Btn("ui.nav.quests", MWindow.DailyQuests), "quests")[
							X.ImgFixed("ui.marker.new", GameState.MarkerManager.QuestsNewMarker,
								anchorMax: Anchor.RightTop, zOfs: 2),
							X.ImgFixed("ui.marker.exclaim", GameState.MarkerManager.QuestsReadyMarker,
								anchorMax: Anchor.RightTop, zOfs: 3),
							X.ImgFixed("ui.area.button",
									anchorMax: Anchor.MiddleBottom, y: -8)
								[ Txt.SmallerLight(L.Nav.Quests) ]
						],
						X.Btn("ui.nav.shiplog", MWindow.Ratings)[
							X.ImgFixed("ui.marker.exclaim", GameState.MarkerManager.MenuJournalMarker,
								anchorMax: Anchor.RightTop),
							X.ImgFixed("ui.area.button",
									anchorMax: Anchor.MiddleBottom, y: -8)
								[ Txt.SmallerLight(L.Nav.Journal) ]
						],
						X.Btn("ui.nav.clan", () =>
							{
								// Clears every open window first so the clan window opens alone
								// rather than stacked over whatever was showing.
								MWindow.PopAll();
								MWindow.Clan();
							})[
							X.ImgFixed("ui.marker.exclaim", Gs.ClanHelp.Marker,
								anchorMax: Anchor.RightTop),
							X.ImgFixed("ui.area.button",
									anchorMax: Anchor.MiddleBottom, y: -8)
								[ Txt.SmallerLight(L.Nav.Clans) ]
						],
						// WORLD MAP OR BACK TO VILLAGE
						kind == NavigationKind.InVillage
							? TagStorage.Tag(X.Btn("ui.nav.map", () =>
								{
									// Switches the main view to the stage map, closes windows,
									// then rebuilds the footer with InMap so this button turns
									// into the village button; rebuilding with InVillage here
									// would leave the map button showing on the map.
									MMain.StageMap();
									MWindow.PopAll();
									MFooter.Navigation(NavigationKind.InMap);
								}
							), "map")[
								X.ImgFixed("ui.area.button",
										anchorMax: Anchor.MiddleBottom, y: -8)
									[ Txt.SmallerLight(L.Nav.Map) ]
							]
							: TagStorage.Tag(X.Btn("ui.nav.ship", () =>
								{
									// Mirror of the map branch: returns to the village, closes
									// windows and rebuilds the footer with InVillage so the map
									// button comes back.
									MMain.Village();
									MWindow.PopAll();
									MFooter.Navigation(NavigationKind.InVillage);
								}
							), "village")[
								X.ImgFixed("ui.area.button",
										anchorMax: Anchor.MiddleBottom, y: -8)
									[ Txt.SmallerLight(L.Nav.Village) ]
							]
					],
					X.BtnFixed("ui.settings.gear.small", MWindow.Config,
						null, null,
						Anchor.RightTop,
						x: 12,
						y: -20
					),
					X.BtnFixed("ui.chat.icon", MWindow.Chat,
						null, null,
						Anchor.LeftTop,
						x: 12,
						y: -20
					)[
						X.ImgFixed("ui.chat.marker", GameState.ChatState.Marker,
							anchorMax: Anchor.RightTop,
							x: -4,
							y: -4)
					],
					X.BtnFixed("ui.chat.mail", MWindow.Mail,
						null, null,
						Anchor.LeftTop,
						x: 68,
						y: -20
					)[
						X.ImgFixed("ui.chat.marker", Gs.ClanMailState.Marker,
							anchorMax: Anchor.RightTop,
							x: -4,
							y: -4)
					]
				]
			];
		}
	}
}
