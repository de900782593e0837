/*
 * Starts a core-game battle from a JSON config and wires its engine, renderer, skill footer and a
 * touch stick together, then polls the mouse button each tick to turn drags into directional
 * input. The engine gets its renderer before Start, and stick polling begins only after the engine
 * has started.
 */
using coregame;
using coregame.engine.skill;
using coregame.engine;
using coregame.engine.input;
using coregame.renderer;
using UnityEngine;
using ui.managers;
using library.tutorialItem;
using tutor.runner;
using utils.SimpleJSON;
using system;
using system.sound;
using System;
using System.IO;

namespace ui.layout.core
{
    public class CoreSandbox
    {
        /// <summary>
        /// Reads the config from a file and runs it with attempt and mission ids of -1 and slot 0.
        /// </summary>
        public CoreSandbox (String filename) :
            this (-1, 0, -1, JSON.Parse(File.ReadAllText(filename)))
        {
            
        }
        public CoreSandbox (int attemptId, int slotId, int missionId, JSONNode config)
        {
            var engine = new CoreEngine(config);
            if (engine.Stage == 11)
                Audio.Jungle();
            else
                Audio.Seagull();
            
            Scenarios.RegisterMissionTutorials(missionId, engine.AddScenario);
            
            var skills = engine.Skills;
            
            var stick = new Stick();
            
            var renderer = new UiRenderer (attemptId, slotId, missionId, engine.Stage, stick);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            // Presses on full skills go to the renderer's UseSkillClick; the footer is then handed
            // to both the renderer and MFooter.
            var footer = new CoreFooter (skills, renderer.UseSkillClick, engine.SpeedUpCost);
            renderer.Footer = footer;
            MFooter.CoregameFooter(footer, engine);
            MMain.Coregame (renderer.Pane);
            engine.SetRenderer (renderer);
            engine.Start();
            
            TestJostick.Start (stick);
        }
    }
    
    public static class TestJostick
    {
        private static Stick _stick;
        private static Vector2 _touchOrigin = new Vector2();
        private static bool _touched;
        
        public static void Start (Stick stick)
        {
            ui.scene.Ticker.OnTick += Listen;
            _stick = stick;
        }

        public static void Stop ()
        {
            ui.scene.Ticker.OnTick -= Listen;
        }
        
        /// <summary>
        /// Direction of the current drag, or null when nothing is pressed or the drag is inside the
        /// dead zone.
        /// </summary>
        public static coregame.engine.input.PlayerInput CurrentInput { get; private set; }
            
        private static void Listen ()
        {
            // The first tick with the button down records the origin and shows the stick centred;
            // release clears the input and hides the stick.
            if (!_touched && Input.GetMouseButton (0))
            {
                _touched = true;
                _touchOrigin = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
                _stick.Show();
                _stick.SetPos (0, 0);
            }
            else if (_touched && !Input.GetMouseButton (0))
            {
                _touched = false;
                CurrentInput = null;
                _stick.Hide();
            }
            else if (_touched)
            {
                var dx = Input.mousePosition.x - _touchOrigin.x;
                var dy = Input.mousePosition.y - _touchOrigin.y;
                // Dead zone of 70 by summed axis distance, then the larger axis wins: dx 50, dy
                // -30 sums to 80 and gives Right, while dx 30, dy 30 sums to 60 and gives null.
                if (Math.Abs (dx) + Math.Abs (dy) < 70)
                    CurrentInput = null;
                else if (Mathf.Abs (dx) > Mathf.Abs (dy))
                    CurrentInput = dx > 0 ? PlayerInput.Right : PlayerInput.Left;
                else
                    CurrentInput = dy > 0 ? PlayerInput.Up : PlayerInput.Down;
                _stick.SetPos (dx, dy);
            }
        }
    }
}
