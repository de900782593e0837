/*
 * One reward granted by a daily bonus reward entry: an integer type id and an integer amount.
 */
using utils.SimpleJSON;

namespace library.dailyBonus.dailyBonusRewardRewards {
public class DailyBonusRewardRewards {
	public readonly int TypeId;
	public readonly int Amount;
	
	
	public DailyBonusRewardRewards(JSONNode config) {
		TypeId = config["typeId"].AsInt;
		Amount = config["amount"].AsInt;
	}
}
}
