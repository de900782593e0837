/*
 * Builds event conditions from config: FromJSON picks one of six subclasses by the "event" string,
 * and each subclass runs this base constructor first, which parses that same string into
 * EventConditionEvents before the subclass reads its own fields.
 */
using library.eventCondition.eventCondition;
using utils.SimpleJSON;
using System;

namespace library.eventCondition {
public abstract class EventCondition {
	public readonly global::library.eventCondition.eventCondition.EventConditionEvents EventConditionEvents;
	public abstract EventConditionEvent GetEventConditionEvent();

	public EventCondition(JSONNode config) {
		// Enum.Parse ignores case here but throws if the string names no member.
		EventConditionEvents = (global::library.eventCondition.eventCondition.EventConditionEvents) Enum.Parse(typeof(global::library.eventCondition.eventCondition.EventConditionEvents), config["event"], true);
	}

	public static EventCondition FromJSON(JSONNode config) {
		string type = config["event"].Value;
		// This switch is case-sensitive, so "Spend" throws below even though the base parse would
		// accept it.
		switch (type) {
			case "custom":
			return new EventConditionCustom(config);
			case "spend":
			return new EventConditionSpend(config);
			case "earn":
			return new EventConditionEarn(config);
			case "facebook":
			return new EventConditionFacebook(config);
			case "coregame":
			return new EventConditionCoregame(config);
			case "complete":
			return new EventConditionComplete(config);
			default:
			throw new ArgumentOutOfRangeException("Unknown type: " + type);
		}
	}
}
}
