/*
 * Base of boss skills: the boss calls Turn on each turn, and FromJson picks the subclass from the
 * config's type field.
 */
using coregame.engine.ctx;
using coregame.engine.mapobject.impl;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.boss.skill {
public abstract class BossSkill {
    public abstract Chainable Turn(Boss owner, Context ctx);

    public static BossSkill FromJson(JSONNode config) {
        var type = config["type"].Value;
        switch (type) {
            case "summon": return new BossSkillSummon(config);
            case "fountain": return new BossSkillFountain(config);
            case "net": return new BossSkillNet(config);
        }

        // Any other type string, including a missing one, stops loading with an exception.
        throw new System.InvalidOperationException("Unknown boss skill type: " + type);
    }
}
}
