/*
 * Plays the PvP intro: coloured bands fill in above and below centre, a logo fades in and out
 * while shrinking, and each side's name and crest, when one is set, show for a fixed window. Each
 * piece is an AniHelper with add, animate and destroy callbacks plus a start and end time. The
 * enumerator ticks all of the helpers with ElapsedTime and yields a frame until every one reports
 * done. It then destroys the top and bottom containers.
 */
using System.Collections.Generic;
using coregame.engine.support;
using coregame.renderer.maneuver.raw.helpers;
using ui.layout.core;
using ui.layout.windows.clans;
using ui.x.iface;
using UnityEngine;

namespace coregame.renderer.maneuver.raw
{
    public class PvpAnimationManeuver : EnumeratorManeuver
    {
        readonly IObj _root;
        readonly PlayerInfo _attacker;
        readonly PlayerInfo _defender;

        public PvpAnimationManeuver(IObj root, PlayerInfo attacker, PlayerInfo defender)
        {
            _root = root;
            _attacker = attacker;
            _defender = defender;
        }

        protected override IEnumerable<int> Actions()
        {
            // LocalStorage.UserId is parsed with int.Parse, which throws if it isn't an integer.
            // The id is used to colour the local player's side blue and the other side orange.
            var myId = int.Parse(system.storage.LocalStorage.UserId);

            var orange = new Color32(255, 183, 000, 255);
            var blue = new Color32(000, 207, 255, 255);

            // The top container is offset by -360 and the bottom one by +360. Both use level 1400,
            // and the names and crests use 1402, so those draw over the bands.
            var top = ui.x.X.DivFixed(height: -360, level: 1400).AddTo(_root);

            var topBarA = ui.x.X.ImgFilledRight("ui.pvp.band");
            // The top bands take the defender's colour and the bottom bands take the attacker's
            // colour.
            topBarA.Color = _defender.Id == myId ? blue : orange;
            var topBarB = ui.x.X.ImgFilledLeft("ui.pvp.band");
            topBarB.Color = _defender.Id == myId ? blue : orange;

            var bottom = ui.x.X.DivFixed(height: 360, level: 1400).AddTo(_root);
            var bottomBarA = ui.x.X.ImgFilledLeft("ui.pvp.band");
            bottomBarA.Color = _attacker.Id == myId ? blue : orange;
            var bottomBarB = ui.x.X.ImgFilledRight("ui.pvp.band");
            bottomBarB.Color = _attacker.Id == myId ? blue : orange;

            var actions = new List<AniHelper>();

            void AddLogo()
            {
                var logo = ui.x.X.Img("ui.pvp.icon", level: 1400);

                void Animate(double v)
                {
                    // The opacity a rises as v*5 while v is below 0.2, falls as (1-v)*5 above 0.8,
                    // and is 1 in between. The scale goes from 1.5 down to 1 as a rises. For
                    // example, v = 0.1 gives a = 0.5 and scale 1.25.
                    var a = v < 0.2 ? v * 5 : v > 0.8 ? (1 - v) * 5 : 1;
                    var scale = 1.5 - a / 2.0;

                    logo.Opacity = a;
                    logo.ScaleX = scale;
                    logo.ScaleY = scale;
                }

                // The logo lives from time 0 to 2.5, the longest window, so it is the last piece
                // removed.
                actions.Add(new AniHelper(() => _root.Add(logo), Animate, logo.Destroy, 0, 2.5));
            }

            AddLogo();

            void AddTopA()
            {
                // The fill uses v*4, so it is full by v = 0.25.
                void Animate(double v) => topBarA.FillPercent = v * 4;

                actions.Add(new AniHelper(() => top.Add(topBarA), Animate, topBarA.Destroy, 0, 2));
            }

            void AddTopB()
            {
                // The second band runs from 2 to 2.5 and empties as v grows.
                void Animate(double v) => topBarB.FillPercent = 1 - v;

                actions.Add(new AniHelper(() => top.Add(topBarB), Animate, topBarB.Destroy, 2, 2.5));
            }

            AddTopA();
            AddTopB();

            void AddBottomA()
            {
                void Animate(double v) => bottomBarA.FillPercent = v * 4;

                actions.Add(new AniHelper(() => bottom.Add(bottomBarA), Animate, bottomBarA.Destroy, 0, 2));
            }

            void AddBottomB()
            {
                void Animate(double v) => bottomBarB.FillPercent = 1 - v;

                actions.Add(new AniHelper(() => bottom.Add(bottomBarB), Animate, bottomBarB.Destroy, 2, 2.5));
            }

            AddBottomA();
            AddBottomB();

            void AddTopName()
            {
                // With no crest (-1) the name sits at -360; with a crest it moves to -480.
                var name = ui.x.Txt.PvpName(system.localization.L.Fixed(_defender.Name),
                    _defender.Id == myId,
                    _defender.Crest == -1 ? -360 : -480,
                    1402);

                // The name is static; it only appears and disappears at the window bounds of 0.5
                // and 2.
                void Animate(double v)
                {
                }

                actions.Add(new AniHelper(() => _root.Add(name), Animate, name.Destroy, .5, 2));
            }

            AddTopName();

            // A crest is added only when the defender's Crest is not -1.
            if (_defender.Crest != -1)
            {
                void AddTopCrest()
                {
                    var crest = ui.x.X.DivFixed(height: -360, level: 1402)[Crest.Large(_defender.Crest)];

                    void Animate(double v)
                    {
                    }

                    actions.Add(new AniHelper(() => _root.Add(crest), Animate, crest.Destroy, .5, 2));
                }

                AddTopCrest();
            }

            void AddBottomName()
            {
                // The attacker's name mirrors the defender's: 360 with no crest and 240 with one.
                var name = ui.x.Txt.PvpName(system.localization.L.Fixed(_attacker.Name),
                    _attacker.Id == myId,
                    _attacker.Crest == -1 ? 360 : 240,
                    1402);

                void Animate(double v)
                {
                }

                actions.Add(new AniHelper(() => _root.Add(name), Animate, name.Destroy, .5, 2));
            }

            AddBottomName();

            // The same crest rule applies to the attacker.
            if (_attacker.Crest != -1)
            {
                void AddBottomCrest()
                {
                    var crest = ui.x.X.DivFixed(height: 360, level: 1402)[Crest.Large(_attacker.Crest)];

                    void Animate(double v)
                    {
                    }

                    actions.Add(new AniHelper(() => _root.Add(crest), Animate, crest.Destroy, .5, 2));
                }

                AddBottomCrest();
            }

            bool done;

            do
            {
                // The flag is reset every pass. &= on bool does not short-circuit, so every
                // helper's Tick runs each frame even after one reports not done.
                done = true;

                foreach (var a in actions)
                {
                    done &= a.Tick(ElapsedTime);
                }

                if (!done)
                {
                    // Yields one frame before ticking the helpers again.
                    yield return 0;
                }
            }
            while (!done);

            // Runs only after every helper reports done; the helpers destroy their own pieces.
            top.Destroy();
            bottom.Destroy();
        }
    }
}
