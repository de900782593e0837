/*
 * One entry of a chanced reward amount, pairing an integer Chance with an integer Value read from
 * the config.
 */
using utils.SimpleJSON;

namespace library.amount.rewardAmount.chancedVariants {
public class ChancedVariants {
	public readonly int Chance;
	public readonly int Value;
	
	
	public ChancedVariants(JSONNode config) {
		Chance = config["chance"].AsInt;
		Value = config["value"].AsInt;
	}
}
}
