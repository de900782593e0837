/*
 * Reads a "facebook" event condition whose only own field is "type", parsed case-insensitively
 * into FacebookType; unlike the other five conditions it reads no typeId.
 */
using utils.SimpleJSON;
using System;

namespace library.eventCondition.eventCondition {
public class EventConditionFacebook : EventCondition {
	public readonly global::library.eventCondition.eventCondition.facebook.FacebookType Type;

	public EventConditionFacebook(JSONNode config) : base(config) {
		Type = (global::library.eventCondition.eventCondition.facebook.FacebookType) Enum.Parse(typeof(global::library.eventCondition.eventCondition.facebook.FacebookType), config["type"], true);
	}

	public override EventConditionEvent GetEventConditionEvent() {
		return EventConditionEvent.Facebook;
	}
}
}
