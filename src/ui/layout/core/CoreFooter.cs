/*
 * Builds the in-battle footer of five skill slots plus a speed-up popup, and keeps each slot's
 * look in step with its skill's charge. GetPane creates a SkillUpdater for each non-null skill it
 * draws, and the tick handler hooked in the constructor drives them with the current time.
 * Pressing a slot below cap opens the popup, which buys that charge by reward video or for rubies
 * through an engine input. Stop unhooks the tick and destroys the updaters' bound values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using coregame;
using coregame.engine.input;
using coregame.renderer;
using coregame.engine.skill;
using system;
using system.localization;
using ui.layout.resource;
using ui.managers;
using ui.q.types;
using ui.scene;
using ui.x;
using ui.x.iface;
using ui.x.prop;
using ui.x.support;
using UnityEngine;
using UnityEngine.Events;
using state;
using state.video;
using system.sound;

namespace ui.layout.core
{

    public class CoreFooter
    {
        
        private readonly Action<Skill> _useHandler;
        private readonly int _speedUpCost;
        /// <summary>
        /// Skill id of the slot that last opened the popup; both purchase paths send this id to the
        /// engine.
        /// </summary>
        private int _speedUpSkillId;
        private readonly List<Skill> _skills;
        private readonly AVar<bool> _speedUp = new AVar<bool>(false);
        /// <summary>
        /// Cleared as soon as a video is requested and never set again here, so the video button is
        /// offered at most once per footer.
        /// </summary>
        private readonly AVar<bool> _hasVideo = new AVar<bool>(Video.HasCoreGameVideo.Get());
        private readonly List<SkillUpdater> _skillUpdaters = new List<SkillUpdater>();
        private int _spentRubies;
        
        public CoreFooter (List<Skill> skills, Action<Skill> useHandler, int speedUpCost)
        {
            _useHandler = useHandler;
            _speedUpCost = speedUpCost;
            _skills = new List<Skill>();
            // Always five slots: extra skills are dropped and missing ones become null, which
            // SkillNode draws as an empty frame.
            for (var i = 0; i < 5; i++)
                _skills.Add(skills.Count > i ? skills[i] : null);
            // Until GetPane runs there are no updaters, so Tick never reaches an updater whose
            // Filler is unset.
            Ticker.OnTick += Tick;
        }

        public void Stop ()
        {
            Ticker.OnTick -= Tick;
            foreach (var s in _skillUpdaters)
                s.Stop();
        }
        
        private void Tick ()
        {
            var t = Time.time;
            foreach (var updater in _skillUpdaters)
                updater.Tick(t);   
        }

        public void HideSpeedUp ()
        {
            _speedUp.Set(false);
        }
        
        private IObj SkillNode (Skill skill)
        {
            if (skill == null)
                return SkillFrame.Normal(null, null);
            var updater = new SkillUpdater(skill);
            _skillUpdaters.Add(updater);
            return X
                .Btn ("ui.frame.ability",
                    () =>
                    {
                        // A skill below its cap opens the popup and turns automatic play off
                        // instead of using the skill.
                        if (skill.Amount < skill.Cap)
                        {
                            _speedUpSkillId = skill.SkillId;
                            _speedUp.Set(true);
                            UiRenderer.Auto.Set(false);
                        }
                        else
                            _useHandler(skill);
                    })
                [
                    X.Img (skill.GetAssetKey(), 0, -1) [
                        updater.Filler = X.ImgFilledRadial ("ui.shade.black50", 100, 100),
                        X.ImgSliced ("coregame.ability.glow", updater.glowShow, 144, 144, 0, 0, 0, 0, null, 2),
                        X.Img (updater.aniAssetKey, updater.aniShow, 0, 2)
                    ],
                    X.ImgFixed ("coregame.ability.bar", updater.canSpeedUp, null, null, 0, 0, 0, 0, Anchor.MiddleBottom, null, 0, -18)
                    [
                        X.ImgFixed ("coregame.ability.speedup", null, null, 0, 0, 0, 0, null, null, 2)
                    ]
                ];
        }
        
        public IObj GetPane (ICoreEngine engine)
        {
            // A full-screen layer with the slot row and, above it, a transparent overlay button
            // shown while _speedUp is true; tapping outside the popup closes it without buying.
            return X.Div (U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 100000) [
                X.ImgSlicedFixed ("ui.marginal.footer.back", U.Parent, null, 0, 0, 0, 0, Anchor.MiddleBottom, 0, 0)
                [
                    X.HDiv (U.Parent, U.Parent, 0, 0, 0, 0, 22) [_skills.Select (SkillNode).ToArray()]
                ],
                X.BtnSliced ("ui.shade.white00", _speedUp, () => _speedUp.Set(false), U.Parent, U.Parent, 0, 0, 0, 0, null, 1, 1, 1, 1599, null, false)
                [
                    X.ImgSlicedFixed ("ui.frame.popup", U.Content, U.Content, 0, 0, 0, 0, Anchor.MiddleBottom, 0, 172)
                    [
                        X.VDiv (null, null, 12, 12, 12, 12, 12)
                        [
                            X.BtnSliced ("ui.btn.blue", _hasVideo, () => SpeedUpForVideo (engine), 204, null, 0, 0, 0, 4, null, 1, 1, 1, 1, null, true)
                            [
                                X.HDiv (U.Parent, null, 0, 0, 0, 0, 8) [
                                    Txt.BtnGreen (L.Btn.Speedup0),
                                    X.Img ("ui.video")
                                ],
                                X.ImgFixed ("ui.marker.videocount", null, null, 0, 0, 0, 0, Anchor.RightTop, null, -8, -8)
                                [
                                    Txt.SmallerLight (Video.AvailableCoregame.CastToT())
                                ]
                            ],
                            X.BtnSliced ("splash.btn.green", () => SpeedUpForRubies (engine), 204, null, 0, 0, 0, 4, null, 1, 1, 1, 1, null, true)
                            [
                                X.HDiv (U.Parent, null, 0, 0, 0, 0, 8) [
                                    Txt.BtnGreen (L.Btn.Speedup0),
                                    X.Img ("res.gem.tiny"),
                                    Txt.BtnGreen ((L)_speedUpCost)
                                ]
                            ]
                        ]
                    ]
                ]
            ];
        }

        private void SpeedUpForVideo (ICoreEngine engine)
        {
            _hasVideo.Set(false);
            GameState.RewardVideoState.WatchVideoLocal(res =>
            {
                // The skill id is read when the video result arrives, and on success the engine
                // gets a video purchase for it; on failure only an error notice is shown.
                if (res)
                    engine.FeedPlayerInput(PlayerInput.BuySkillInBattle(true, _speedUpSkillId));
                else
                    MWindow.Notify(L.Wnd.Title.Error, L.Notify.Ad.Unsuccessful);
            });
            _speedUp.Set(false);
        }
        
        private void SpeedUpForRubies (ICoreEngine engine)
        {
            var p = GameState.OfTypeId(2).NumValue.Get();
            // Earlier purchases count against the balance read here: with 30 rubies, a cost of 10
            // and 20 already spent, 30 < 30 is false and the purchase goes through; the next one
            // compares 30 with 40 and shows the no-rubies window.
            if (p < _spentRubies + _speedUpCost)
            {
                MWindow.NoRubies();
                return;
            }
            engine.FeedPlayerInput(PlayerInput.BuySkillInBattle(false, _speedUpSkillId));
            _spentRubies += _speedUpCost;
            _speedUp.Set(false);
        }

        private class SkillUpdater
        {
            
            public readonly AVar<bool> glowShow = new AVar<bool>(false);
            public readonly AVar<string> aniAssetKey = new AVar<string>("ani.skillglow");
            public readonly AVar<bool> aniShow = new AVar<bool>(false);
            public readonly AVar<bool> canSpeedUp = new AVar<bool>(true);
            public IImg Filler;
            
            private readonly Skill _skill;
            /// <summary>
            /// -1 means charging, 0 to 4 the animation frames after filling, 5 the steady glow; it
            /// starts at -1 because the bound values' defaults already match that state.
            /// </summary>
            private int _stateCache = -1;
            /// <summary>
            /// Time of the last tick below cap; a skill full from the first tick measures from -1
            /// and goes straight to state 5.
            /// </summary>
            private double _lastT = -1;
            
            public SkillUpdater (Skill skill)
            {
                _skill = skill;
            }

            public void Tick (double time)
            {
                var rem = _skill.Cap - _skill.Amount;
                if (rem < 0)
                    rem = 0;
                if (rem > 0)
                    _lastT = time;
                // Twelve states per second after filling: 0.25 s after the last tick below cap
                // gives s = 3 and the key "ani.skillglow_3"; from about 0.42 s on, s is held at 5,
                // which hides the animation and shows the glow.
                var s = rem > 0 ? -1 : (int) ((time - _lastT) * 12);
                if (s > 5)
                    s = 5;
                if (s != _stateCache)
                {
                    _stateCache = s;
                    glowShow.Set(s == 5);
                    aniAssetKey.Set(s == 0 || s == 5 ? "ani.skillglow" : "ani.skillglow_" + s);
                    aniShow.Set(s >= 0 && s <= 4);
                    canSpeedUp.Set(s == -1);
                }
                // The shade covers the uncharged share: cap 4 with 1 charge gives rem 3 and a fill
                // of 0.75.
                Filler.FillPercent = rem * 1.0 / _skill.Cap;
            }
            
            public void Stop ()
            {
                glowShow.Destroy();
                aniAssetKey.Destroy();
                aniShow.Destroy();
                canSpeedUp.Destroy();
            }
        }
    }
}
