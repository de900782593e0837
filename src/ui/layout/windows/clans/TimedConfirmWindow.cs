/*
 * Shows a warning popup whose Yes button stays locked through a countdown and then runs the
 * supplied action when pressed. The countdown is derived from the server clock value captured at
 * construction, so rebuilding the content does not restart it.
 */
using System;
using system.localization;
using ui.layout.windows.basic;
using ui.managers;
using ui.q.lego.alias;
using ui.q.types;
using ui.scene;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;

namespace ui.layout.windows.clans {
	public class TimedConfirmWindow : SimplePopupBase {
		private const int Timeout = 10;

		private readonly L _message;
		private readonly Action _handler;
		private Prop<int> _timer;

		public TimedConfirmWindow(L message, Action handler) : base(false, false) {
			_message = message;
			_handler = handler;
			var now = Ticker.ServerClock.Get();
			// Counts down from Timeout. If opened at clock 1000, it reads 6 at 1004 and 0 at 1010,
			// and goes negative after that.
			_timer = Ticker.ServerClock.Map(c => now + Timeout - c);
		}

		protected override IObj ContentPane() {
			// Both Yes variants depend on this flag: the live button shows once the timer reaches
			// zero or below, and the dark locked copy with the countdown shows until then.
			var isTimeout = _timer.Map(v => v <= 0);

			return X.VDiv(U.Parent, U.Content, 12, 12, 12, 12, 12)[
				Txt.AccentMultilineCenter(_message, U.Parent),
				X.HDiv()[
					X.Div()[
						X.BtnSliced("ui.btn.blue", isTimeout, () => {
							// Only this unlocked button calls the handler, after popping the
							// window; Cancel pops without calling it.
							MWindow.Pop();
							_handler();
						}, 160, null, 0, 0, 0, 4, null, 1, 1, 1, 1, null, true)[Txt.BtnBlue(L.Btn.Yes)],
						X.ImgSliced("ui.btn.dark", isTimeout.Not(), 160, null, 0, 0, 0, 4)[
							Txt.BtnDisabled(L.Btn.Yes),
							X.ImgSlicedFixed("village.ui.frame", 104, null, 32, 0, 0, 2, null, -80, 2)[
								X.ImgFixed("ui.lock.small", null, null, 0, 0, 0, 0, Anchor.LeftMiddle, null, 10),
								Txt.AhoyAccent(_timer.CastToT())
							]
						]
					],
					Btn.AlwaysGreen(L.Btn.Clan.Cancel, MWindow.Pop, 160)
				]
			];
		}

		protected override L Title() {
			return L.Wnd.Title.Warning;
		}

		protected override U Width() {
			return 504;
		}

		protected override U Height() {
			return U.Content;
		}

		protected override Prop<bool> CloseButton() {
			// No close button, so Cancel is the only way to dismiss the popup without confirming.
			return Ext.False;
		}
	}
}
