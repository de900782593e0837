/*
 * A non-steppable story character. It activates once its activation trigger fires, reveals itself,
 * queues its dialogue lines in config order and leaves the map when its deactivation trigger
 * fires. Turn checks activation while inactive and deactivation while active, and Activate also
 * checks deactivation right away. When the hero walks into it, Hero.Act calls ShowBubble.
 */
using System.Collections.Generic;
using coregame.engine.action.impl;
using coregame.engine.ctx;
using coregame.engine.mapobject.boss.activation;
using coregame.engine.mapobject.mod;
using utils.lang;
using utils.SimpleJSON;

namespace coregame.engine.mapobject.impl
{
    public class Npc : StaticItem
    {
        private string _bubble;
        public readonly string AssetKeyFrame;

        private readonly CoreTrigger _activation;
        private readonly CoreTrigger _deactivation;
        
        private bool _active;

        /// <summary>
        /// Each entry pairs a text key with the "left" flag passed to ShowStoryDialog.
        /// </summary>
        private readonly List<Pair<string, bool>> _dialogues = new List<Pair<string, bool>>();

        public Npc(JSONNode config, JSONNode proto) : base(config, proto)
        {
            AssetKeyFrame = proto["assetKeyFrame"].Value;

            foreach (JSONNode c in config["texts"].AsArray)
            {
                _dialogues.Add(new Pair<string, bool>(c["key"].Value, c["left"].AsBool));
            }

            _bubble = config["bubble"].Value;
            
            _activation = CoreTrigger.FromJson(config["activation"], this);
            _deactivation = CoreTrigger.FromJson(config["deactivation"], this);

            Steppable = false;
        }

        public override Chainable Turn(Context ctx)
        {
            Mods.DecCooldowns();

            var res = ctx.Renderer.UpdateMapObject(this);

            // Activation is checked only until the first activation, since _active is only ever
            // set to true.
            if ((!_active) && _activation.IsFired(ctx))
            {
                res.Then(Activate(ctx));
            }

            // This also runs on the activation turn, right after Activate's own check.
            if (_active)
                res.Then(CheckDeactivate(ctx));
            return res;
        }

        public Chainable Activate(Context ctx)
        {
            _active = true;
            var res = ctx.Renderer.Empty();
            if (Location.FogOfWar)
            {
                res.Then(ext.Action.OpenMap(Location, 0, true));
            }
            foreach (var p in _dialogues)
            {
                res.Then(ctx.Renderer.ShowStoryDialog(p.First, AssetKey, p.Second));
            }
            res.Then(CheckDeactivate(ctx));
            return res;
        }

        public Chainable ShowBubble(Context ctx)
        {
            // Each call replaces the bubble in Mods and queues a redraw.
            Mods.Bubble = new MBubble(_bubble, 2);
            return ctx.Renderer.UpdateMapObject(this);
        }

        private Chainable CheckDeactivate(Context ctx)
        {
            if (_deactivation.IsFired(ctx))
            {
                // Removal from the tile happens before the hide render is returned.
                Location.RemoveObject(this);
                return ctx.Renderer.HideMapObject(this);
            }
            return ctx.Renderer.Empty();
        }

        public override MapObjectType GetMapObjectType() =>
            MapObjectType.Npc;
    }
}
