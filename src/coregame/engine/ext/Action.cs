using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;

namespace coregame.engine.ext {
	using utils;

	public static class Action {

		/// <summary>
		/// Removes fog in a square or circle of the given radius and shows the objects on each
		/// newly opened tile. Radius 0 (the default) opens only the location itself.
		/// </summary>
		public static Chainable OpenMap(Tile location, int radius = 0, bool square = true) {
			CQuery<MapObject> query = square ? location.Qu.Square(radius) : location.Qu.Circle(radius);

			Chainable result = Q.Null;

			query.ForEachTile(t => {
				// Tiles already open add nothing, so repeated calls do not replay reveals.
				if (!t.FogOfWar) return;

				result = result.Fork(t.RemoveFog());

				result = result.ForkAll(t.Qu.Select(obj => obj.Show(Context.Instance)));
			});

			return result;
		}

		public static Chainable DamageEnemy(this Enemy enemy, int damage) {
			// Clamps damage to remaining health, so with 3 health a 10 damage hit shows and
			// subtracts 3.
			if (damage > enemy.Health) damage = enemy.Health;

			return
				enemy.IncreaseHp(-damage, Context.Instance)
					.Then(Q.Damage(damage, enemy.Location));
		}

	}
}
