/*
 * Collects session statistics in memory and turns them into one JSON text with GetJson.
 * Achievement counters and free strings become top-level keys of the same object as the fixed
 * sections for skill usage, rubies, videos, killed monsters, boxes and mission goals, so all of
 * these keys share one namespace.
 */
using System.Collections.Generic;
using utils.SimpleJSON;

namespace coregame.engine.stat {
public class StatisticsManager {
	/// <summary>
	/// One counter per key, created on the first add.
	/// </summary>
	private readonly Dictionary<string, int> _achivements;
	private readonly Dictionary<string, string> _misc;
	private readonly Dictionary<int, int> _skillUsage;
	/// <summary>
	/// Kept in call order, duplicates included.
	/// </summary>
	private readonly List<int> _killedMonsters;
	private readonly List<int> _boxIds;
	private readonly Dictionary<int, int> _missionProgress;
	private int _videosWatched;
	private int _rubiesSpent;
	private readonly List<int[]> _boughtSkills;

	public StatisticsManager() {
		_achivements = new Dictionary<string, int>();
		_misc = new Dictionary<string, string>();
		_skillUsage = new Dictionary<int, int>();
		_killedMonsters = new List<int>();
		_boxIds = new List<int>();
		_missionProgress = new Dictionary<int, int>();
		_boughtSkills = new List<int[]>();
	}

	/// <summary>
	/// Equivalent to AddMany(key, 1).
	/// </summary>
	public void AddAchivement(string key) {
		if (_achivements.ContainsKey(key)) {
			_achivements[key] = _achivements[key] + 1;
		}
		else {
			_achivements[key] = 1;
		}
	}

	public void AddMany(string key, int count) {
		if (_achivements.ContainsKey(key)) {
			_achivements[key] = _achivements[key] + count;
		}
		else {
			_achivements[key] = count;
		}
	}

	public void AddKilledMonster(int id) {
		_killedMonsters.Add(id);
	}

	public void AddBox(int id) {
		_boxIds.Add(id);
	}

	public void UpdateMissionProgress(int missionId, int progress) {
		// Progress is replaced, not added, so the last value given for a mission is the one
		// serialized.
		_missionProgress[missionId] = progress;
	}

	public void UseSkill(int typeId, int amount) {
		if (_skillUsage.ContainsKey(typeId)) {
			// Amounts accumulate per skill type id.
			_skillUsage[typeId] += amount;
		}
		else {
			_skillUsage[typeId] = amount;
		}
	}

	public void SetString(string key, string value) {
		_misc[key] = value;
	}

	public void SpendRubies(int amount) {
		_rubiesSpent += amount;
	}

	public void WatchVideo() {
		_videosWatched++;
	}

	public string GetJson() {
		JSONObject o = new JSONObject();
		foreach (string key in _achivements.Keys) {
			// Achievement counts are written as numbers and misc values as strings, both at the
			// top level.
			o.Add(key, new JSONNumber(_achivements[key]));
		}

		foreach (string key in _misc.Keys) {
			o.Add(key, new JSONString(_misc[key]));
		}

		JSONArray skills = new JSONArray();
		// Example: two uses of type 3 serialize as {"typeId":3,"count":2} inside skill_usage.
		foreach (int typeId in _skillUsage.Keys) {
			JSONObject o2 = new JSONObject();
			o2.Add("typeId", typeId);
			o2.Add("count", _skillUsage[typeId]);
			skills.Add(o2);
		}
		o.Add("skill_usage", skills);

		o.Add("rubies_spent", _rubiesSpent);
		o.Add("videos_watched", _videosWatched);

		JSONArray monst = new JSONArray();
		foreach (int i in _killedMonsters) {
			monst.Add(new JSONNumber(i));
		}
		o.Add("monsters", monst);

		JSONArray b = new JSONArray();
		foreach (int boxId in _boxIds) {
			b.Add(new JSONNumber(boxId));
		}
		o.Add("boxIds", b);

		JSONArray gs = new JSONArray();
		// Each mission appears once, with its id and latest progress.
		foreach (int missionId in _missionProgress.Keys) {
			gs.Add(new JSONObject {
				{"id", missionId},
				{"progress", _missionProgress[missionId]},
			});
		}
		o.Add("mission_goals", gs);

		return o.ToString();
	}
}
}
