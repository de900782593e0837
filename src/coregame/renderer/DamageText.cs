/*
 * Builds floating combat text as maneuver chains: a dodge label that grows and fades at the tile,
 * or a damage or heal number that rises and fades above it. Each chain first adds the label, then
 * runs its effects in parallel, and destroys the label when the motion ends.
 */
using coregame.engine.support;
using coregame.engine.tile;
using coregame.renderer.maneuver;
using system.localization;
using system.sound;
using ui.x;
using ui.x.iface;

namespace coregame.renderer {
	public static class DamageText {
		private const double Duration = 0.7;
		private const int Dy = 50;

		public static Chainable Damage(IObj parent, Damage damage, Tile tile) {
			// Zero damage without a dodge shows nothing; returning the empty maneuver keeps the
			// result chainable.
			if (damage.Value == 0 && !damage.IsDodge) return M.Empty();

			if (damage.IsDodge) {
				var dd = Txt.CoreDodge(
					text: L.Coregame.Dodge,
					x: tile.X * Conf.TileSize,
					y: tile.Y * Conf.TileSize
				);
				return M.Create(parent, dd)
					.Fork(M.Lambda(() => Audio.CoreEffect("dodge")))
					.Fork(M.Fade(dd, 0, Duration, Easing.Squared))
					.Fork(
						M.Scale(dd, 1, 2, Duration)
							.Then(M.Destroy(dd))
					);
			}

			// Numbers start Dy pixels above the tile origin. For tile (3, 2) that is x = 432, y =
			// 288 - 50 = 238, and the move below lifts the number 100 more, to 138.
			var taked = damage.IsCrit
				? Txt.CoreCritDamage((L)damage.Value, tile.X * Conf.TileSize, tile.Y * Conf.TileSize - Dy)
				: Txt.CoreDamage((L)damage.Value, tile.X * Conf.TileSize, tile.Y * Conf.TileSize - Dy);

			return M.Create(parent, taked)
				.Fork(M.Lambda(() => Audio.CoreEffect("dodge")))
				.Fork(M.Fade(taked, 0, Duration, Easing.Squared))
				.Fork(
					M.Move(taked, tile.X * Conf.TileSize, tile.Y * Conf.TileSize - 100 - Dy, Duration)
						.Then(M.Destroy(taked))
				);
		}

		public static Chainable Heal(IObj parent, int value, Tile tile) {
			var heal = Txt.CoreHealth(
				(L)value,
				tile.X * Conf.TileSize,
				tile.Y * Conf.TileSize - Dy
			);

			return M.Create(parent, heal)
				.Fork(M.Fade(heal, 0, Duration))
				.Fork(
					M.Move(heal, tile.X * Conf.TileSize, tile.Y * Conf.TileSize - 100 - Dy, Duration)
						.Then(M.Destroy(heal))
				);
		}
	}
}
