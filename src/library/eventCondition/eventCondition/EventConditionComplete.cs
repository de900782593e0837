/*
 * Reads a "complete" event condition: after the base parses the event, the "type" string is parsed
 * case-insensitively into CompleteType, throwing on an unknown name, and "typeId" is read as an
 * integer.
 */
using utils.SimpleJSON;
using System;

namespace library.eventCondition.eventCondition {
public class EventConditionComplete : EventCondition {
	public readonly global::library.eventCondition.eventCondition.complete.CompleteType Type;
	public readonly int TypeId;

	public EventConditionComplete(JSONNode config) : base(config) {
		Type = (global::library.eventCondition.eventCondition.complete.CompleteType) Enum.Parse(typeof(global::library.eventCondition.eventCondition.complete.CompleteType), config["type"], true);
		TypeId = config["typeId"].AsInt;
	}

	public override EventConditionEvent GetEventConditionEvent() {
		return EventConditionEvent.Complete;
	}
}
}
