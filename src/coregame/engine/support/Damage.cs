/*
 * Immutable result of one hit: its amount plus crit and dodge flags.
 */
namespace coregame.engine.support {
public class Damage {
	public readonly bool IsCrit;
	public readonly bool IsDodge;
	public readonly int Value;

	public Damage(int value, bool isCrit, bool isDodge) {
		Value = value;
		IsCrit = isCrit;
		IsDodge = isDodge;
	}
}
}
