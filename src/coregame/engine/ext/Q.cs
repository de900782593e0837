/*
 * Static helpers that build Chainable steps by calling one renderer stored through SetRenderer.
 * Every helper reads that shared field, so SetRenderer must run before any other call.
 */
using coregame.engine.effect;
using coregame.engine.support;
using coregame.engine.tile;

namespace coregame.engine.ext {
	using utils;

	public static class Q {

		private static IRenderer _renderer;

		public static void SetRenderer(IRenderer renderer) {
			_renderer = renderer;
		}

		public static Chainable EmptyChainable() {
			return _renderer.Empty();
		}

		/// <summary>
		/// Each read asks the renderer for a fresh empty step.
		/// </summary>
		public static Chainable Null {
			get { return EmptyChainable(); }
		}

		public static Chainable RemoveFog(Tile tile) {
			return _renderer.RemoveFog(tile);
		}

		public static Chainable Sound(SoundEffect effect) {
			return _renderer.ShowEffect(effect, null);
		}

		public static Chainable Ani(string aniKey, Tile location) {
			return _renderer.ShowEffect(new AniEffect(aniKey), location);
		}

		/// <summary>
		/// Damage text is built with both boolean flags of Damage set to false.
		/// </summary>
		public static Chainable Damage(int value, Tile location) {
			return _renderer.ShowEffect(new DamageTextEffect(new Damage(value, false, false)), location);
		}
	}
}
