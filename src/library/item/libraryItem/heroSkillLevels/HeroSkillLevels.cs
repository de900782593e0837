/*
 * One level of a hero skill: its level number and a list of float parameters taken from the params
 * array in order, so each parameter's index matches its array position and an empty array gives an
 * empty list.
 */
using utils.SimpleJSON;
using System.Collections.Generic;

namespace library.item.libraryItem.heroSkillLevels {
public class HeroSkillLevels {
	public readonly int Level;
	public readonly List<float> Params;
	
	
	public HeroSkillLevels(JSONNode config) {
		Level = config["level"].AsInt;
		Params = new List<float>();
		JSONArray paramsJSON = config["params"].AsArray;
		foreach (JSONNode paramJSON in paramsJSON) {
			float param = paramJSON.AsFloat;
			Params.Add(param);
		}
	}
}
}
