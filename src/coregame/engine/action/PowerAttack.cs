/*
 * Deals the same fixed damage from one owner to a list of targets. A gun sound is forked, each
 * target's hit animation and HP loss run side by side, and kills among non-fighter targets are
 * reported to the skill manager.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.support;
using coregame.pvp;
using JetBrains.Annotations;

namespace coregame.engine.action {
    public static class PowerAttack {
        public static Chainable Apply(MapObject owner, List<MapObject> targets, AttackType attackType, int damage,
            Context ctx) {
            Chainable result = ctx.Renderer.Empty();
            result.Fork(ctx.Renderer.ShowEffect(SoundEffect.Gun, null));

            // A Fighter target uses the Fighter overload, which casts the owner to Fighter; any
            // other target is cast to Character.
            result.WhenAll(targets.Select(t => {
                return ctx.Renderer.Attack(owner.Location, t.Location, new Damage(damage, false, false), attackType)
                    .Then(t.GetMapObjectType() == MapObjectType.Fighter
                        ? ((Fighter) t).IncreaseHp(-damage, (Fighter) owner, ctx)
                        : ((Character) t).IncreaseHp(-damage, ctx));
            }).ToArray());

            // This runs after every IncreaseHp call, since ToArray already forced them all while
            // building the group. Kills of Fighter targets are not reported to OnKill.
            foreach (var target in targets) {
                if (target.GetMapObjectType() != MapObjectType.Fighter) {
                    var c = (Character)target;
                    if (!c.IsAlive()) {
                        ctx.SkillManager.OnKill();
                    }
                }
            }

            return result;
        }
    }
}
