/*
 * Moves a given hero to a tile. Apply updates the hero's location first. It then chains the
 * renderer's move animation ahead of the KinoManager's tile-step handling for that destination.
 */
namespace coregame.engine.action.impl {
    using coregame.engine.ctx;
    using coregame.engine.mapobject.impl;
    using coregame.engine.tile;

    public class ActionHeroMove : Action {
        
        private readonly Tile _destination;
        private readonly Hero _hero;

        public ActionHeroMove(Hero hero, Tile destination) {
            _hero = hero;
            _destination = destination;
        }

        public override Chainable Apply(Context ctx) {
            // The model moves before the renderer and OnTileStep calls are built, so both of them
            // see the hero already at the destination.
            _hero.MoveToLocation(_destination);

            return Ext.Then(ctx.Renderer.HeroMove(_hero, _destination),
                ctx.KinoManager.OnTileStep(_destination, ctx));
        }
    }
}
