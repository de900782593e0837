/*
 * Timed bomb on the map that counts its cooldown down each turn and detonates at zero. On
 * detonation it hides itself and plays the mine sound. Then, for every tile within radius, it
 * removes walls, plays a blast and damages targets. In PvP it hurts the fighters that PvpAlly
 * returns for its team and credits its owner; otherwise it hurts enemy characters and reports each
 * attack or kill to the skill manager.
 */
using coregame.engine.boost;
using coregame.engine.clinq;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.ext;
using coregame.engine.tile;
using coregame.model.tile;
using Action = coregame.engine.ext.Action;

namespace coregame.engine.mapobject.impl {
public class Barrel : MapObject {
    private int _radius;
    private int _cooldown;
    private int _damage;
    private readonly int _pvpTeam;
    private pvp.Fighter _pvpOwner;

    public Barrel(Tile location, int radius, int cooldown, int damage, int pvpTeam, pvp.Fighter pvpOwner = null) {
        MoveToLocation(location);
        _radius = radius;
        _cooldown = cooldown;
        _damage = damage;
        _pvpTeam = pvpTeam;
        _pvpOwner = pvpOwner;
    }

    /// <summary>
    /// Becomes false once the barrel has exploded, because the explosion drops the cooldown below
    /// zero.
    /// </summary>
    public bool IsActive() => _cooldown >= 0;

    public override Chainable Turn(Context ctx) {
        var result = ctx.Renderer.Empty();
        if (_cooldown == 0) {
            // The barrel leaves its tile first, but Location is still read as the centre of the
            // blast.
            Location.RemoveObject(this);
            _cooldown--;
            result.Then(Hide(ctx));
            result.Fork(ctx.Renderer.ShowEffect(effect.SoundEffect.Mine, null));
            var tiles = ctx.PathFinder.GetTilesInRadius(Location, _radius);
            foreach (var tile in tiles) {
                if (tile.TerrainType == TerrainType.Wall) {
                    result.Fork(tile.RemoveWall(Location.AssetKeyBase, ctx));
                }

                result.Fork(ctx.Renderer.ShowEffect(new AniEffect("ani.blast"), tile));
                if (ctx.IsPvp) {
                    tile.Qu.PvpAlly(_pvpTeam).ForEach(f => {
                        result.Fork(f.IncreaseHp(-_damage, _pvpOwner, ctx));
                        result.Fork(f.Skill.AddForPvp(ctx.SkillManager.DamageRecharge, ctx));
                    });
                }
                else {
                    tile.Qu.Filter<Character>(F.Enemy).ForEach(c => {
                        result.Fork(c.IncreaseHp(-_damage, ctx));
                        // IncreaseHp has already changed Health at this point, so this check tells
                        // survivors from kills.
                        if (c.IsAlive()) {
                            ctx.SkillManager.OnAttack();
                        }
                        else {
                            ctx.SkillManager.OnKill();
                        }
                    });
                }
            }
        }
        else {
            _cooldown--;
        }

        return result;
    }

    public override MapObjectType GetMapObjectType() => MapObjectType.Barrel;
}
}
