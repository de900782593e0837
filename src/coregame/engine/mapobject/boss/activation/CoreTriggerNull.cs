/*
 * Boss activation trigger that never fires, so its boss stays asleep.
 */
using coregame.engine.ctx;

namespace coregame.engine.mapobject.boss.activation {
public class CoreTriggerNull : CoreTrigger {
    public CoreTriggerNull() : base(null) { }

    public override bool IsFired(Context ctx) => false;
}
}
