/*
 * Builds the village screen. A static pane holds sea and sky tiles, a collapsible menu of the
 * current ship's collections, the ship built from layered collection images with level buttons, an
 * upgrade button and a foam strip. A scroll layer is added to that pane last. Its inner div is
 * twice the screen width, and the watch kept in the static Parallax field reads that div's screen
 * X to shift the landscape, ship and foam by different amounts. ClearParallax tears that watch
 * down.
 */
using System.Linq;
using state;
using state.items;
using ui.managers;
using ui.q.types;
using ui.resolution;
using UnityEngine;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using tutor.tag;
using system.localization;

namespace ui.layout{
    public static class VillageUi{
		/// <summary>
		/// Holds only the watch from the most recent VillagePane call; each new call overwrites it.
		/// </summary>
		static AWatch<double> Parallax;

		/// <summary>
		/// Unwatch runs before Destroy, and nulling the field makes any further call do nothing.
		/// </summary>
		public static void ClearParallax(){
			if (Parallax != null){
				Parallax.Unwatch();
				Parallax.Destroy();
				Parallax = null;
			}
		}

        public static IObj VillagePane(){
			var ship = GameState.OfTypeId<SCollection>(PermanentId.IdShip);
			var shipLevel = ship.NumValue.Get();
			// Collections whose ShipLevel equals the ship's current value supply the layered ship
			// images, each drawn at its own ZIndex.
			var activeCols = GameState.ListAll<SCollection>().Where(c => c.LibItem.ShipLevel == shipLevel).ToList();
			// Expects a Levels entry for the current ship level, because both the ship offset and
			// the parallax watch read its Pos.
			var shipPos = ship.LibItem.Levels.Find(l => l.Level == shipLevel);
			IObj backImg, shipImg, foamImg, scrollDiv;

			// The ship div lists the layered images first. It then has one level button per
			// current-ship collection, placed at that collection's first Levels entry Pos and
			// opening its collection window. The upgrade button opens the ship window.
			var pane = 
				X.Div(U.Parent, U.Parent, 0, 0, 0, 0)[
					X.ImgTiledFixed("village.clr.sea",U.Parent,360,Anchor.MiddleBottom,0,0,0, 0),
					X.ImgTiledFixed("village.clr.sky",U.Parent,480,Anchor.MiddleTop,0,0,0, 0),
					ShipPartsMenu(shipLevel),
					X.ImgSlicedFixed("village.back", U.Parent, U.Default, 0, 0, 0, 0, null, 0, -16, 1, 1, 1)[
						backImg = X.ImgFixed("village.landscape"),
						shipImg = X.DivFixed(xpad:shipPos.Pos.X,ypad:shipPos.Pos.Y,z:2)[
							activeCols.Select(p => X.ImgFixed(p.AssetKeyLarge, z:p.LibItem.ZIndex)).ToArray<IObj>().Concat(
							SCollection.ListForCurrentShip().Select(p => X.BtnFixed("village.ui.lvl",()=>MWindow.Collection(p),null,null,null,p.LibItem.Levels[0].Pos.X,p.LibItem.Levels[0].Pos.Y,1,20)[
								Txt.SkillAmount(p.ValueFormatted)
							]))
							.ToArray()
						]
					],

					X.BtnSlicedFixed("village.ui.upgrade", () => MWindow.Ship(),Anchor.MiddleBottom,0,200, null, null, 0, 0, 0, 0, null, 1, 1, 1, 21, null, true).Tag("main_button")[
						Txt.BtnGreen(L.Btn.Ship.Upgrade)
					],
					foamImg = X.ImgTiledFixed("village.foam", 1640, ypad:548, z:21)
				];

			// The scroll box is one screen wide and its content two screens wide, so scrolling
			// changes scrollDiv's ScreenX, which the parallax watch reads.
			var scroll =
				X.Div(U.Parent, U.Parent, 0, 0, 0, 0)[
					X.ScrollBox((U)Ui.ScreenWidth, U.Parent, Anchor.Middle)[
						scrollDiv = X.Div((U)(Ui.ScreenWidth * 2d), U.Parent, 0, 0, 0, 0)
					]
				];

			Parallax = AWatch<double>.Watch(()=>{
				var period = 176;
				var periodScale = 3d;
				var frac = Time.time / periodScale;
				// Makes a sawtooth with a 3-second period. At Time.time 3.75, 3.75 / 3 = 1.25,
				// whose fraction 0.25 minus 0.5 gives -0.25, so pos = 176 * -0.25 = -44. Pos
				// climbs from -88 toward 88 and then jumps back.
				frac = frac - (int)frac - 0.5d;
				var pos = period*frac;
				var scrollX = scrollDiv.ScreenX;
				// The landscape moves 0.1 of the scroll offset, the ship 0.6 on top of its level
				// offset, and the foam 0.8 plus the drifting pos.
				shipImg.X = shipPos.Pos.X + scrollX * 0.6d;
				backImg.X = scrollX * 0.1d;
				foamImg.X = scrollX * 0.8d + pos;
				return 0d;
			});

			pane.Add(scroll);
			return pane;
        }

		/// <summary>
		/// A header button flips expanded, which picks the visible arrow and shows or hides the
		/// list of collection buttons below it.
		/// </summary>
		private static IObj ShipPartsMenu(int shipLevel){
			var expanded = new AVar<bool>(false);
			var activeCols = SCollection.ListForCurrentShip().ToList();

			// Folds each collection's CanUpgrade into one flag for the header's exclaim marker:
			// true when any entry is true, false for an empty list.
			var upgradeMarker = AList<bool>
				.Of(activeCols.Select(p => p.LevelInfo.CanUpgrade).ToList())
				.Map(l => l.Any(v => v));

			// In each row the exclaim and max markers share the right-top spot, and the max marker
			// sits one z step higher.
			return
				X.DivFixed(xpad: 20,ypad: 120, crossAnchor:Anchor.LeftTop, z:20)[
					X.VDiv(gap:12)[
						X.BtnSliced("village.ui.frame",()=>expanded.Set(!expanded.Get()),244)[
							X.HDiv(U.Parent,pad: 18,send: 4,anchor: Anchor.LeftMiddle)[
								X.Img("village.ui.arrow",expanded),
								X.Img("village.ui.arrow",expanded.Not(),rot: 180),
								X.Div(U.Parent, xpad: 22, anchor:Anchor.LeftMiddle)[
									Txt.AhoyAccent(L.Item.Ship.Name(shipLevel))
								]
							],
							X.ImgFixed("ui.marker.exclaim", upgradeMarker, crossAnchor: Anchor.RightTop, xpad: 20, z: 4)
						],
						X.VDiv(expanded,U.Parent,gap:12)[
							activeCols.Select(c=>
								X.BtnSliced("village.ui.frame",()=>MWindow.Collection(c),U.Parent)[
									X.HDiv(U.Parent,send: 4)[
										X.Div(40,xpad: 8)[ Txt.SkillAmount(c.ValueFormatted) ],
										X.Div(U.Parent,xpad: 12,anchor: Anchor.LeftMiddle)[ Txt.AhoyAccent(c.Name()) ]
									],
									X.ImgFixed("ui.marker.exclaim", c.LevelInfo.IsNextLevelRejected.Not(), crossAnchor: Anchor.RightTop, xpad: 20, z: 4),
									X.ImgFixed("ui.marker.max", c.LevelInfo.IsMaxLevel, crossAnchor: Anchor.RightTop, xpad: 20, z: 5)
								]
							).ToArray()
						]
					]
				];
		}

		/// <summary>
		/// Builds a button tagged collection_ plus TypeId, with a level bar showing the name, the
		/// level value and an exclaim marker. MapAction on the library item then sets the button's
		/// X and Y from that item's Pos.
		/// </summary>
		private static IObj DrawCollection(SCollection item){
			var level = item.NumValue;
			var btn = X.BtnFixed(item.AssetKeyLarge,()=>MWindow.Collection(item),null,null,Anchor.MiddleBottom,z:10).Tag("collection_" + item.TypeId)[
				X.DivFixed(0,0,Anchor.MiddleBottom)[
					X.ImgSlicedFixed("village.level_bar",U.Content,null,40,10,0,6,Anchor.MiddleTop,0,0,1,1,1)[
						Txt.SmallerLight(item.Name()),
						X.DivFixed(32,null,Anchor.LeftMiddle,0,0,0,0,0,4)[Txt.SmallerLight(level.CastToT())],
						X.ImgFixed("ui.marker.exclaim",item.LevelInfo.IsNextLevelRejected.Not(),crossAnchor:Anchor.LeftTop,z:3)
					]
				]
			];

			item.LevelInfo.LibItem.MapAction(libItem => {
				btn.X = libItem.Pos.X;
				btn.Y = libItem.Pos.Y;
			});

			return btn;
		}

    }
}
