/*
 * A combatant on the PvP board whose stats come from JSON config. Each Turn fires its skill,
 * attacks a target within Radius, or steps toward the closest attackable enemy. Attacks and mod
 * ticks go through CalculateDamage and IncreaseHp, which clamps health, credits TotalDamage and
 * handles death and the end of a side. Timed FMods in Mods change it: UpdateMods folds them into
 * ExtraArmor, Effect and team, and a Shaman mod makes it fight for the mod owner's team. Skill
 * recharge is added after moves, hits, damage taken and kills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame.engine;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.ext;
using coregame.engine.mapobject;
using coregame.engine.skill;
using coregame.engine.support;
using coregame.engine.tile;
using coregame.pvp.fmod;
using JetBrains.Annotations;
using utils.lang;
using utils.SimpleJSON;

namespace coregame.pvp
{
    public class Fighter : MapObject
    {
        public int Team;
        public int TurnOrder;
        public string AssetKeyFrame;
        public string AssetKeyCharacter;
        public int MaxHealth, Health, Attack, Armor;
        public double CritMultiplier;
        public AttackType AttackType;
        public double Crit;
        public double Dodge, AntiCrit, AntiDodge;
        public int IgnoreArmor;
        public int Radius;
        /// <summary>
        /// True for fighters placed on row 0 or 6, the first and last rows of the 7-row board; it
        /// is used as a key when choosing targets.
        /// </summary>
        private readonly bool _backLine;
        public Skill Skill;
        public CharacterEffect Effect;
        public int ExtraArmor;
        public bool EnchantEffect;
        public int TotalDamage;

        /// <summary>
        /// Enemy kept between turns so the fighter goes on hitting it while it stays alive, hostile
        /// and in range.
        /// </summary>
        private Fighter _target;
        public List<FMod> Mods = new List<FMod>();
        private bool _steppable;

        public Fighter(JSONNode config) :
            base(config["typeId"].AsInt)
        {
            Team = config["team"].AsInt;
            TurnOrder = config["turnOrder"].AsInt;
            AssetKeyFrame = config["assetKeyFrame"].Value;
            AssetKeyCharacter = config["assetKeyCharacter"].Value;
            MaxHealth = config["health"].AsInt;
            Attack = config["attack"].AsInt;
            Armor = config["armor"].AsInt;
            Crit = config["crit"].AsDouble;
            CritMultiplier = config["critMultiplier"].AsDouble;
            Dodge = config["dodge"].AsDouble;
            AntiCrit = config["antiCrit"].AsDouble;
            AntiDodge = config["antiDodge"].AsDouble;
            IgnoreArmor = config["ignoreArmor"].AsInt;
            Radius = config["radius"].AsInt;
            Skill = Skill.FromJson(config["skill"]);
            Skill.PvpOwner = this;
            AttackType = AttackType.FromString(config["attackType"].Value);
            Health = MaxHealth;
            var y = config["y"].AsInt;
            _backLine = y == 0 || y == 6;
            Steppable = false;

            CurTeam = Team;
        }

        public int CurrentTeam
        {
            get
            {
                // The first Shaman mod decides the side; with none, the fighter's own Team
                // applies.
                var m = Mods.FirstOrDefault(mod => mod.GetModType() == FModType.Shaman);
                return m == null ? Team : ((ModShaman) m).Owner.Team;
            }
        }

        [CanBeNull]
        public Chainable SkillTick(Context ctx)
        {
            return Skill.Tick(ctx);
        }

        public override Chainable Turn(Context ctx)
        {
            // A stunned fighter does nothing this turn, its skill included.
            if (Mods.Any(m => m.GetModType() == FModType.Stun))
            {
                return ctx.Renderer.Empty();
            }
            // An enchanted fighter skips its skill. A skill that returns null falls through to a
            // normal attack or move.
            if (!IsEnchanted() && Skill.IsRecharged())
            {
                var c = Skill.PvpApply(ctx, this);
                if (c != null) return c;
            }
            if (_target != null && _target.IsAlive() && _target.CurrentTeam != CurrentTeam &&
                ctx.PathFinder.IsWithinRadiusLinear(Location, _target.Location, Radius))
            {
                return DoAttack(_target, ctx);
            }
            // Picks a new enemy: r.First is the target. The code attacks when r.Second is the
            // current tile, does nothing when it is null, and otherwise moves to it.
            var r = Map.Q.PvpEnemy(CurrentTeam).ClosestAttackable(Location, Radius, f => f._backLine ? 0 : 1);
            _target = r.First;
            if (_target == null) return ctx.Renderer.Empty();
            var toTile = r.Second;
            if (toTile == Location) return DoAttack(_target, ctx);
            if (toTile == null) return ctx.Renderer.Empty();
            return DoMove(toTile, ctx);
        }

        private Chainable DoMove(Tile location, Context ctx)
        {
            // Recharge is added before the move is made and drawn.
            var c = Skill.AddForPvp(ctx.SkillManager.StepRecharge, ctx);
            MoveToLocation(location);
            return c.Then(ctx.Renderer.EnemyMove(this, location, true));
        }

        private Chainable DoAttack(Fighter target, Context ctx)
        {
            Chainable c = ctx.Renderer.Empty();
            // Damage is rolled before anything is queued. Credit for it goes to the Shaman mod's
            // owner when one controls this fighter.
            var damage = target.CalculateDamage(this, ctx);
            var type = AttackType;
            var fromMod = Mods.FirstOrDefault(m => m.GetModType() == FModType.Shaman);
            var from = fromMod == null ? this : ((ModShaman) fromMod).Owner;
            c.Fork(ctx.Renderer.ShowEffect(type == AttackType.Slash ? SoundEffect.Sword : SoundEffect.Gun, null))
                .Then(ctx.Renderer.Attack(Location, target.Location, damage, type))
                .Then(target.IncreaseHp(-damage.Value, from, ctx));
            // Checked after IncreaseHp has run, so a killing hit earns KillRecharge. Attacker and
            // target gain their recharges only when the target survives a positive hit.
            if (target.IsAlive() && damage.Value > 0)
            {
                c.Then(Skill.AddForPvp(ctx.SkillManager.AttackRecharge, ctx));
                c.Then(target.Skill.AddForPvp(ctx.SkillManager.DamageRecharge, ctx));
            }
            else
            {
                c.Then(Skill.AddForPvp(ctx.SkillManager.KillRecharge, ctx));
            }
            return c;
        }

        [CanBeNull]
        public Chainable UpdateMods([NotNull] Context ctx)
        {
            var extraArmor = 0;
            var stun = false;
            EnchantEffect = IsEnchanted();
            var fire = false;
            foreach (var m in Mods)
            {
                switch (m.GetModType())
                {
                    case FModType.Armor:
                        extraArmor += ((ModArmor) m).Value;
                        break;
                    case FModType.Fire:
                        fire = true;
                        break;
                    case FModType.Stun:
                        stun = true;
                        break;
                    case FModType.Shaman:
                        break;
                    default:
                        // Any mod type other than the four handled here throws.
                        throw new ArgumentOutOfRangeException();
                }
            }
            ExtraArmor = extraArmor;
            // Fire takes precedence over stun when both are present.
            Effect = fire ? CharacterEffect.Fire : stun ? CharacterEffect.Stun : CharacterEffect.None;
            CurTeam = CurrentTeam;
            MapManager.UpdateFlags(this);
            return ctx.Renderer.UpdateMapObject(this);
        }

        public bool IsEnchanted()
        {
            return Mods.Any(m => m.GetModType() == FModType.Shaman);
        }

        public override MapObjectType GetMapObjectType()
        {
            return MapObjectType.Fighter;
        }

        public bool IsAlive()
        {
            return Health > 0;
        }

        public Damage CalculateDamage(Fighter attacker, Context ctx)
        {
            // Example: dodge 0.3 against AntiDodge 0.1 passes 0.2 to RandomBool. At 0 or below no
            // roll is made, so no random draw is used up.
            var dodge = Dodge - attacker.AntiDodge;
            var dodged = dodge > 0 && ctx.RandomBool(dodge);
            if (dodged)
            {
                return new Damage(0, false, true);
            }
            var crit = attacker.Crit - AntiCrit;
            var critted = crit > 0 && ctx.RandomBool(crit);
            // Example: Attack 100 with a crit at multiplier 1.5 gives 150. Armor 20 + ExtraArmor 5
            // - IgnoreArmor 10 = 15, leaving 135, which is then kept at 0 or more and capped at
            // current Health.
            var att0 = (int) (attacker.Attack * (critted ? attacker.CritMultiplier : 1));
            var a = Armor + ExtraArmor - attacker.IgnoreArmor;
            if (a < 0) a = 0;
            var dmg = att0 - a;
            if (dmg < 0) dmg = 0;
            if (dmg > Health) dmg = Health;
            return new Damage(dmg, critted, false);
        }

        public Chainable IncreaseHp(int value, [CanBeNull] Fighter owner, [NotNull] Context ctx)
        {
            var c = ctx.Renderer.Empty();

            var pre = Health;
            // Health is clamped to [0, MaxHealth] and delta is what actually changed, so overkill
            // and overheal are not credited. A heal gives a negative delta, which lowers the
            // owner's TotalDamage.
            Health += value;
            if (Health > MaxHealth) Health = MaxHealth;
            if (Health < 0) Health = 0;
            var delta = pre - Health;
            if (owner != null) owner.TotalDamage += delta;

            if (Health == 0)
            {
                Location.RemoveObject(this);
                // Evaluated after Health reached 0, so this fighter no longer counts as alive.
                var last = !ctx.Fighters.Any(f => f.IsAlive() && f.Team == Team);
                c.Then(Hide(ctx));
                c.Then(Skill.PvpHeroDead(ctx));
                if (last)
                {
                    // If the fallen side is the one the view is shown for, only a pause is queued;
                    // otherwise rewards are shown at the fallen fighter's tile.
                    if (Team == ctx.TargetTeam)
                    {
                        // side wins - defeat
                        c.Then(ctx.Renderer.Wait(1.0));
                    }
                    else
                    {
                        c.Then(ctx.PvpReward.ShowRewards(Location, ctx));
                    }
                }
                return c;
            }
            return c.Then(ctx.Renderer.UpdateMapObject(this));
        }
    }
}
