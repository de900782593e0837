/*
 * A rope trap driven by a colour timer: each Turn queues an update and lowers Color from Green 2
 * through Orange 1 to Red 0. At Red the net becomes active if the hero stands on it and otherwise
 * disappears. While active it blocks the hero's moves and attacks and spends lifetime until Untie
 * removes it.
 */
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.tile;

namespace coregame.engine.mapobject.impl
{
    public class Net : MapObject
    {
        // Environment (NET) 的颜色，-1 表示可用
        public const int None = -1;
        public const int Red = 0;
        public const int Orange = 1;
        public const int Green = 2;

        public int Color;
        
        private int _lifetime;

        public Net(int color, Tile location, int lifetime)
        {
            Color = color;
            _lifetime = lifetime;
            MoveToLocation(location);
        }

        /// <summary>
        /// Hero.Act and Hero.Attack treat only None as active.
        /// </summary>
        public bool Active() => Color == None;

        public Chainable Untie(Context ctx)
        {
            Location.RemoveObject(this);
            return Hide(ctx).Then(ctx.Renderer.ShowEffect(new AniEffect("ani.rope.remove"), Location));
        }

        public override Chainable Turn(Context ctx)
        {
            Chainable result = ctx.Renderer.UpdateMapObject(this);
            if (Color == None)
            {
                _lifetime--;
                // A net that catches the hero on the Red turn counts its lifetime only on the None
                // turns that follow, so lifetime 2 frees the hero two turns later.
                if (_lifetime == 0)
                {
                    result.Then(Untie(ctx));
                }
            }
            else if (Color == Red)
            {
                if (ctx.Hero.Location == Location)
                {
                    Color = None;
                }
                else
                {
                    Location.RemoveObject(this);
                    result.Then(Hide(ctx));
                }
            }
            else
            {
                Color--;
            }
            return result;
        }

        public override MapObjectType GetMapObjectType() =>
            MapObjectType.Net;
    }
}
