/*
 * Timed fighter modifiers: each FMod attaches to a target's Mods list, counts down a cooldown on
 * Tick, and detaches on expiry, on Remove or when the target dies. ModArmor and ModShaman only
 * carry data, while ModFire and ModStun also deal damage on ticks. Fighter.UpdateMods turns the
 * list into armor, effect and team, so Init, expiry and Remove each call it again.
 */
using coregame.engine.ctx;
using coregame.engine.ext;
using JetBrains.Annotations;

namespace coregame.pvp.fmod
{
    public abstract class FMod
    {
        public readonly Fighter Target;
        public int Cooldown;
        public bool Active;

        protected FMod(Fighter target, int cooldown)
        {
            Target = target;
            Cooldown = cooldown;
            Active = true;
        }

        /// <summary>
        /// Must be called for the mod to take effect; construction alone attaches nothing.
        /// </summary>
        public Chainable Init(Context ctx)
        {
            Target.Mods.Add(this);
            return Target.UpdateMods(ctx);
        }

        [CanBeNull]
        public virtual Chainable Tick(Context ctx)
        {
            // An inactive mod does nothing, so ticks after expiry or Remove return null.
            if (!Active) return null;
            if (!Target.IsAlive())
            {
                // A dead target drops the mod without UpdateMods, and Cooldown 0 stops the damage
                // in the subclasses.
                Target.Mods.Remove(this);
                Cooldown = 0;
                Active = false;
                return null;
            }
            Cooldown--;
            // Example: cooldown 3 goes 2, 1, 0 over three ticks, expiring on the third.
            if (Cooldown == 0)
            {
                Target.Mods.Remove(this);
                Active = false;
                return Target.UpdateMods(ctx);
            }
            return null;
        }

        public Chainable Remove(Context ctx)
        {
            if (Active)
            {
                Target.Mods.Remove(this);
                Active = false;
                // UpdateMods is skipped for a dead target, which returns null.
                return Target.IsAlive() ? Target.UpdateMods(ctx) : null;
            }
            return null;
        }

        public abstract FModType GetModType();
    }

    public class ModArmor : FMod
    {
        public readonly int Value;

        public ModArmor(Fighter target, int cooldown, int value) : base(target, cooldown)
        {
            Value = value;
        }

        public override FModType GetModType()
        {
            return FModType.Armor;
        }
    }

    public class ModFire : FMod
    {
        private readonly Fighter _owner;
        private readonly int _damage;

        public ModFire(Fighter target, Fighter owner, int cooldown, int damage) : base(target, cooldown)
        {
            _owner = owner;
            _damage = damage;
        }

        public override Chainable Tick(Context ctx)
        {
            var c = base.Tick(ctx) ?? ctx.Renderer.Empty();
            // Cooldown is checked after base.Tick has decremented it, so cooldown 3 deals damage
            // on the first two ticks only, not on the expiring one.
            if (Cooldown > 0 && Target.IsAlive())
            {
                c.Then(Target.Skill.AddForPvp(ctx.SkillManager.DamageRecharge, ctx));
                c.Then(Target.IncreaseHp(-_damage, _owner, ctx));
            }
            return c;
        }

        public override FModType GetModType()
        {
            return FModType.Fire;
        }
    }

    public class ModShaman : FMod
    {
        public readonly Fighter Owner;

        public ModShaman(Fighter owner, Fighter target, int cooldown) : base(target, cooldown)
        {
            Owner = owner;
        }

        public override FModType GetModType()
        {
            return FModType.Shaman;
        }
    }

    public class ModStun : FMod
    {
        private readonly Fighter _owner;
        private readonly int _damage;

        public ModStun(Fighter target, Fighter owner, int cooldown, int damage) : base(target, cooldown)
        {
            _owner = owner;
            _damage = damage;
        }

        public override Chainable Tick(Context ctx)
        {
            var c = base.Tick(ctx) ?? ctx.Renderer.Empty();
            // Same schedule as ModFire: damage and DamageRecharge on every tick except the
            // expiring one.
            if (Cooldown > 0 && Target.IsAlive())
            {
                c.Then(Target.Skill.AddForPvp(ctx.SkillManager.DamageRecharge, ctx));
                c.Then(Target.IncreaseHp(-_damage, _owner, ctx));
            }
            return c;
        }

        public override FModType GetModType()
        {
            return FModType.Stun;
        }
    }
}
