/*
 * Offers layout helpers: a full-width row padded by padX and anchored Middle by default, a square
 * spacer of fixed size, and a spacer that fills its parent.
 */
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;
using ui.q.raw.txt;

namespace ui.q.lego.windows
{
	public static class WinBlock
	{
		public static IObj Horizontal(double padX = 0, ui.q.types.Anchor alignment = null)
		{
			return X.HDiv(U.Parent, null, 0, 0, 0, 0, padX, alignment ?? ui.q.types.Anchor.Middle);
		}
		
		public static IObj Spacer(double value)
		{
			return X.Div(value, value);
		}
		
		public static IObj FillSpacer()
		{
			return X.Div(U.Parent, U.Parent);
		}
	}
}
