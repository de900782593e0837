/*
 * Popup for a failed craft. The constructor stores the broken count and plays the defeat sound.
 * MakeContent shows a failure tape, the broken count, an Okay button that pops the window, and the
 * defeat and anchor animations. It extends Popup directly with false, false instead of going
 * through Ahoy.
 */
using ui.managers;
using ui.x;
using ui.x.iface;
using ui.x.support;
using ui.q.lego.alias;
using ui.q.types;
using system.localization;
using system.sound;

namespace ui.layout.windows.ahoy{
	public class AhoyCraftFailed : Popup {
    	readonly int _broken;

		public AhoyCraftFailed(int broken) : base(false,false){
			_broken = broken;
			Audio.Defeat();
		}

		protected override IObj MakeContent(){
			return X.Div(520)[
				X.ImgSliced("ui.wnd.reward.pane", U.Parent, U.Content, 12, 12, 118, 14)[
					X.VDiv(U.Parent, null, 12, 12, 0, 12, 12)[
						X.Img("ui.wnd.reward.tape")[
							Txt.AhoyYellow(L.Wnd.Equip.Failure)
						],
						Area.Dark()[
							X.HDiv(U.Parent,gap: 8)[
								Txt.AhoyAccent(L.Wnd.Equip.Broken),
								Txt.AhoyAccent(_broken)
							]
						],
						Btn.AlwaysGreen(L.Btn.Equip.Okay,()=>MWindow.Pop(),w: 168)
					]
				],

				X.DivFixed(0,0,Anchor.MiddleTop,0,60,z: 4)[
					X.AniFixed("ani.defeat", AniConfig.LoopAndWait, Anchor.Middle, 0, -124, -1),
					X.DivFixed(ypad: 10)[
						Txt.AhoyDefeat(L.Wnd.Title.Ahoy.Forge.Failure)
					]
				],
				X.DivFixed(0,0,Anchor.MiddleBottom,z: 4)[
					X.AniFixed("ani.anchor", AniConfig.LoopAndWait,yd: 64)
				]
			];
		}
	}
}
