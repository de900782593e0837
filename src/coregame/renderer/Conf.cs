/*
 * Shared rendering constants: the pixel size of one tile, which turns tile coordinates into
 * positions, plus animation durations and frame rates for field effects.
 */
namespace coregame.renderer {
	public static class Conf {
		public static readonly bool ShowTypeId;
		public static readonly int TileSize = 144;

		public static class Duration {
			public const double HeroMove = 0.22;
			public const double OpenFog = 0.1;
			public const double SpawnField = 0.3;
			public const double EnemyMove = 0.2;
			public const double Attack = 0.25;
		}

		public const double HealFps = 12;
		public const double BlastFps = 12;
		public const double DefaultFps = 12;
	}
}
