/*
 * Shows an NPC portrait beside a speech bubble, over a full-screen shade button, and waits until
 * the bubble is clicked. Clicking the shade instead starts a pulse of the dialogue's scale lasting
 * Duration, timed with Time.time. Once the bubble is clicked, the next Execute destroys the shade
 * button that holds the dialogue and finishes.
 */
using ui.q.lego.windows;
using ui.q.types;
using ui.x.iface;
using ui.x.support;
using UnityEngine;

namespace coregame.renderer.maneuver.raw
{
    public class ShowStoryDialogManeuver : Maneuver
    {
        private const double Duration = .4;
        readonly IObj _pane;
        private readonly string _textKey;
        private readonly string _npcAssetKey;

        private bool _skip;
        private IObj _dialogue;
        private IObj _btn;
        /// <summary>
        /// The Time.time at which the current pulse ends; -1 means no pulse is running.
        /// </summary>
        private double _ut = -1;
        private bool _left;

        public ShowStoryDialogManeuver(IObj pane, string textKey, string npcAssetKey, bool left)
        {
            _pane = pane;
            _textKey = textKey;
            _npcAssetKey = npcAssetKey;
            _left = left;
        }

        void SkipHandler()
        {
            _skip = true;
        }

        private void ShadeClick()
        {
            // Each shade click restarts the pulse from the full Duration.
            _ut = Time.time + Duration;
        }

        protected override void Init()
        {            
            // When _left is true the portrait comes first, then the bubble. Otherwise the bubble
            // comes first and is mirrored with scaleX -1, and its inner VDiv gets its own scaleX
            // -1 to flip the text back. That layout also adds a spacer.
            _pane.Add(_btn =
                ui.x.X.BtnSliced("ui.shade.white00", ShadeClick, U.Parent, U.Parent, level: 100100)[
                    _dialogue = _left ?
                        ui.x.X.HDivFixed(
                            U.Parent, U.Content, 12, 12, bottom: 12, alignment: Anchor.MiddleBottom)[
                                ui.x.X.Img("ui.frame.metal")[
                                    ui.x.X.Img(_npcAssetKey)],
                                ui.x.X.BtnSliced("ui.area.bubble", SkipHandler, U.Parent, U.Content)[
                                    ui.x.X.VDiv(U.Parent, null, 24, 12, 12, 12, 12)[
                                        ui.x.Txt.AccentMultiline(system.localization.L.OfKey(_textKey),U.Parent, U.Default),
                                        ui.x.Txt.Normal(system.localization.L.Coregame.Click.To.Continue)
                                        ]
                                ]
                        ]
                        : ui.x.X.HDivFixed(
                            U.Parent, U.Content, 12, 12, bottom: 12, alignment: Anchor.MiddleBottom)[                                
                                ui.x.X.BtnSliced("ui.area.bubble", SkipHandler, U.Parent, U.Content, scaleX: -1)[
                                    ui.x.X.VDiv(U.Parent, null, 24, 12, 12, 12, 12, scaleX: -1)[
                                        ui.x.Txt.AccentMultiline(system.localization.L.OfKey(_textKey), U.Parent, U.Default),
                                        WinBlock.Spacer(8),
                                        ui.x.Txt.Normal(system.localization.L.Coregame.Click.To.Continue)
                                        ]
                                ],
                                ui.x.X.Img("ui.frame.metal")[
                                    ui.x.X.Img(_npcAssetKey)]
                                ]
                ]);

            // The tree is built and added to the pane before the base Init runs.
            base.Init();
        }

        protected override bool Execute()
        {
            if (_ut > 0)
            {
                var remaining = _ut - Time.time;

                if (remaining < 0)
                {
                    // Once the pulse has expired, the scale is set back to exactly 1 and the timer
                    // is cleared.
                    _ut = -1;
                    _dialogue.ScaleX = 1;
                    _dialogue.ScaleY = 1;
                }
                else
                {
                    // This turns the time left into a fraction that runs from 1 down to 0 over the
                    // pulse.
                    remaining /= Duration;

                    // Folds the remaining fraction into a triangle wave peaking at 0.25: 0.1 stays
                    // 0.1, 0.4 becomes 0.1, and 0.7 becomes 0.3 then 0.2.
                    if (remaining > 0.5) remaining = 1 - remaining;
                    if (remaining > 0.25) remaining = 0.5 - remaining;

                    // At the peak fraction of 0.25, the scale is 1 + 0.25*0.15 = 1.0375.
                    _dialogue.ScaleX = 1 + remaining * 0.15;
                    _dialogue.ScaleY = 1 + remaining * 0.15;
                }
            }

            if (_skip)
            {
                // The dialogue is a child of _btn, so this removes the whole overlay.
                _btn.Destroy();
            }

            return _skip;
        }
    }
}
