/*
 * Shared state and combat rules for characters on the map. CalculateStats rebuilds stats from
 * abstract base values plus active boosts; UpdateParameters calls it after each boost change or
 * tick and sends the result to the renderer. CalculateDamage resolves one hit from an attacker
 * using both sides' computed stats. IncreaseHp applies a health change, clamps it, and handles
 * death, rewards and statistics.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine.boost;
using coregame.engine.boost.impl;
using coregame.engine.ctx;
using coregame.engine.support;
using utils.SimpleJSON;
using Action = coregame.engine.ext.Action;

namespace coregame.engine.mapobject.impl {
public abstract class Character : MapObject {
    #region Base

    public readonly string AssetKeyCharacter;
    public readonly string AssetKeyFrame;
    protected readonly double BaseAttackSpeed;
    protected readonly double BaseCritMultiplier;
    public readonly double MovementSpeed;
    protected readonly int Level;

    protected abstract int GetBaseAttack();
    protected abstract int GetBaseArmor();
    protected abstract int GetBaseIgnoreArmor();
    protected abstract double GetBaseCrit();
    protected abstract double GetBaseAntiCrit();
    protected abstract double GetBaseDodge();
    protected abstract double GetBaseAntiDodge();

    /// <summary>
    /// These combat values are set only by CalculateStats, so a character's stats must be
    /// calculated before it attacks or is attacked.
    /// </summary>
    private double _antiCrit;
    private double _antiDodge;
    private double _critMultiplier;
    private double _crit;
    private double _dodge;
    private int _ignoreArmor;

    #endregion

    public int Armor;
    private Rewards _rewards;
    public bool GoldArmor;
    protected double AttackSpeed;
    public int Damage;
    public CharacterEffect Effect;
    public bool BossArmor;
    public int Health;
    protected int MaxHealth;

    public readonly AttackType _attackType;

    public abstract Chainable Attack(Context ctx);

    public abstract AttackType AttackType();

    protected readonly List<Boost> Boosts = new List<Boost>();

    protected Character(JSONNode config, JSONNode proto) : base(config, proto) {
        BaseAttackSpeed = proto["attackSpeed"].AsDouble;
        MovementSpeed = proto["movementSpeed"].AsDouble;
        BaseCritMultiplier = proto["critMultiplier"].AsDouble;
        AssetKeyCharacter = proto["assetKeyCharacter"].Value;
        AssetKeyFrame = proto["assetKeyFrame"].Value;
        Level = proto["level"].AsInt;
        // A missing attackType field falls back to the default type.
        _attackType = proto["attackType"] == null
            ? mapobject.AttackType.Default
            : mapobject.AttackType.FromString(proto["attackType"].Value);
        // With a null config, as for summoned or boxed characters, there are no rewards until
        // SetRewards is called.
        if (config != null) {
            _rewards = new Rewards(config["rewards"]);
        }

        Steppable = false;
    }

    public void SetRewards(Rewards rewards) => _rewards = rewards;

    public Chainable BoostsTick(Context ctx) {
        // Walks backwards so that removing an expired boost keeps the indexes valid; UseBoost
        // returning true marks a boost for removal.
        for (int i = Boosts.Count - 1; i >= 0; i--) {
            if (Boosts[i].UseBoost(ctx)) {
                Boosts.RemoveAt(i);
            }
        }

        return UpdateParameters(ctx);
    }

    public Chainable AddBoost(Boost boost, Context ctx) {
        Boosts.Add(boost);
        return UpdateParameters(ctx);
    }

    protected Chainable UpdateParameters(Context ctx) {
        CalculateStats(out var attack, out var armor, out var effect);
        Damage = attack;
        Armor = armor;
        Effect = effect;
        return ctx.Renderer.UpdateMapObject(this);
    }

    protected void CalculateStats(out int attack, out int armor, out CharacterEffect effect) {
        AttackSpeed = BaseAttackSpeed;
        _crit = GetBaseCrit();
        _antiCrit = GetBaseAntiCrit();
        _critMultiplier = BaseCritMultiplier;
        _dodge = GetBaseDodge();
        _antiDodge = GetBaseAntiDodge();
        _ignoreArmor = GetBaseIgnoreArmor();
        // Armor adds every BoostExtraArmor value to the base, so a base of 4 with boosts of 2 and
        // 3 gives 9.
        armor = GetBaseArmor() + GetIntBoostsSum<BoostExtraArmor>(GetBaseArmor(),
            (boost, val) => boost.Value);
        attack = GetBaseAttack();
        bool stun = Boosts.Any(boost => boost.GetBoostType() == BoostType.Stun);
        bool fire = Boosts.Any(b => b.GetBoostType() == BoostType.Fire);
        // Any ExtraArmor boost, whatever its value, turns on the gold armour flag.
        GoldArmor = Boosts.Any(b => b.GetBoostType() == BoostType.ExtraArmor);
        // Effect priority is boss Armor, then Fire, then Stun, then None.
        effect = BossArmor
            ? CharacterEffect.Armor
            : fire ? CharacterEffect.Fire : stun ? CharacterEffect.Stun : CharacterEffect.None;
    }

    /// <summary>
    /// Matches boost types exactly, so subclasses of T are not summed, and with no matching boost
    /// the sum is zero.
    /// </summary>
    protected int GetIntBoostsSum<T>(int baseValue, System.Func<T, int, int> aggregator) =>
        Boosts
            .Where(boost => boost.GetType() == typeof(T))
            .Sum(boost => aggregator((T) (object) boost, baseValue));

    public Damage CalculateDamage(Character attacker, Context ctx) {
        // The dodge and crit chances are differences between the two sides, and they are only
        // rolled when positive.
        var dodge = _dodge - attacker._antiDodge;
        var dodgeSucceeded = dodge > 0 && ctx.RandomBool(dodge);
        if (dodgeSucceeded) {
            return new Damage(0, false, true);
        }

        var crit = attacker._crit - _antiCrit;
        var critSucceeded = crit > 0 && ctx.RandomBool(crit);

        // Example: Damage 10 with a 1.5 multiplier on a crit gives 15; Armor 4 minus ignoreArmor 1
        // leaves 3, so the hit is 12, then it is capped to the target's Health, say 8.
        var fullDamage = (int) (attacker.Damage * (critSucceeded ? attacker._critMultiplier : 1));
        var ignoreArmor = Armor - attacker._ignoreArmor;
        if (ignoreArmor < 0) {
            ignoreArmor = 0;
        }

        var trueDamage = fullDamage - ignoreArmor;
        if (trueDamage < 0) {
            trueDamage = 0;
        }

        if (trueDamage > Health) {
            trueDamage = Health;
        }

        return new Damage(trueDamage, critSucceeded, false);
    }

    public Chainable IncreaseHp(int value, Context ctx) {
        if (!IsAlive()) {
            return ctx.Renderer.Empty();
        }

        var chain = ctx.Renderer.Empty();
        if (Location.FogOfWar) {
            // The reveal is added to the context, not to the returned chain.
            ctx.Then(Action.OpenMap(Location));
        }

        int oldHealth = Health;
        Health += value;
        if (Health > MaxHealth) {
            Health = MaxHealth;
        }

        // Health is kept between MinHealth and MaxHealth, so a subclass with a positive MinHealth
        // cannot die here.
        if (Health < MinHealth()) {
            Health = MinHealth();
        }

        chain.Then(OnHpChanged(oldHealth, Health, ctx));
        // On death the mission manager is offered the type and non-hero deaths count as kills. The
        // character then leaves its tile before the hide, rewards and death hook play.
        if (!IsAlive()) {
            ctx.MissionManager.OfferMissionObject(ctx, TypeId);
            if (this != ctx.Hero) {
                ctx.StatisticsManager.AddKilledMonster(Id);
            }

            Location.RemoveObject(this);
            return chain.Then(Hide(ctx).Then(ShowRewards(ctx)).Then(ctx.KinoManager.OnDie(Id, ctx)));
        }

        return chain.Then(ctx.Renderer.UpdateMapObject(this));
    }

    protected virtual Chainable OnHpChanged(int oldHealth, int newHealth, Context ctx) => ctx.Renderer.Empty();

    protected virtual int MinHealth() => 0;

    private Chainable ShowRewards(Context ctx) =>
        _rewards != null ? _rewards.ShowRewards(Location, ctx) : ctx.Renderer.Empty();

    public bool IsAlive() => Health > 0;
}
}
