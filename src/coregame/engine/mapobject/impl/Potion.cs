/*
 * A pickup that acts when the hero stands on it: it leaves its tile, hides, runs the action parsed
 * from proto and fires the die hook. Value copies the heal amount when that action is ActionHeal
 * and stays 0 for any other action.
 */
using coregame.engine.ctx;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl
{
    public class Potion : StaticItem
    {
        private readonly action.Action _action;
        public readonly int Value;

        public Potion(JSONNode config, JSONNode proto) : base(config, proto)
        {
            _action = action.Action.FromJson(proto["action"]);
            if (_action is action.impl.ActionHeal)
            {
                Value = (_action as action.impl.ActionHeal).Value;
            }
        }

        public override Chainable Turn(Context ctx)
        {
            Chainable result = ctx.Renderer.Empty();
            Hero hero = ctx.Hero;
            if (hero.Location == Location)
            {
                Location.RemoveObject(this);
                result.Then(ctx.Renderer.HideMapObject(this)).Then(_action.Apply(ctx)).Then(ctx.KinoManager.OnDie(Id, ctx));
            }
            return result;
        }

        public override MapObjectType GetMapObjectType() =>
            MapObjectType.Potion;
    }
}
