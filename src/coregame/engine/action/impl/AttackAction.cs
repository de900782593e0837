/*
 * Resolves one hit between two characters. The damage is rolled once, achievements and skill hooks
 * are recorded for whichever side is the hero, and the animations are queued on a chainable that
 * the caller plays.
 */
using System;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.support;
using coregame.engine.tile;
using coregame.model.tile;
using JetBrains.Annotations;
using UnityEngine;

namespace coregame.engine.action.impl {
    public class AttackAction : Action {

        private readonly mapobject.impl.Character _attacker;
        private readonly mapobject.impl.Character _target;

        public AttackAction(mapobject.impl.Character attacker, mapobject.impl.Character target)
        {
            _attacker = attacker;
            _target = target;
        }

        public override Chainable Apply(Context ctx) {
            #region Animate

            Chainable animation = ctx.Renderer.Empty();

            // Computed once and shared by the achievements, the animation and the HP change, so
            // they agree on crit and dodge.
            Damage damage = _target.CalculateDamage(_attacker, ctx);

            #region Attacker part

            // Only a hero attacker earns achievements and gets the sword animation, which runs
            // alongside the hit through Fork.
            if (_attacker.GetMapObjectType() == mapobject.MapObjectType.Hero) {

                ctx.StatisticsManager.AddAchivement("attack");
                if (damage.IsCrit) {
                    ctx.StatisticsManager.AddAchivement("crit");
                }

                animation.Fork(ctx.Renderer.AnimateSwords(_attacker));
            }
            #endregion

            // OnGetDamage is called on every hit on the hero, including dodged ones.
            if (_target.GetMapObjectType() == mapobject.MapObjectType.Hero) {
                ctx.SkillManager.OnGetDamage();

                ctx.StatisticsManager.AddAchivement("attacked");

                if (damage.IsDodge) {
                    ctx.StatisticsManager.AddAchivement("dodge");
                }
            }
            var attackType = _attacker.AttackType();

            // Only a non-hero attacker with a slash attack uses the sword sound; the hero and
            // every other attack type use the gun sound.
            SoundEffect effect = _attacker.GetMapObjectType() != mapobject.MapObjectType.Hero &&
                                 attackType == mapobject.AttackType.Slash
                ? SoundEffect.Sword
                : SoundEffect.Gun;
            // The sound is forked, then the attack animation plays, then the HP change follows.
            animation.Fork(ctx.Renderer.ShowEffect(effect, null))
                .Then(ctx.Renderer.Attack(_attacker.Location, _target.Location, damage, attackType))
                .Then(_target.IncreaseHp(-damage.Value, ctx));
            #endregion

            // Read right after IncreaseHp has been called, so a killing blow is reported here
            // once.
            if (!_target.IsAlive()) {
                ctx.SkillManager.OnKill();
            }

            return animation;
        }
    }
}
