/*
 * Reads a "custom" event condition: after the base parses the event, "type" is parsed
 * case-insensitively into CustomType, throwing on an unknown name, and "typeId" is read as an
 * integer.
 */
using utils.SimpleJSON;
using System;

namespace library.eventCondition.eventCondition {
public class EventConditionCustom : EventCondition {
	public readonly global::library.eventCondition.eventCondition.custom.CustomType Type;
	public readonly int TypeId;

	public EventConditionCustom(JSONNode config) : base(config) {
		Type = (global::library.eventCondition.eventCondition.custom.CustomType) Enum.Parse(typeof(global::library.eventCondition.eventCondition.custom.CustomType), config["type"], true);
		TypeId = config["typeId"].AsInt;
	}

	public override EventConditionEvent GetEventConditionEvent() {
		return EventConditionEvent.Custom;
	}
}
}
