// The host's part, a stand-in for Unity's player: it makes the scene's objects (Unity made them from the
// scene file, which is not written), runs frames through UnityEngine.Host and, between frames, reads commands
// from standard input, one a line:
//   tap <GameObject name, shown text or tutorial tag>   click the first active match, then run a frame
//   key <name>      hold the key for one frame (Input.GetKey)
//   type <text>     finish the open on-screen keyboard with the text, then run a frame
//   frames N        run N frames
//   pause on|off    send OnApplicationPause(true|false), as when the app goes to the background and back
//   dump            print the live UI tree: names, active flag, texts and image sprite keys
//   quit            stop (so does the end of input)
// Frames run at 30 per second of wall clock, as a player would, so network replies arrive in game time
// (PLAYER_FRAME_MS sets another wall-clock time per frame, e.g. for tests).
// It draws nothing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using TMPro;
using tutor.tag;
using ui.assets;
using ui.scene;
using ui.x.core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class Program
    {
        private const float FrameTime = 1f / 30f;
        private static readonly double FrameMs =
            double.TryParse(Environment.GetEnvironmentVariable("PLAYER_FRAME_MS"), out double ms) ? ms : FrameTime * 1000;

        public static void Main()
        {
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            EventSystem.current = new GameObject("EventSystem").AddComponent<EventSystem>();
            new GameObject("Global").AddComponent<Global>();
            new GameObject("GameScene").AddComponent<GameScene>();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0) continue;
                int space = line.IndexOf(' ');
                string command = space < 0 ? line : line.Substring(0, space);
                string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
                switch (command)
                {
                    case "tap":
                        GameObject target = FindTarget(arg);
                        if (target == null) Console.WriteLine("tap: nothing active matches \"" + arg + "\"");
                        else if (!Host.Click(target)) Console.WriteLine("tap: " + target.name + " has no pointer handler");
                        else Console.WriteLine("tap: " + target.name);
                        RunFrames(1);
                        break;
                    case "key":
                        Host.PressKey(arg);
                        RunFrames(1);
                        break;
                    case "type":
                        if (!Host.FinishKeyboard(arg)) Console.WriteLine("type: no keyboard is open");
                        RunFrames(1);
                        break;
                    case "pause":
                        Host.Pause(arg == "on");
                        RunFrames(1);
                        break;
                    case "frames":
                        int n;
                        if (int.TryParse(arg, out n)) RunFrames(n);
                        else Console.WriteLine("frames: not a number: " + arg);
                        break;
                    case "dump":
                        Dictionary<object, string> keys = SpriteKeys();
                        foreach (GameObject root in GameObject.Roots.ToArray()) Dump(root, 0, keys);
                        break;
                    case "quit":
                        Environment.Exit(0);
                        break;
                    default:
                        Console.WriteLine("unknown command: " + command);
                        break;
                }
                Console.Out.Flush();
            }
            Environment.Exit(0);
        }

        private static void RunFrames(int n)
        {
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1; i <= n; i++)
            {
                Host.Frame(FrameTime);
                int ahead = (int)(i * FrameMs - clock.ElapsedMilliseconds);
                if (ahead > 0) System.Threading.Thread.Sleep(ahead);
            }
        }

        /// <summary>The first active object by name, then by shown text, then by tutorial tag.</summary>
        private static GameObject FindTarget(string what)
        {
            List<GameObject> all = GameObject.All();
            foreach (GameObject go in all)
                if (go.activeInHierarchy && go.name == what) return go;
            foreach (GameObject go in all)
            {
                if (!go.activeInHierarchy) continue;
                TMP_Text text = go.GetComponent<TMP_Text>();
                // Host.Click passes the click up to the nearest parent with a pointer handler.
                if (text != null && (text.ShownText.Trim() == what || text.text == what)) return go;
            }
            if (TagStorage.HasTag(what) && TagStorage.Find(what) is XObj tagged)
            {
                GameObject go = null;
                try
                {
                    go = tagged.GetGo();
                }
                catch (NullReferenceException)
                {
                    // A hidden element has no Unity object.
                }
                if (go != null && go.activeInHierarchy) return go;
            }
            return null;
        }

        private static void Dump(GameObject go, int depth, Dictionary<object, string> keys)
        {
            string line = new string(' ', depth * 2) + go.name;
            if (!go.activeSelf) line += " (inactive)";
            TMP_Text text = go.GetComponent<TMP_Text>();
            if (text != null) line += " \"" + text.ShownText.Replace("\n", "\\n") + "\"";
            Image image = go.GetComponent<Image>();
            if (image != null && image.sprite != null)
            {
                string key;
                line += " [" + (keys.TryGetValue(image.sprite, out key) ? key : image.sprite.name) + "]";
            }
            Console.WriteLine(line);
            if (!go.activeSelf) return;
            for (int i = 0; i < go.transform.childCount; i++) Dump(go.transform.GetChild(i).gameObject, depth + 1, keys);
        }

        /// <summary>The asset key of each loaded sprite: the game keeps the keys only in AssetManager's private table.</summary>
        private static Dictionary<object, string> SpriteKeys()
        {
            Dictionary<object, string> keys = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
            object manager = typeof(AssetManager).GetField("_instance", flags)?.GetValue(null);
            if (manager == null) return keys;
            if (typeof(AssetManager).GetField("_sprites", flags)?.GetValue(manager) is Dictionary<string, Sprite> sprites)
                foreach (KeyValuePair<string, Sprite> p in sprites)
                    if (!keys.ContainsKey(p.Value)) keys[p.Value] = p.Key;
            return keys;
        }
    }
}
