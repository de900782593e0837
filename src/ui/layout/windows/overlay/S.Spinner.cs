/*
 * Shows the overlay shade with a wait message and a wheel turned on each ticker tick; Stop only
 * removes the handler, so Destroy is still needed to clear the shade.
 */
using ui.q.types;
using ui.scene;
using ui.x;
using ui.x.iface;
using ui.x.support;
using UnityEngine;
using static ui.x.prop.Ext;

namespace ui.layout.windows.overlay
{
	public class Spinner : Overlay
	{
		private IImg _wheel;
		private double _angle;

		public override void Show()
		{
			Root = X.BtnSliced(
				"ui.shade.black50", delegate {},
				U.Parent, U.Parent,
				0, 0, 0, 0, null, 1, 1, 1, 100_000
			)[
				_wheel = X.Img("ui.spinner"),
				X.DivFixed(
					null, null, Anchor.Middle,
					0, 62, 0, 0, 0, 0, 1, 0.6
				)[
					Txt.SpinnerText(system.localization.L.Spinner.Wait)
				]
			];
			UiRoot.Add(Root);
			Ticker.OnTick += Rotator;
		}

		public void Stop()
		{
			Ticker.OnTick -= Rotator;
		}

		private void Rotator()
		{
			// The angle is computed from the clock, not accumulated: at 2 s it is 300.
			_angle = 150 * Time.time;
			_wheel.Angle = _angle;
		}
	}
}
