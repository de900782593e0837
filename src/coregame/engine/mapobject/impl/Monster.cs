/*
 * An enemy that wakes, chases and attacks, with optional one-shot speech bubbles. Turn cools down
 * mods, checks Show or Tile bubble triggers and queues an update. Unless stunned, it then advances
 * Lifetime and moves toward the closest attackable target within Aggressivity. Health triggers are
 * checked in OnHpChanged. Attack accumulates points, so AttackSpeed sets how often it strikes. A
 * Shaman boost flips the side it targets from allies to enemies.
 */
using System;
using System.Linq;
using coregame.engine.action.impl;
using coregame.engine.boost;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.dialogue;
using coregame.engine.mapobject.mod;
using coregame.engine.tile;
using JetBrains.Annotations;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl
{
    public class Monster : Enemy
    {
        /// <summary>
        /// Distance within which a target draws the monster toward it; Radius serves as the reach
        /// in the attack checks.
        /// </summary>
        public readonly int Aggressivity;

        /// <summary>
        /// Carries leftover points between turns; see Attack.
        /// </summary>
        private int _attackPoints;
        private int _stunMoves;

        private double _bubbleChance;
        private Trigger _bubbleTrigger;

        public Monster([CanBeNull] JSONNode config, JSONNode proto) : base(config, proto)
        {
            Aggressivity = proto["aggressivity"].AsInt;

            // config may be null, which leaves no bubble chance and no trigger.
            if (config != null)
            {
                _bubbleChance = config["bubbleChance"].AsDouble;
                if (config["bubbleTrigger"] != null)
                {
                    _bubbleTrigger = Trigger.FromJson(config["bubbleTrigger"]);
                }
            }
        }

        private bool IsStunned() => Boosts.Any(boost => boost.GetBoostType() == BoostType.Stun);

        public bool IsEnchanted() => Boosts.Any(boost => boost.GetBoostType() == BoostType.Shaman);

        public override Chainable Turn(Context ctx)
        {
            Mods.DecCooldowns();

            bool bubbleFired = false;
            // Each trigger fires at most once: it is cleared whether or not the random roll
            // produced a bubble.
            if (_bubbleTrigger != null)
            {
                if (_bubbleTrigger.TriggerType == TriggerType.Show && ctx.PathFinder.IsInsideScreenArea(ctx.Hero.Location, Location))
                {
                    if (ctx.RandomBool(_bubbleChance))
                    {
                        Mods.Bubble = ctx.BubbleManager.MakeBubbleForMonster(Id, ctx);
                    }
                    bubbleFired = true;
                    _bubbleTrigger = null;
                }
                else if (_bubbleTrigger.TriggerType == TriggerType.Tile)
                {
                    var triggerTiles = ((TriggerTile) _bubbleTrigger).Tiles;
                    if (triggerTiles.Any(t => t.First == ctx.Hero.Location.X && t.Second == ctx.Hero.Location.Y))
                    {
                        if (ctx.RandomBool(_bubbleChance))
                        {
                            Mods.Bubble = ctx.BubbleManager.MakeBubbleForMonster(Id, ctx);
                        }
                        bubbleFired = true;
                        _bubbleTrigger = null;
                    }
                }
            }
            
            Chainable result = ctx.Renderer.UpdateMapObject(this);

            // When a bubble fires on a fogged tile, the speaking monster's tile is revealed.
            if (bubbleFired && Location.FogOfWar)
            {
                result.Then(ext.Action.OpenMap(Location, 0, true));
            }
            
            if (IsStunned())
                return result;

            // At Lifetime -1 on a fogged tile the monster holds still, because Lifetime rises only
            // when the tile is unfogged or Lifetime is not -1. Meanwhile, any target within Radius
            // queues a reveal of the tile.
            var filteredMap = Map.Q.Filter(IsEnchanted() ? F.Enemy : F.Ally).ToList();
            if (Lifetime == -1 && Location.FogOfWar && filteredMap.Any(t => Location.InRadius(t.Location, Radius)))
            {
                result.Then(ext.Action.OpenMap(Location, 0, true));
            }

            if (!Location.FogOfWar || Lifetime != -1)
            {
                Lifetime++;
            }

            // A monster leaving -1 reaches 0 this turn and first moves on the turn after.
            if (Lifetime > 0)
            {
                var closest = Map
                    .Q.Filter(IsEnchanted() ? F.Enemy : F.Ally)
                    .Filter(a => Location.InRadius(a.Location, Aggressivity))
                    .ClosestAttackable(Location, Radius, null);

                // ClosestAttackable yields a target and a tile; the monster steps to that tile
                // unless it is already standing there.
                if (closest.First != null)
                {
                    var tile = closest.Second;
                    if (tile != Location)
                    {
                        result.Then(new MoveAction(this, tile).Apply(ctx));
                    }
                }
            }
            return result;
        }

        protected override Chainable OnHpChanged(int oldHealth, int newHealth, Context ctx)
        {
            // The health trigger fires once newHealth drops to its threshold or below, with the
            // same one-shot rule as the other triggers.
            if (_bubbleTrigger != null && _bubbleTrigger.TriggerType == TriggerType.Health && newHealth <= ((TriggerHealth) _bubbleTrigger).Value)
            {
                if (ctx.RandomBool(_bubbleChance))
                {
                    Mods.Bubble = ctx.BubbleManager.MakeBubbleForMonster(Id, ctx);
                }
                _bubbleTrigger = null;
            }
            return base.OnHpChanged(oldHealth, newHealth, ctx);
        }

        public override MapObjectType GetMapObjectType() =>
            MapObjectType.Monster;

        public override Chainable Attack(Context ctx)
        {
            // A stunned monster, or one at Lifetime 0, neither attacks nor gains points.
            if (IsStunned() || (Lifetime == 0))
            {
                return ctx.Renderer.Empty();
            }
            
            // Example with AttackSpeed 1.5 and threshold 150: turn one reaches 100 with no attack,
            // turn two reaches 200 and attacks with 50 left, and turn three reaches 150 and
            // attacks with 0 left. That gives two strikes every three turns. With no target in
            // reach, the points keep piling up.
            _attackPoints += 100;
            int turnAttackPoints = (int) Math.Round(AttackSpeed * 100);
            if (_attackPoints >= turnAttackPoints)
            {                
                var target = Map
                    .Q.Filter<Character>(IsEnchanted() ? F.Enemy : F.Ally)
                    .Filter(a => Location.CanXRayAttack(a.Location, Radius))
                    .Random();

                if (target != null)
                {
                    _attackPoints -= turnAttackPoints;
                    // The fog at the monster is opened before the attack plays.
                    return ext.Action.OpenMap(Location, 0, true).Then(new AttackAction(this, target).Apply(ctx));    
                }
            }
            return ctx.Renderer.Empty();
        }
    }
}
