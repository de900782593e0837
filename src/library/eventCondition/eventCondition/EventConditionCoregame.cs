/*
 * Reads a "coregame" event condition: after the base parses the event, the "type" string is parsed
 * case-insensitively into CoregameType, throwing on an unknown name, and "typeId" is read as an
 * integer.
 */
using utils.SimpleJSON;
using System;

namespace library.eventCondition.eventCondition {
public class EventConditionCoregame : EventCondition {
	public readonly global::library.eventCondition.eventCondition.coregame.CoregameType Type;
	public readonly int TypeId;

	public EventConditionCoregame(JSONNode config) : base(config) {
		Type = (global::library.eventCondition.eventCondition.coregame.CoregameType) Enum.Parse(typeof(global::library.eventCondition.eventCondition.coregame.CoregameType), config["type"], true);
		TypeId = config["typeId"].AsInt;
	}

	public override EventConditionEvent GetEventConditionEvent() {
		return EventConditionEvent.Coregame;
	}
}
}
