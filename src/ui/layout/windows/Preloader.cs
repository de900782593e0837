/*
 * Builds the splash-screen pane: a progress bar, a percentage and a message line stacked near the
 * bottom, all bound to the given props, plus the application version below them.
 */
using System;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using static ui.x.prop.Ext;

namespace ui.layout.windows
{
	public static class Preloader
	{
		public static IObj Pane(Prop<double> progress, Prop<system.localization.L> message)
		{
			// The percentage rounds progress * 100 to four decimals and then truncates, so 0.4567
			// becomes 45.67 and shows 45%.
			return X.ImgSlicedFixed(
				                   "splash.screen")[
				X.VDivFixed(
					null, null, 0, 0, 0, 0, 20,
					Anchor.MiddleBottom, 0, 120
				)[
					X.MiniPreloaderBar(292, progress),
					Txt.Preloader(Ext.Map(progress, (Func<double, system.localization.L>) (v => system.localization.L.Fixed((int) Math.Round(v * 100, 4) + "%"))), 20),
					Txt.PreloaderSmall(
						Ext.Map(message, (Func<system.localization.L, system.localization.L>) (v => v)), 20
					)],
				X.DivFixed(
					null, null, Anchor.MiddleBottom, 0, 0, 0, 0, 0, 20
				)[Txt.Version(system.localization.L.Fixed(Application.version))]];
		}
	}
}
