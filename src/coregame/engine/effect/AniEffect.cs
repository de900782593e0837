/*
 * UI effect holding only an animation asset key.
 */
using utils.lang;

namespace coregame.engine.effect {
	public class AniEffect : UiEffect {
		public readonly string AssetKey;
		public AniEffect(string assetKey) {
			AssetKey = assetKey;
		}
	}
}
