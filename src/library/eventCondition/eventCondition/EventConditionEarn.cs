/*
 * Reads an "earn" event condition: after the base parses the event, "type" is parsed
 * case-insensitively into EarnType, throwing on an unknown name, and "typeId" is read as an
 * integer.
 */
using utils.SimpleJSON;
using System;

namespace library.eventCondition.eventCondition {
public class EventConditionEarn : EventCondition {
	public readonly global::library.eventCondition.eventCondition.earn.EarnType Type;
	public readonly int TypeId;

	public EventConditionEarn(JSONNode config) : base(config) {
		Type = (global::library.eventCondition.eventCondition.earn.EarnType) Enum.Parse(typeof(global::library.eventCondition.eventCondition.earn.EarnType), config["type"], true);
		TypeId = config["typeId"].AsInt;
	}

	public override EventConditionEvent GetEventConditionEvent() {
		return EventConditionEvent.Earn;
	}
}
}
