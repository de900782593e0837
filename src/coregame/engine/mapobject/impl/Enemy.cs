/*
 * Base for hostile characters whose base stats all come straight from the prototype, with no
 * boosts added. The constructor starts the enemy at full health, computes its damage, armour and
 * effect once, and puts it on the enemy team.
 */
using coregame.engine.clinq;
using coregame.engine.ctx;
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl {
public abstract class Enemy : Character {
    public int Lifetime { get; protected set; }

    private readonly double _baseAntiCrit;
    private readonly double _baseAntiDodge;
    private readonly int _baseArmor;
    private readonly int _baseAttack;
    private readonly double _baseCrit;
    private readonly double _baseDodge;
    private readonly int _baseHealth;
    private readonly int _baseIgnoreArmor;
    public readonly int Radius;

    protected Enemy([CanBeNull] JSONNode config, JSONNode proto) : base(config, proto) {
        _baseHealth = proto["health"].AsInt;
        _baseAttack = proto["attack"].AsInt;
        _baseArmor = proto["armor"].AsInt;
        _baseIgnoreArmor = proto["ignoreArmor"].AsInt;
        _baseCrit = proto["crit"].AsDouble;
        _baseAntiCrit = proto["antiCrit"].AsDouble;
        _baseDodge = proto["dodge"].AsDouble;
        _baseAntiDodge = proto["antiDodge"].AsDouble;

        Radius = proto["radius"].AsInt;

        Lifetime = -1;
        MaxHealth = GetBaseMaxHealth();
        Health = MaxHealth;
        // Runs after all base fields are set, because CalculateStats reads them through the
        // getters.
        CalculateStats(out Damage, out Armor, out Effect);
        CurTeam = F.Enemy;
    }

    /// <summary>
    /// Max health has no boost term, only the prototype's health value.
    /// </summary>
    protected int GetBaseMaxHealth() => _baseHealth;

    protected override int GetBaseAttack() => _baseAttack;

    protected override int GetBaseArmor() => _baseArmor;

    protected override int GetBaseIgnoreArmor() => _baseIgnoreArmor;

    protected override double GetBaseCrit() => _baseCrit;

    protected override double GetBaseAntiCrit() => _baseAntiCrit;

    protected override double GetBaseDodge() => _baseDodge;

    protected override double GetBaseAntiDodge() => _baseAntiDodge;

    /// <summary>
    /// A default attack type becomes Bullet for Radius 2 or more and Slash below that, so radius 1
    /// slashes; a configured type is kept as it is.
    /// </summary>
    public override AttackType AttackType() => _attackType == mapobject.AttackType.Default ?
        Radius >= 2 ? mapobject.AttackType.Bullet : mapobject.AttackType.Slash : _attackType;
}
}
