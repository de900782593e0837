/*
 * Moves a character to a destination tile and returns the renderer's move animation. The move is
 * flagged as visible when either end lies outside the fog of war.
 */
using System;
using coregame.engine.ctx;
using coregame.engine.effect;
using coregame.engine.mapobject;
using coregame.engine.mapobject.impl;
using coregame.engine.tile;
using coregame.model.tile;

namespace coregame.engine.action.impl {
    public class MoveAction : Action {

        private readonly mapobject.impl.Character _character;
        private readonly Tile _destination;

        public MoveAction(mapobject.impl.Character character, Tile destination)
        {
            _character = character;
            _destination = destination;
        }

        public override Chainable Apply(Context ctx) {
            // Fog is read from the starting tile before MoveToLocation changes the character's
            // location.
            var originIsFof = _character.Location.FogOfWar;

            var destinationFof = _destination.FogOfWar;

            _character.MoveToLocation(_destination);

            // A fogged start with a clear destination gives true; only two fogged ends give false.
            return ctx.Renderer.EnemyMove(_character, _destination, !originIsFof || ! destinationFof);
        }
    }
}
