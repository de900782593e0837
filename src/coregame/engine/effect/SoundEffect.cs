/*
 * A fixed set of sound effects, each a shared static instance keyed by a sound name. The
 * constructor is private, so a new sound is added only as another field here. Q.Sound hands one to
 * the renderer with no tile.
 */
using utils.lang;

namespace coregame.engine.effect {
	using utils;

	public class SoundEffect : UiEffect {

		public readonly string SoundKey;

		private SoundEffect(string soundKey) {
			SoundKey = soundKey;
		}

		public static SoundEffect Armor = new SoundEffect("armor");
		public static SoundEffect Crit = new SoundEffect("crit");
		public static SoundEffect Dodge = new SoundEffect("dodge");
		public static SoundEffect Grab = new SoundEffect("grab");
		public static SoundEffect Gun = new SoundEffect("gun");
		public static SoundEffect Heal = new SoundEffect("heal");
		public static SoundEffect Mine = new SoundEffect("mine");
		public static SoundEffect Napalm = new SoundEffect("napalm");
		public static SoundEffect Push = new SoundEffect("push");
		public static SoundEffect Stun = new SoundEffect("stun");
		public static SoundEffect Sword = new SoundEffect("sword");
	}
}
