/*
 * Abstract base for celebration popups. The constructor plays the congratulation sound and passes
 * true, false to Popup. MakeContent wraps AhoyContent in a reward pane and adds an ahoy animation
 * titled by Title, an anchor animation below, and a tape holding TapeValue. Subclasses supply
 * those three parts.
 */
using ui.managers;
using ui.x;
using ui.x.iface;
using ui.x.support;
using ui.q.types;
using system.localization;
using system.sound;

namespace ui.layout.windows.ahoy{
    public abstract class Ahoy : Popup {
		protected override IObj MakeContent(){
			return X.Div(518, U.Content)[
				X.ImgSliced("ui.wnd.reward.pane", U.Parent, U.Content, 12, 12, 176, 14)[
					AhoyContent()
				],

				X.DivFixed(0,0,Anchor.MiddleTop,0,30,z: 4)[
					X.AniFixed("ani.ahoy", AniConfig.LoopAndWait, Anchor.Middle, 0, 0, -1),
					X.DivFixed(ypad: 42)[
						Txt.AhoyVictory(Title())
					]
				],
				X.DivFixed(0,0,Anchor.MiddleBottom,z: 4)[
					X.AniFixed("ani.anchor", AniConfig.LoopAndWait,yd: 64)
				],
				X.ImgFixed("ui.wnd.reward.tape",crossAnchor:Anchor.MiddleTop,ypad:122,z:10)[
					TapeValue()
				]
			];
		}
		
		protected Ahoy() : base(true,false){
			Audio.Congrat();
		}
		protected abstract L Title();
		protected abstract IObj TapeValue();
		protected abstract IObj AhoyContent();
	}
}
