/*
 * Builds a boss activation trigger from JSON. A null node gives the null trigger, "view" keeps the
 * owner, "tile" reads the config, and any other type throws. Each subclass decides in IsFired
 * whether it fires for a given context.
 */
using System;
using JetBrains.Annotations;
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.boss.activation {
	public abstract class CoreTrigger {
		[CanBeNull]
		protected readonly MapObject Owner;

		[CanBeNull]
		public static CoreTrigger FromJson(JSONNode config, [CanBeNull]MapObject owner = null) {
			if (config == null) return new CoreTriggerNull();
			string type = config["type"].Value;
			switch (type) {
				case "view": return new CoreTriggerView(owner);
				case "tile": return new CoreTriggerTile(config);
			}
			throw new InvalidOperationException("Unknown activation type " + type);
		}

		protected CoreTrigger([CanBeNull]MapObject owner) {
			Owner = owner;
		}

		public abstract bool IsFired(Context ctx);

	}
}
