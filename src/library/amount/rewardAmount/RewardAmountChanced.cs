/*
 * Reads a chanced reward amount: each element of the "variants" array becomes a ChancedVariants
 * holding an integer chance and value, kept in Variants in array order, while the base constructor
 * records Type.
 */
using library.amount.rewardAmount.chancedVariants;
using utils.SimpleJSON;
using System.Collections.Generic;

namespace library.amount.rewardAmount {
public class RewardAmountChanced : RewardAmount {
	public readonly List<ChancedVariants> Variants;
	
	
	public RewardAmountChanced(JSONNode config) : base(config) {
		Variants = new List<ChancedVariants>();
		JSONArray variantsJSON = config["variants"].AsArray;
		foreach (JSONNode configJSON in variantsJSON) {
			ChancedVariants variant = new ChancedVariants(configJSON);
			if (variant != null) {
				Variants.Add(variant);
			}
		}
	}

	public override RewardAmountType GetRewardAmountType() {
		return RewardAmountType.Chanced;
	}
}
}
