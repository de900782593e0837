/*
 * Boss skill that summons minions when the boss's health drops to configured thresholds, and gives
 * the boss extra armour while any minion lives. Each turn it consumes activated triggers, removes
 * dead minions from its list, places new monsters on random clear tiles near the boss, and updates
 * the armour bonus when the alive state flips. SummonTrigger and its health subclass are built
 * from the triggers array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using utils.SimpleJSON;
using Action = coregame.engine.ext.Action;

namespace coregame.engine.mapobject.boss.skill {
public class BossSkillSummon : BossSkill {
    private readonly int _radius;
    private readonly int _armorBonus;
    private bool _bossBonus;
    private readonly List<SummonTrigger> _triggers = new List<SummonTrigger>();
    private readonly List<Monster> _aliveMinions = new List<Monster>();

    public BossSkillSummon(JSONNode config) {
        _radius = config["radius"].AsInt;
        _armorBonus = config["armorBonus"].AsInt;
        foreach (JSONNode triggerConfig in config["triggers"].AsArray) {
            _triggers.Add(SummonTrigger.FromJson(triggerConfig));
        }
    }

    public override Chainable Turn(Boss owner, Context ctx) {
        var chain = ctx.Renderer.Empty();
        SummonTrigger activatedTrigger = null;
        // Scans backwards so that removing an activated trigger does not skip the next one, and
        // the removal makes each trigger fire at most once.
        for (int i = _triggers.Count - 1; i >= 0; i--) {
            if (_triggers[i].IsActivated(owner)) {
                activatedTrigger = _triggers[i];
                _triggers.RemoveAt(i);
            }
        }

        for (int i = _aliveMinions.Count - 1; i >= 0; i--) {
            if (!_aliveMinions[i].IsAlive()) {
                _aliveMinions.RemoveAt(i);
            }
        }

        if (activatedTrigger != null) {
            var minionIds = new List<int>();
            // Minion types are drawn with repetition, so amount 3 drawn from [5, 7] may give 5, 5,
            // 7.
            for (int i = 0; i < activatedTrigger.Amount; i++) {
                minionIds.Add(ctx.RandomItem(activatedTrigger.Minions));
            }

            var tiles = ctx.PathFinder.GetTilesInRadius(owner.Location, _radius).Where(TileExt.Clear).ToList();
            // When there are fewer clear tiles than minions, the surplus minions are not created.
            var rep = Math.Min(tiles.Count, minionIds.Count);
            for (var i = 0; i < rep; i++) {
                // A null config gives the minion no rewards of its own.
                var monster = new Monster(null, ctx.GetPrototype(minionIds[i]));
                var tile = ctx.RandomItem(tiles);
                tiles.Remove(tile);
                monster.MoveToLocation(tile);
                chain.Then(ctx.Renderer.ShowEffect(new AniEffect("ani.stun"), tile))
                    .Then(tile.FogOfWar ? Action.OpenMap(tile) : monster.Show(ctx));
                _aliveMinions.Add(monster);
            }
        }

        // Only a change in whether any minion lives triggers an armour update, and that update
        // passes zero when the last minion dies.
        if (_bossBonus != _aliveMinions.Count > 0) {
            _bossBonus = _aliveMinions.Count > 0;
            chain.Then(owner.UpdateExtraArmor(_bossBonus ? _armorBonus : 0, ctx));
        }

        return chain;
    }
}

public abstract class SummonTrigger {
    public readonly int Amount;
    public readonly List<int> Minions = new List<int>();

    public abstract bool IsActivated(Boss boss);

    public SummonTrigger(JSONNode config) {
        foreach (JSONNode val in config["minions"].AsArray) {
            Minions.Add(val.AsInt);
        }

        // Reads amount through the node's implicit int conversion.
        Amount = config["amount"];
    }

    public static SummonTrigger FromJson(JSONNode config) {
        var type = config["type"].Value;
        if (type == "health") {
            return new SummonTriggerHealth(config);
        }

        throw new InvalidOperationException("Unknown type " + type);
    }
}

public class SummonTriggerHealth : SummonTrigger {
    private readonly int _value;

    public SummonTriggerHealth(JSONNode config) : base(config) {
        _value = config["value"].AsInt;
    }

    /// <summary>
    /// Fires once the boss's health is at or below the configured value.
    /// </summary>
    public override bool IsActivated(Boss boss) => boss.Health <= _value;
}
}
