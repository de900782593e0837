/*
 * A fixed set of attack types, each a shared instance holding an animation key; Default holds an
 * empty key. FromString lowercases its input and maps only slash, bullet and ball, so the other
 * types are reached only through their fields. Any other string throws.
 */
namespace coregame.engine.mapobject {
	public class AttackType {

		public static AttackType Default = new AttackType(string.Empty);

		public static AttackType Slash = new AttackType("ani.slash");

		public static AttackType Bullet = new AttackType("ani.bulletfly");

		public static AttackType Ball = new AttackType("ani.bullet");

		public static AttackType Sniper = new AttackType("ani.snipershot");

		public static AttackType Tripleshot = new AttackType("ani.volleyshot");

		public static AttackType Lightning = new AttackType("ani.lightning");

		public readonly string Animation;

		private AttackType(string animation) {
			Animation = animation;
		}

		public static AttackType FromString(string type) {

			type = type.ToLower();

			if (type == "slash") return Slash;
			if (type == "bullet") return Bullet;
			if (type == "ball") return Ball;

			throw new System.InvalidOperationException("Unknown attack type : " + type);
		}
	}
}
