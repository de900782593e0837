/*
 * A timed hazard that counts down through colours and then burns whoever stands on it. Each Turn
 * first queues a map-object update. It then lowers Color by one (Green 2 to Orange 1 to Red 0), or
 * switches Red to None with a burn effect, or, once None, burns the hero standing there and spends
 * one unit of lifetime until the fountain removes itself.
 */
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.tile;


namespace coregame.engine.mapobject.impl
{
    public class Fountain : MapObject
    {
        // Fountain 的颜色，-1 表示空
        public const int None = -1;
        public const int Red = 0;
        public const int Orange = 1;
        public const int Green = 2;

        public int Color;

        private int _lifetime;
        private readonly int _damage;

        public Fountain(int color, Tile location, int lifetime, int damage)
        {
            Color = color;
            _lifetime = lifetime;
            _damage = damage;
            MoveToLocation(location);
        }

        public override Chainable Turn(Context ctx)
        {
            Chainable result = ctx.Renderer.UpdateMapObject(this);

            // Trace with lifetime 2: each None turn burns a hero on the tile and lowers lifetime,
            // to 1 and then 0. On that second turn the fountain also leaves its tile and hides.
            if (Color == None)
            {
                if (ctx.Hero.Location == Location)
                {
                    result.Then(ctx.Renderer.ShowEffect(new AniEffect("ani.burn"), Location)).Then(ctx.Hero.IncreaseHp(-_damage, ctx));
                }

                _lifetime--;
                if (_lifetime == 0)
                {
                    Location.RemoveObject(this);
                    result.Then(Hide(ctx));
                }
            }
            else if (Color == Red)
            {
                // The Red turn both ignites and damages, so the hero is hit on the switch turn
                // too.
                Color = None;
                result.Then(ctx.Renderer.ShowEffect(new AniEffect("ani.burn"), Location));
                if (ctx.Hero.Location == Location)
                {
                    result.Then(ctx.Hero.IncreaseHp(-_damage, ctx));
                }
            }
            else
            {
                Color--;
            }
            
            return result;
        }

        public override MapObjectType GetMapObjectType() =>
            MapObjectType.Fountain;
    }
}
