/*
 * Enemy that sleeps until its activation trigger fires, then runs every configured skill in order
 * on each turn. Skills change the boss through UpdateExtraArmor, and that extra armour is added in
 * GetBaseArmor so that stat recalculation picks it up.
 */
using System.Collections.Generic;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.ext;
using coregame.engine.mapobject.boss.activation;
using coregame.engine.mapobject.boss.skill;
using Action = coregame.engine.ext.Action;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl {
public class Boss : Enemy {
    private bool _awake;
    private readonly List<BossSkill> _skills;
    private readonly CoreTrigger _activation;
    private readonly int _baseArmor;
    private int _extraArmor;

    public Boss(JSONNode config, JSONNode proto) : base(config, proto) {
        _baseArmor = proto["armor"].AsInt;
        _activation = CoreTrigger.FromJson(proto["activation"], this);
        _skills = new List<BossSkill>();
        foreach (JSONNode skillConfig in proto["skills"].AsArray) {
            _skills.Add(BossSkill.FromJson(skillConfig));
        }
    }

    public override Chainable Turn(Context ctx) {
        var chain = ctx.Renderer.Empty();
        // Activation is checked only while the boss sleeps; once awake it stays awake, and its
        // tile is opened on the turn it wakes.
        if (!_awake && _activation.IsFired(ctx)) {
            _awake = true;
            chain.Then(Action.OpenMap(Location));
        }

        if (_awake) {
            foreach (var skill in _skills) {
                chain.Then(skill.Turn(this, ctx));
            }
        }

        return chain;
    }

    /// <summary>
    /// BossArmor switches the character effect to Armor; a value of zero plays the stun animation to
    /// mark the loss of armour.
    /// </summary>
    public Chainable UpdateExtraArmor(int value, Context ctx) {
        _extraArmor = value;
        // Setting the flag before UpdateParameters lets the stat recalculation choose the boss
        // armour effect.
        BossArmor = value > 0;
        return this.UpdateParameters(ctx).Fork(ctx.Renderer.ShowEffect(
            new AniEffect(value == 0 ? "ani.stun" : "ani.armor"), Location));
    }

    public override MapObjectType GetMapObjectType() => MapObjectType.Boss;
    /// <summary>
    /// Because the sum is made here, Armor only changes after UpdateParameters recomputes the
    /// stats.
    /// </summary>
    protected override int GetBaseArmor() => _baseArmor + _extraArmor;

    public override Chainable Attack(Context ctx) {
        // Picks a random ally within X-ray attack reach of Radius; if there is none, the attack
        // does nothing.
        var target = Map.Q.Filter<Character>(F.Ally).Filter(a =>
            TileExt.CanXRayAttack(Location, a.Location, Radius)).Random();
        if (target != null) {
            return Action.OpenMap(Location).Then(new action.impl.AttackAction(this, target).Apply(ctx));
        }
        return ctx.Renderer.Empty();
    }
}
}
