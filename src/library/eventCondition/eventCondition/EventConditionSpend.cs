/*
 * Reads a "spend" event condition: after the base parses the event, "type" is parsed
 * case-insensitively into SpendType, throwing on an unknown name, and "typeId" is read as an
 * integer.
 */
using utils.SimpleJSON;
using System;

namespace library.eventCondition.eventCondition {
public class EventConditionSpend : EventCondition {
	public readonly global::library.eventCondition.eventCondition.spend.SpendType Type;
	public readonly int TypeId;

	public EventConditionSpend(JSONNode config) : base(config) {
		Type = (global::library.eventCondition.eventCondition.spend.SpendType) Enum.Parse(typeof(global::library.eventCondition.eventCondition.spend.SpendType), config["type"], true);
		TypeId = config["typeId"].AsInt;
	}

	public override EventConditionEvent GetEventConditionEvent() {
		return EventConditionEvent.Spend;
	}
}
}
