/*
 * Static factories for field visuals. They place images, divs and animations on the tile grid by
 * multiplying tile coordinates by Conf.TileSize, and they wrap the text styles used on the field.
 * Each helper only builds an element; adding it to a parent, for example through M.Create, is up
 * to the caller.
 */
using system.localization;
using ui.q.types;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;

namespace coregame.renderer {
	public static class C {
		/// <summary>
		/// Base z-index of what the reward controller puts on the pane, at the controls layer so it
		/// shows above the field.
		/// </summary>
		public const int PaneZ = Z.Controls;

		/// <summary>
		/// Fractional tiles are allowed: x = 2.5 gives left 2.5 * 144 = 360.
		/// </summary>
		public static IObj DivTiled(double x, double y) {
			return X.DivFixed(
				left: x * Conf.TileSize,
				top: y * Conf.TileSize
			);
		}

		/// <summary>
		/// Unlike DivTiled, this casts the pixel offsets to U and nests any given children inside
		/// the image before returning it.
		/// </summary>
		public static IImg ImgTiled(string assetKey, double x, double y, int zIndex, params IObj[] children) {
			var img = X.ImgFixed(
				assetKey: assetKey,
				left: (U)(x * Conf.TileSize),
				top: (U)(y * Conf.TileSize),
				zIndex: zIndex
			);
			img.Add(children);
			return img;
		}

		public static IObj ImgAnchored(string assetKey, Anchor anchor, int zIndex) {
			return X.ImgFixed(
				assetKey: assetKey,
				anchorSelf: anchor,
				zIndex: zIndex
			);
		}

		public static IObj AttrText(Prop<L> text, int zIndex) {
			return Txt.CoreAttr(
				text: text,
				zIndex: zIndex
			);
		}

		public static IObj TypeIdText(string text, int zIndex) {
			return Txt.CoreDamage(
				text: L.Fixed(text),
				x: 0,
				y: 0,
				zIndex: zIndex
			);
		}

		/// <summary>
		/// Plays once (SingleLoop) at a fixed z-index of 1400, which AniInfinite and AniLoopAndWait
		/// only use as a default. The position is given in tiles, not pixels.
		/// </summary>
		public static IObj Ani(string assetKey, double fps, double tileX, double tileY) {
			return X.AniFixed(
				assetKey: assetKey,
				aniConfig: new AniConfig(fps, mode: AniMode.SingleLoop),
				left: tileX * Conf.TileSize,
				top: tileY * Conf.TileSize,
				zIndex: 1400
			);
		}

		public static IObj AniInfinite(string assetKey, double fps, double x, double y, int z = 1400) {
			return X.AniFixed(
				assetKey: assetKey,
				aniConfig: new AniConfig(fps, mode: AniMode.Infinite),
				left: x * Conf.TileSize,
				top: y * Conf.TileSize,
				zIndex: z
			);
		}

		public static IObj AniLoopAndWait(string assetKey, double fps, double x, double y, int z = 1400) {
			return X.AniFixed(
				assetKey: assetKey,
				aniConfig: new AniConfig(fps, mode: AniMode.SingleLoopWait),
				left: x * Conf.TileSize,
				top: y * Conf.TileSize,
				zIndex: z
			);
		}
	}
}
