/*
 * The player-controlled character. It derives its stats from stamina, agility, strength, level and
 * summed passive bonuses. Act turns directional input into a move, a box opening, NPC talk or a
 * target choice. Act only queues animations and may set _target; the hit comes later from Attack,
 * which keeps a live adjacent target or picks a new one within radius one. An active Net on the
 * hero's tile blocks both moving and attacking, and Turn does nothing, so the hero acts only
 * through input.
 */
using System.Collections.Generic;
using coregame.engine.action.impl;
using coregame.engine.boost;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.input;
using coregame.engine.mapobject;
using coregame.engine.support;
using coregame.engine.tile;
using utils.lang;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl
{
    public class Hero : Character
    {
        /// <summary>
        /// Ids of entries in _passiveBonuses; each Get* method below adds the bonus stored under
        /// its id to its base formula.
        /// </summary>
        private const int MovementSpeedBonus = 43;
        private const int HealthPointsBonus = 44;
        private const int AttackPointsBonus = 45;
        private const int ArmorBonus = 46;
        private const int CritBonus = 47;
        private const int DodgeBonus = 48;
        private const int AntiCritBonus = 49;
        private const int AntiDodgeBonus = 50;
        private const int IgnoreArmorBonus = 51;

        private readonly int _agility;
        private readonly int _stamina;
        private readonly int _strength;
        private Enemy _target;
        /// <summary>
        /// Duplicate ids in extraBoosts are summed, e.g. two entries for id 44 with 5 and 10 give
        /// 15 extra health.
        /// </summary>
        private readonly Dictionary<int, double> _passiveBonuses = new Dictionary<int, double>(); // id, value
        /// <summary>
        /// Set by Immortal(); switches MinHealth from 0 to 1.
        /// </summary>
        private bool _immortal;

        public Hero(JSONNode config, JSONNode proto) : base(config, proto)
        {
            _stamina = proto["stamina"].AsInt;
            _agility = proto["agility"].AsInt;
            _strength = proto["strength"].AsInt;

            var boosts = proto["extraBoosts"].AsArray;
            
            foreach (JSONNode boost in boosts)
            {
                var boostId = boost["bonusId"].AsInt;
                var boostValue = boost["value"].AsDouble;

                if (_passiveBonuses.ContainsKey(boostId))
                {
                    _passiveBonuses[boostId] += boostValue;
                }
                else
                {
                    _passiveBonuses[boostId] = boostValue;
                }
            }

            // The bonuses must be loaded before this line because GetBaseMaxHealth reads the
            // health bonus; Health starts full.
            MaxHealth = GetBaseMaxHealth();
            Health = MaxHealth;
            CalculateStats(out Damage, out Armor, out Effect);
            CurTeam = F.Ally;
        }
        
        /// <summary>
        /// Multiplier read from bonus id 43; 1.0 when no such bonus exists.
        /// </summary>
        public double GetMovementSpeed()
        {
            return _passiveBonuses.GetOrDefault(MovementSpeedBonus, 1.0);
        }

        public override MapObjectType GetMapObjectType() =>
            MapObjectType.Hero;

        protected int GetBaseMaxHealth()
        {
            // Example: stamina 30 at level 3 gives 50 + 30 + 8 = 88 before the bonus, and stamina
            // 20 at level 1 gives exactly 50. The health bonus is truncated to an int before it is
            // added.
            return (int)(50 + (_stamina - 20) * 3 + (Level - 1) * (Level - 1) * 2 + 0.5) + (int)_passiveBonuses.GetOrDefault(HealthPointsBonus, 0.0);
        }

        protected override int GetBaseAttack()
        {
            // Adding 0.5 before the int cast rounds non-negative results to the nearest integer.
            // Level 1, agility 20, strength 10 and AttackSpeed 1.0 give 1 + 20 + 30 - 40 = 11.
            return (int)((Level + _agility + _strength * 3 - 40) * AttackSpeed + 0.5) + (int)_passiveBonuses.GetOrDefault(AttackPointsBonus, 0.0);
        }

        protected override int GetBaseArmor()
        {
            // The fraction grows with agility and shrinks as level raises its denominator: agility
            // 100 at level 1 gives 100 × 120 / 585 ≈ 20.5, rounded to 21. Ignore-armor below uses
            // the same shape with 1.5 instead of 1.2.
            return (int)(_agility * Level * (_agility * 1.2 / (_agility + 400 + 85 * Level)) + 0.5) + (int)_passiveBonuses.GetOrDefault(ArmorBonus, 0.0);
        }

        protected override int GetBaseIgnoreArmor()
        {
            return (int)(_agility * Level * (_agility * 1.5 / (_agility + 400 + 85 * Level)) + 0.5) + (int)_passiveBonuses.GetOrDefault(IgnoreArmorBonus, 0.0);
        }

        protected override double GetBaseCrit()
        {
            // Chance as a fraction: agility 28 gives (2 + 2) × 0.01 = 0.04. Dodge uses the same
            // formula, while anti-crit and anti-dodge divide agility by 21.
            return (2 + (double)_agility / 14) * 0.01 + _passiveBonuses.GetOrDefault(CritBonus, 0.0);
        }

        protected override double GetBaseAntiCrit()
        {
            return (2 + (double)_agility / 21) * 0.01 + _passiveBonuses.GetOrDefault(AntiCritBonus, 0.0);
        }

        protected override double GetBaseDodge()
        {
            return (2 + (double)_agility / 14) * 0.01 + _passiveBonuses.GetOrDefault(DodgeBonus, 0.0);
        }

        protected override double GetBaseAntiDodge()
        {
            return (2 + (double)_agility / 21) * 0.01 + _passiveBonuses.GetOrDefault(AntiDodgeBonus, 0.0);
        }

        public override Chainable Attack(Context ctx)
        {
            // An active net on the hero's own tile prevents any attack.
            if (Location.Qu.Filter(MapObjectType.Net).Filter(n => ((Net) n).Active()).Exists())
            {
                return ctx.Renderer.Empty();
            }
            // check target
            if (_target != null && !_target.IsAlive())
            {
                _target = null;
            }
            // if we've already got a target, attack it
            if (_target != null && Location.InRadius(_target.Location, 1))
            {
                return DoAttack(ctx);
            }
            // attack any other target
            _target = Location
                .Qu.Circle(1)
                .Filter<Enemy>(F.Enemy)
                .Filter(e => e.Lifetime > 0)
                .Any();
            // Only enemies within radius one with positive Lifetime are candidates. When none
            // exists _target stays null and nothing is queued.
            if (_target == null)
            {
                return ctx.Renderer.Empty();
            }
            return DoAttack(ctx);
        }

        public override Chainable Turn(Context ctx) =>
            ctx.Renderer.Empty();

        /// <summary>
        /// Checks run in a fixed order: map edge, net, box, NPC, enemy, obstacle, then the move.
        /// The first match ends the input, so an enemy on the tile turns the input into a target
        /// choice instead of a step.
        /// </summary>
        public void Act(PlayerInput playerInput, Context ctx)
        {
            // Any input other than the four directions leaves the tile null, which Sea() rejects
            // as off the map.
            Tile tile = null;
            if (playerInput == PlayerInput.Up)
                tile = Location.UpTile;
            else if (playerInput == PlayerInput.Down)
                tile = Location.DownTile;
            else if (playerInput == PlayerInput.Right)
                tile = Location.RightTile;
            else if (playerInput == PlayerInput.Left)
                tile = Location.LeftTile;

            // edge of map
            if (!tile.Sea())
            {
                ShowInvalidMove(playerInput, ctx);
                // WrongInput is recorded for the map edge and for obstacles; the net case below
                // only plays the refusal.
                ctx.WrongInput = playerInput;
                return;
            }
            if (Location.Qu.Filter(MapObjectType.Net).Filter(n => ((Net) n).Active()).Exists())
            {
                ShowInvalidMove(playerInput, ctx);
                return;
            }
            // box
            Box box = tile.Qu.Filter<Box>(MapObjectType.Box).Any();
            if (box != null)
            {
                // Opening a box plays a zero-damage attack animation forked with the box's own
                // open chain, and the hero stays in place.
                ctx.Then(ctx.Renderer.Attack(Location, tile, new Damage(0, false, false), AttackType()).Fork(box.Open(ctx)));
                return;
            }
            // npc
            Npc npc = tile.Qu.Filter<Npc>(MapObjectType.Npc).Any();
            if (npc != null)
            {
                ctx.Then(npc.ShowBubble(ctx));
                return;
            }
            // attack
            Enemy enemy = tile.Qu.Filter<Enemy>(F.Enemy).Any();
            if (enemy != null)
            {
                // Only the target is chosen here; the hit comes from the next Attack call, which
                // finds this target adjacent.
                _target = enemy;
                return;
            }
            // obstacle
            if (!tile.CanStep())
            {
                ShowInvalidMove(playerInput, ctx);
                ctx.WrongInput = playerInput;
                return;
            }
            // move
            ctx.Then(ext.Action.OpenMap(tile, 1, true));
            ctx.Then(new ActionHeroMove(this, tile).Apply(ctx));
            // items
            tile.Qu.Filter(MapObjectType.Collectable, MapObjectType.Chest).ForEach(m =>
                ctx.Then(m.Turn(ctx)));
            ctx.StatisticsManager.AddAchivement("move");
            // teleport
            var mapObject = tile.Qu.Filter(MapObjectType.Teleport).Any();
            if (mapObject != null)
            {
                ctx.Then(((Teleport)mapObject).Transfer(ctx));
            }
        }

        private void ShowInvalidMove(PlayerInput playerInput, Context ctx)
        {
            // Builds the coordinates the input aimed at. Up lowers y and Down raises it; any other
            // input leaves the hero's own position.
            int x = Location.X;
            int y = Location.Y;
            if (playerInput == PlayerInput.Left)
                x--;
            if (playerInput == PlayerInput.Right)
                x++;
            if (playerInput == PlayerInput.Up)
                y--;
            if (playerInput == PlayerInput.Down)
                y++;
            ctx.Then(ctx.Renderer.InvalidHeroMove(this, x, y));
        }

        public override AttackType AttackType() =>
            mapobject.AttackType.Slash;

        private Chainable DoAttack(Context ctx) =>
            new AttackAction(this, _target).Apply(ctx);

        public void Immortal() => _immortal = true;

        protected override Chainable OnHpChanged(int oldHealth, int newHealth, Context ctx)
        {
            // The delta is taken from the current Health. Zero or negative counts as lose_hp, and
            // the signed delta is passed to AddMany unchanged.
            int delta = Health - oldHealth;
            ctx.StatisticsManager.AddMany(delta > 0 ? "gain_hp" : "lose_hp", delta);

            // The low-health hook runs only while the hero is still alive.
            return IsAlive() ? ctx.KinoManager.OnLowHealth(Health, MaxHealth, ctx) : ctx.Renderer.Empty();
        }

        protected override int MinHealth() => _immortal ? 1 : 0;
    }
}
