/*
 * Starts a PvP battle from a JSON config or file, passing the outcome arguments straight to
 * PvpEngine, and shows its renderer pane with a PvpFooter built from the engine's skills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using coregame.pvp;
using coregame.renderer;
using ui.managers;
using utils.lang;
using utils.SimpleJSON;
using UnityEngine;

namespace ui.layout.core
{
    public class PvpSandbox
    {
        public PvpSandbox (String filename) :
            this (JSON.Parse(File.ReadAllText(filename)))
        {
        }
        
        public PvpSandbox (JSONNode config, int winTeam = 0, int deltaPlace = 0, List<Pair<int, int>> rewards = null)
        {
            var engine = new PvpEngine (config, winTeam, deltaPlace, rewards);
            
            // Ids are all 0, stage is 4 and no stick is passed, so this battle has no touch stick.
            var renderer = new UiRenderer (0, 0, 0, 4, null);
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            var footer = new PvpFooter (engine.Skills);
            MWindow.PopAll();
            MFooter.PvpFooter (footer);
            renderer.PvpFooter = footer;
            MMain.Coregame (renderer.Pane);
            engine.SetRenderer (renderer);
            engine.Start();
        }
    }
}
