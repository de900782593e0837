/*
 * Skills built from JSON config, each holding an energy Amount against a Cap. FromJson picks the
 * subclass from the case-insensitive "action" value. In the non-PvP flow, Apply checks energy,
 * records usage in statistics, zeroes Amount and delegates to ApplyInternal. In PvP, each
 * subclass's PvpApply picks targets and zeroes Amount itself only when it acts; it returns null
 * when there is nothing to do. Results are Chainable renderer sequences composed with Fork and
 * Then, and Tick advances lasting modifiers that some skills keep in lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using coregame.engine.boost.impl;
using coregame.engine.clinq;
using coregame.engine.effect;
using coregame.engine.ctx;
using coregame.engine.ext;
using coregame.engine.mapobject.impl;
using coregame.engine.robo;
using coregame.model;
using coregame.pvp;
using coregame.pvp.fmod;
using utils.SimpleJSON;

namespace coregame.engine.skill
{
    public abstract class Skill : Identifiable
    {
        public int SkillId { get; private set; }
        public int Amount { get; protected set; }
        public int Cap { get; private set; }
        /// <summary>
        /// Fighter that owns this skill in PvP; AddForPvp, PvpHeroDead and the PvP skill-node
        /// updates dereference it, so it must be set before those run.
        /// </summary>
        public Fighter PvpOwner;

        /// <summary>
        /// Enum.Parse throws for names that are not SkillType members; the default branch covers
        /// parsed members without a case here.
        /// </summary>
        public static Skill FromJson(JSONNode config)
        {
            switch ((SkillType) Enum.Parse(typeof(SkillType), config["action"].Value, true))
            {
                case SkillType.Kidd:
                    return new SkillKidd(config);
                case SkillType.Heal:
                    return new SkillHealth(config);
                case SkillType.Napalm:
                    return new SkillNapalm(config);
                case SkillType.Barrel:
                    return new SkillBarrel(config);
                case SkillType.Armor:
                    return new SkillArmor(config);
                case SkillType.Ram:
                    return new SkillRam(config);
                case SkillType.Sniper:
                    return new SkillSniper(config);
                case SkillType.Tripleshot:
                    return new SkillTripleshot(config);
                case SkillType.Shaman:
                    return new SkillShaman(config);
                case SkillType.Doctor:
                    return new SkillDoctor(config);
                case SkillType.Axe:
                    return new SkillAxe(config);
                case SkillType.Lightning:
                    return new SkillLightning(config);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public abstract SkillType GetSkillType();

        public string GetAssetKey()
        {
            switch (GetSkillType())
            {
                case SkillType.Kidd:
                    return "res.skill.stun.normal";
                case SkillType.Heal:
                    return "res.skill.heal.normal";
                case SkillType.Napalm:
                    return "res.skill.flame.normal";
                case SkillType.Barrel:
                    return "res.skill.barrel.normal";
                case SkillType.Armor:
                    return "res.skill.armor.normal";
                case SkillType.Ram:
                    return "res.skill.tank.normal";
                case SkillType.Sniper:
                    return "res.skill.sniper.normal";
                case SkillType.Tripleshot:
                    return "res.skill.tripleshot.normal";
                case SkillType.Shaman:
                    return "res.skill.shaman.normal";
                case SkillType.Doctor:
                    return "res.skill.doctor.normal";
                case SkillType.Axe:
                    return "res.skill.axe.normal";
                case SkillType.Lightning:
                    return "res.skill.lightning.normal";
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Default per-turn hook that does nothing; subclasses with active modifiers return their
        /// combined effects.
        /// </summary>
        [CanBeNull]
        public virtual Chainable Tick([NotNull] Context ctx)
        {
            return null;
        }

        protected abstract Chainable ApplyInternal([NotNull] Context ctx);

        [CanBeNull]
        public abstract Chainable PvpApply([NotNull] Context ctx, [NotNull] Fighter owner);

        /// <summary>
        /// Ready once stored energy reaches the cap; with Cap 10, Amount 10 or more counts as
        /// recharged.
        /// </summary>
        public bool IsRecharged()
        {
            return Amount >= Cap;
        }

        public void Add(int amount)
        {
            Amount += amount;
        }

        /// <summary>
        /// Enchanted owners gain no energy and get an empty chain; otherwise energy is added and
        /// the skill node is redrawn.
        /// </summary>
        [NotNull]
        public Chainable AddForPvp(int amount, [NotNull] Context ctx)
        {
            if (PvpOwner.IsEnchanted())
            {
                return ctx.Renderer.Empty();
            }
            Amount += amount;
            return ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam);
        }

        /// <summary>
        /// Setting Amount to -1 keeps it below any non-negative Cap, so IsRecharged stays false
        /// after the hero dies.
        /// </summary>
        [NotNull]
        public Chainable PvpHeroDead([NotNull] Context ctx)
        {
            Amount = -1;
            return ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam);
        }

        /// <summary>
        /// The energy check comes before the statistics call, so a failed use is neither recorded
        /// nor reset.
        /// </summary>
        public Chainable Apply(Context ctx)
        {
            if (Amount < Cap)
            {
                throw new InvalidOperationException("Not enough energy for skill [" + SkillId + "] (" + Amount + "/" +
                                                    Cap + ")");
            }

            ctx.StatisticsManager.UseSkill(SkillId, 1);

            Amount = 0;
            return ApplyInternal(ctx);
        }

        /// <summary>
        /// Amount always starts at zero, so every skill must charge up to energyCapacity before
        /// first use.
        /// </summary>
        protected Skill(JSONNode config) : base(config)
        {
            SkillId = config["skillId"].AsInt;
            Amount = 0;
            Cap = config["energyCapacity"].AsInt;
        }
    }

    /// <summary>
    /// Armor skill: params[0] is the armor value and params[1] the duration.
    /// </summary>
    public class SkillArmor : Skill
    {
        private List<ModArmor> _mods = new List<ModArmor>();

        private readonly int _value;
        private readonly int _duration;


        public SkillArmor(JSONNode config) : base(config)
        {
            var par = config["params"].AsArray;
            _value = par[0].AsInt;
            _duration = par[1].AsInt;
        }

        public override SkillType GetSkillType()
        {
            return SkillType.Armor;
        }

        protected override Chainable ApplyInternal(Context ctx)
        {
            var res = ctx.Hero.AddBoost(new BoostExtraArmor(_value, _duration), ctx)
                .Fork(ctx.Renderer.ShowEffect(SoundEffect.Armor))
                .Fork(ctx.Renderer.ShowEffect(new AniEffect("ani.armor"), ctx.Hero.Location));
            return res;
        }

        /// <summary>
        /// Iterates backwards so RemoveAt does not shift entries that are still unvisited; null
        /// ticks are not forked.
        /// </summary>
        public override Chainable Tick(Context ctx)
        {
            var res = ctx.Renderer.Empty();
            for (var i = _mods.Count - 1; i >= 0; i--)
            {
                var t = _mods[i].Tick(ctx);
                if (t != null)
                {
                    res.Fork(t);
                }

                if (!_mods[i].Active)
                {
                    _mods.RemoveAt(i);
                }
            }

            return res;
        }

        public override Chainable PvpApply(Context ctx, Fighter owner)
        {
            // Picks the ally with the highest missing-health-to-health ratio: 50 of 100 health
            // gives 1.0 and beats 80 of 100 at 0.25.
            var dude = Map.Q.PvpAlly(owner.Team).MaxBy(ff => (ff.MaxHealth - ff.Health) * 1.0 / ff.Health);
            Amount = 0;
            // The modifier is kept in _mods so Tick can advance it and drop it once it is
            // inactive.
            var mod = new ModArmor(dude, _duration, _value);
            _mods.Add(mod);
            var res = ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam).Then(mod.Init(ctx))
                .Fork(ctx.Renderer.ShowEffect(SoundEffect.Armor))
                .Fork(ctx.Renderer.ShowEffect(new AniEffect("ani.armor"), dude.Location));
            return res;
        }
    }

    /// <summary>
    /// Axe skill: params[0] is damage per hit and params[1] the maximum number of enemies hit.
    /// </summary>
    public class SkillAxe : Skill
    {
        private readonly int _damage;
        private readonly int _count;


        public SkillAxe(JSONNode config) : base(config)
        {
            var par = config["params"].AsArray;
            _damage = par[0].AsInt;
            _count = par[1].AsInt;
        }

        public override SkillType GetSkillType()
        {
            return SkillType.Axe;
        }

        protected override Chainable ApplyInternal(Context ctx)
        {
            var res = Q.Sound(SoundEffect.Sword)
                .Then(Q.Ani("ani.axe", ctx.Me));
            // Square(1) covers the 3-by-3 block around the hero; Random(_count) takes up to _count
            // enemies from it.
            var es = ctx.Me.Qu.Square(1).Filter<Enemy>(F.Enemy).Random(_count);
            var r = es.Select(e => e.DamageEnemy(_damage));
            return res.ForkAll(r);
        }

        public override Chainable Tick(Context ctx)
        {
            return null;
        }

        public override Chainable PvpApply(Context ctx, Fighter owner)
        {
            // With no adjacent enemy the skill returns null and keeps its energy.
            var enemies = owner.Location.Qu.Square(1).PvpEnemy(owner.Team).Random(_count).ToList();
            if (enemies.Count > 0)
            {
                Amount = 0;
                var res = ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam)
                    .Fork(Q.Sound(SoundEffect.Sword))
                    .Fork(Q.Ani("ani.axe", owner.Location));

                var dead = false;
                foreach (var e in enemies)
                {
                    res.Fork(e.IncreaseHp(-_damage, owner, ctx));
                    // Any enemy that has died after its hit switches the recharge below from the
                    // attack amount to the kill amount.
                    if (!e.IsAlive())
                    {
                        dead = true;
                    }
                }

                // Recharge goes to the owner's own skill, appended after all hits.
                res.Then(owner.Skill.AddForPvp(dead
                    ? ctx.SkillManager.KillRecharge
                    : ctx.SkillManager.AttackRecharge, ctx));
                return res;
            }

            return null;
        }
    }

    /// <summary>
    /// Barrel skill: params are radius, cooldown and damage in that order.
    /// </summary>
    public class SkillBarrel : Skill
    {
        private readonly List<Barrel> _barrels = new List<Barrel>();
        private int _radius;
        private int _cooldown;
        private int _damage;

        public SkillBarrel(JSONNode config) : base(config)
        {
            var par = config["params"].AsArray;
            _radius = par[0].AsInt;
            _cooldown = par[1].AsInt;
            _damage = par[2].AsInt;
        }

        public override SkillType GetSkillType()
        {
            return SkillType.Barrel;
        }

        protected override Chainable ApplyInternal(Context ctx)
        {
            // The non-PvP barrel is shown but not stored in _barrels, so Tick does not advance it.
            var barrel = new Barrel(ctx.Hero.Location, _radius, _cooldown, _damage, 0, null);
            return barrel.Show(ctx);
        }

        public override Chainable Tick(Context ctx)
        {
            var res = ctx.Renderer.Empty();
            // Every stored barrel turns first; inactive ones are removed only after the loop, so
            // the list is not changed while it is being enumerated.
            foreach (var barrel in _barrels)
            {
                res.Fork(barrel.Turn(ctx));
            }

            _barrels.RemoveAll(b => !b.IsActive());
            return res;
        }

        public override Chainable PvpApply(Context ctx, Fighter owner)
        {
            // A random enemy fighter is the drop spot; with no enemies nothing happens and energy
            // is kept.
            var enemy = Map.Q.PvpEnemy(owner.Team).Random();
            if (enemy == null)
            {
                return null;
            }

            Amount = 0;
            // 3 - owner.Team gives the other team when teams are numbered 1 and 2: team 1 gives 2
            // and team 2 gives 1.
            var barrel = new Barrel(enemy.Location, _radius, _cooldown, _damage, 3 - owner.Team, PvpOwner);
            _barrels.Add(barrel);
            return ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam).Then(barrel.Show(ctx));
        }
    }

    /// <summary>
    /// Doctor skill: params[0] is heal per target and params[1] the target count.
    /// </summary>
    public class SkillDoctor : Skill
    {
        private readonly int _value;
        private readonly int _count;

        public SkillDoctor(JSONNode config) : base(config)
        {
            var par = config["params"].AsArray;
            _value = par[0].AsInt;
            _count = par[1].AsInt;
        }

        public override SkillType GetSkillType()
        {
            return SkillType.Doctor;
        }

        protected override Chainable ApplyInternal(Context ctx)
        {
            // Outside PvP the hero alone gets the full heal for all targets: value 20 and count 3
            // give 60.
            var res = ctx.Renderer.Empty().Fork(ctx.Renderer.ShowEffect(SoundEffect.Heal))
                .Fork(ctx.Renderer.ShowEffect(new SimpleEffect(EffectType.Heal), ctx.Hero.Location))
                .Fork(ctx.Hero.IncreaseHp(_value * _count, ctx)).Fork(ctx.Renderer.HealCharacter(ctx.Hero));
            return res;
        }

        public override Chainable Tick(Context ctx)
        {
            return null;
        }

        public override Chainable PvpApply(Context ctx, Fighter owner)
        {
            // Acts only if some ally is missing at least _value health, so heals are not spent on
            // allies who are nearly full.
            var res = Map.Q.PvpAlly(owner.Team).Filter(f => f.MaxHealth - f.Health >= _value).Exists();
            if (res)
            {
                // Allies are sorted by health fraction, lowest first, and the first _count each
                // get _value.
                var dudes = Map.Q.PvpAlly(owner.Team).ToList()
                    .OrderBy(f => f.Health * 1.0 / f.MaxHealth)
                    .Take(_count).ToList();
                Amount = 0;
                var heal = ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam)
                    .Fork(ctx.Renderer.ShowEffect(SoundEffect.Heal));
                return heal.ForkAll(dudes.Select(h => ctx.Renderer.ShowEffect(new SimpleEffect(EffectType.Heal),
                        h.Location).Fork(h.IncreaseHp(_value, null, ctx))
                    .Fork(ctx.Renderer.HealCharacter(h))));
            }

            return null;
        }
    }

    /// <summary>
    /// Single-target heal: params[0] is the amount.
    /// </summary>
    public class SkillHealth : Skill
    {
        private readonly int _value;

        public SkillHealth(JSONNode config) : base(config)
        {
            var par = config["params"].AsArray;
            _value = par[0].AsInt;
        }

        public override SkillType GetSkillType()
        {
            return SkillType.Heal;
        }

        protected override Chainable ApplyInternal(Context ctx)
        {
            return ctx.Renderer.Empty().Fork(ctx.Renderer.ShowEffect(SoundEffect.Heal))
                .Fork(ctx.Renderer.ShowEffect(new SimpleEffect(EffectType.Heal), ctx.Hero.Location))
                .Fork(ctx.Hero.IncreaseHp(_value, ctx)).Fork(ctx.Renderer.HealCharacter(ctx.Hero));
        }

        public override Chainable Tick(Context ctx)
        {
            return null;
        }

        public override Chainable PvpApply(Context ctx, Fighter owner)
        {
            // Picks the neediest ally by the same ratio as the armor skill, then heals only if
            // that ally is missing at least _value health.
            var dude = Map.Q.PvpAlly(owner.Team).MaxBy(ff => (ff.MaxHealth - ff.Health) * 1.0 / ff.Health);
            if (dude.MaxHealth - dude.Health >= _value)
            {
                Amount = 0;
                return ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam)
                    .Fork(ctx.Renderer.ShowEffect(SoundEffect.Heal))
                    .Fork(ctx.Renderer.ShowEffect(new SimpleEffect(EffectType.Heal), dude.Location))
                    .Fork(dude.IncreaseHp(_value, null, ctx)).Fork(ctx.Renderer.HealCharacter(dude));
            }

            return null;
        }
    }

    /// <summary>
    /// Stun skill: params are damage, radius and duration, in that order.
    /// </summary>
    public class SkillKidd : Skill
    {
        private readonly int _duration;
        private readonly int _radius;
        private readonly int _damage;

        public SkillKidd(JSONNode config) : base(config)
        {
            var par = config["params"].AsArray;
            _damage = par[0].AsInt;
            _radius = par[1].AsInt;
            _duration = par[2].AsInt;
        }

        private List<ModStun> _mods = new List<ModStun>();

        public override SkillType GetSkillType()
        {
            return SkillType.Kidd;
        }

        protected override Chainable ApplyInternal(Context ctx)
        {
            var res = ctx.Renderer.ShowEffect(SoundEffect.Stun);
            // Every enemy character within the circle is stunned in turn, each stun followed by
            // its animation.
            ctx.Me.Qu.Circle(_radius).Filter<Character>(F.Enemy).ForEach(m =>
                res.Then(m.AddBoost(new BoostStun(_duration), ctx)).Then(
                    ctx.Renderer.ShowEffect(new AniEffect("ani.stun"), m.Location)));
            return res;
        }

        /// <summary>
        /// Backward iteration allows RemoveAt; a stun is removed once its Cooldown reaches zero.
        /// </summary>
        public override Chainable Tick(Context ctx)
        {
            var res = ctx.Renderer.Empty();
            for (var i = _mods.Count - 1; i >= 0; i--)
            {
                res.Fork(_mods[i].Tick(ctx));
                if (_mods[i].Cooldown == 0)
                {
                    _mods.RemoveAt(i);
                }
            }

            return res;
        }

        public override Chainable PvpApply(Context ctx, Fighter owner)
        {
            // An empty circle returns null and leaves energy untouched.
            var enemies = owner.Location.Qu.Circle(_radius).PvpEnemy(owner.Team).ToList();
            if (enemies.Count == 0)
            {
                return null;
            }

            Amount = 0;
            var res = ctx.Renderer.UpdateSkillNode(this, PvpOwner.Team != ctx.TargetTeam)
                .Then(ctx.Renderer.ShowEffect(SoundEffect.Stun));
            foreach (var e in enemies)
            {
                res.Fork(ctx.Renderer.ShowEffect(new AniEffect("ani.stun"), e.Location));
            }

            var dead = false;
            foreach (var e in enemies)
            {
                // The modifier is created with duration plus one and then initialised and ticked
                // in the same chain.
                var mod = new ModStun(e, PvpOwner, _duration + 1, _damage);
                res.Fork(mod.Init(ctx).Then(mod.Tick(ctx)));
                // Any target dead after its stun tick switches the recharge to the kill amount.
                if (!e.IsAlive())
                {
                    dead = true;
                }

                _mods.Add(mod);
            }

            res.Then(owner.Skill.AddForPvp(dead ? ctx.SkillManager.KillRecharge : ctx.SkillManager.AttackRecharge,
                ctx));
            // A 0.3 wait is appended after the recharge, at the end of the sequence.
            return res.Then(ctx.Renderer.Wait(0.3));
        }
    }
}
