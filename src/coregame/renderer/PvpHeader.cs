/*
 * Builds the PvP match header bar once, in the constructor, and hands it to MHeader.Coregame. The
 * header shows the player level badge, one small frame per id in the team list, and a moves-left
 * counter. The moves counter and the dead overlays are bound to MovesLeft and _dead, so later
 * changes go through those variables rather than rebuilding the header. Shutdown destroys both
 * variables when the header is no longer needed.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.renderer.maneuver;
using state;
using state.assetkey;
using ui.layout.resource;
using ui.managers;
using ui.q.lego.windows;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.support;

namespace coregame.renderer
{
    public class PvpHeader
    {
        private readonly List<int> _team;
        public AVar<int> MovesLeft = new AVar<int>(0);
        /// <summary>
        /// Holds the ids of team members marked dead; each team frame's dead icon is bound through
        /// Map to whether this list contains that frame's id.
        /// </summary>
        private readonly AVar<List<int>> _dead = new AVar<List<int>>(new List<int>());

        public PvpHeader(List<int> team)
        {
            _team = team;
            MakeHeader();
        }

        public Chainable UpdateMoves(int value)
        {
            // Returns a Chainable that sets the counter only when it runs, not when UpdateMoves is
            // called.
            return M.Lambda(() => MovesLeft.Set(value));
        }

        public void SetDead(int id)
        {
            // The list is changed in place and then passed back to Set; the dead overlays read it
            // through the Map in MakeHeader.
            var l = _dead.Get();
            l.Add(id);
            _dead.Set(l);
        }

        public void Shutdown()
        {
            MovesLeft.Destroy();
            _dead.Destroy();
        }

        void MakeHeader()
        {
            // Team frames appear in the order of _team, and each one gets that id's small asset.
            // The level badge reads GameState.OfTypeId(6).
            var header =
                X.Div(U.Parent, U.Parent, level: 10000)[
                    X.ImgSlicedFixed("ui.marginal.header.back", U.Parent, alignment: Anchor.MiddleTop)[
                        X.HDiv(U.Parent, left: 20, right: 20, spacing: 14)[
                            X.Div(70, alignment: Anchor.RightTop)[
                                X.Img("res.playerlevel.header")[
                                    Txt.HeaderPlayerLvl(GameState.OfTypeId(6).NumValue.CastToT())]],
                            WinBlock.Spacer(60),
                            X.HDiv(U.Parent, alignment: Anchor.LeftMiddle, spacing: 10, top: 2, right: 0)[
                                _team.Select(m =>
                                    Frame.Small(GameState.OfTypeId(m).AssetKey(AssetSize.Small))[
                                        X.Img("coregame.dead", _dead.Map(d => d.Contains(m)))])
                                    .ToArray()
                                ],
                            WinBlock.FillSpacer(),
                            X.ImgSliced("village.ui.frame", width: 144)[
                                X.HDiv(U.Parent, left: 10, bottom: 4,
                                    alignment: Anchor.LeftMiddle)[
                                    X.Img("ui.pvp.move"),
                                    X.Div(U.Parent, right: 16, alignment: Anchor.Middle)[
                                        Txt.AhoyAccent(MovesLeft.CastToT())]]]
                            ]]];

            // The finished tree is passed on here; this class keeps no reference to it.
            MHeader.Coregame(header);
        }
    }
}
