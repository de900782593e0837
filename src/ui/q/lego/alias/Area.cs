/*
 * Builds sliced-image areas from "ui.area.dark" and "ui.area.light", passing 12 four times to
 * X.ImgSliced, with width defaulting to U.Parent and height to U.Content when null.
 */
using System.Runtime.CompilerServices;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.support;

namespace ui.q.lego.alias
{
	public static class Area
	{
		public static IObj Dark(U width = null, U height = null)
		{
			return X.ImgSliced(
				"ui.area.dark",
				width ?? U.Parent, height ?? U.Content,
				12,
				12,
				12,
				12,
				null,
				1,
				1
			);
		}

		public static IObj Light(ui.x.prop.Prop<bool> show, U width = null, U height = null)
		{
			return X.ImgSliced(
				"ui.area.light",
				show, width ?? U.Parent, height ?? U.Content,
				12, 12, 12, 12
			);
		}

		/// <summary>
		/// A call such as Light(null) fits both overloads; this priority makes it bind here rather
		/// than to the one taking show.
		/// </summary>
		[OverloadResolutionPriority(1)]
		public static IObj Light(U width = null, U height = null)
		{
			return X.ImgSliced(
				"ui.area.light",
				width ?? U.Parent, height ?? U.Content,
				12, 12, 12, 12
			);
		}
	}
}
