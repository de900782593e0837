/*
 * Holds a hero's attributes as eight floats read from the config: attack type and radius, plus
 * str, sta and agl, each paired with a Step field read from the key with "Step" appended.
 */
using utils.SimpleJSON;

namespace library.item.libraryItem.attributes {
public class HeroAttributeStorage {
	public readonly float AttackType;
	public readonly float Radius;
	public readonly float Str;
	public readonly float StrStep;
	public readonly float Sta;
	public readonly float StaStep;
	public readonly float Agl;
	public readonly float AglStep;
	
	
	public HeroAttributeStorage(JSONNode config) {
		AttackType = config["attackType"].AsFloat;
		Radius = config["radius"].AsFloat;
		Str = config["str"].AsFloat;
		StrStep = config["strStep"].AsFloat;
		Sta = config["sta"].AsFloat;
		StaStep = config["staStep"].AsFloat;
		Agl = config["agl"].AsFloat;
		AglStep = config["aglStep"].AsFloat;
	}
}
}
