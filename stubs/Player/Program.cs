// The host's part, a stand-in for Unity's player: it makes the scene's objects (Unity made them from the
// scene file, which is not written), runs frames through UnityEngine.Host and, between frames, reads commands
// from standard input, one a line:
//   tap <GameObject name, shown text, sprite key or tutorial tag>   tap the middle of the topmost active match:
//                   the topmost raycast target there gets the click; then run a frame. "tap <what> #N" taps
//                   the N-th match counted from the topmost (two buttons with one label)
//   key <name>      hold the key for one frame (Input.GetKey)
//   type <text>     finish the open on-screen keyboard with the text, then run a frame
//   login <token>   the user completes the next social login dialog, which gives this access token
//   ad              the ad network fills the next rewarded video (a blank one, watched to the end)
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
using ui.x;
using ui.x.core;
using ui.x.raw;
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
                        else
                        {
                            GameObject hit = Host.Tap(TapPoint(target));
                            if (hit == null) Console.WriteLine("tap: nothing to hit under \"" + arg + "\"");
                            else Console.WriteLine("tap: " + Describe(hit, SpriteKeys()));
                        }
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
                    case "login":
                        Facebook.Unity.FB.NextLoginToken = arg;
                        break;
                    case "ad":
                        GoogleMobileAds.Api.RewardBasedVideoAd.Instance.LoadForTests(true);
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

        /// <summary>
        /// The topmost active object by name, then by shown text, then by image sprite key (the pooled UI
        /// objects are unnamed), then by tutorial tag.
        /// </summary>
        private static GameObject FindTarget(string what)
        {
            // "<what> #N": the N-th match counted from the topmost (e.g. the second of two buttons with one label).
            int nth = 1;
            int hash = what.LastIndexOf(" #", StringComparison.Ordinal);
            if (hash > 0 && int.TryParse(what.Substring(hash + 2), out nth)) what = what.Substring(0, hash);
            else nth = 1;
            List<GameObject> all = GameObject.All();
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in all)
                if (go.activeInHierarchy && go.name == what) found.Add(go);
            if (found.Count > 0) return Nth(found, nth);
            foreach (GameObject go in all)
            {
                if (!go.activeInHierarchy) continue;
                TMP_Text text = go.GetComponent<TMP_Text>();
                if (text != null && (text.ShownText.Trim() == what || text.text == what)) found.Add(go);
            }
            if (found.Count > 0) return Nth(found, nth);
            Dictionary<object, string> keys = SpriteKeys();
            foreach (GameObject go in all)
            {
                if (!go.activeInHierarchy) continue;
                Image image = go.GetComponent<Image>();
                string key;
                if (image != null && image.sprite != null && keys.TryGetValue(image.sprite, out key) && key == what)
                    found.Add(go);
            }
            if (found.Count > 0) return Nth(found, nth);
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

        /// <summary>
        /// Where a finger taps to press what shows the object: its middle, when the topmost target there is the
        /// button that holds it in the UI tree (or it is in no button); else a point of that button where it is
        /// topmost, its middle first (a label drawn beside its button, e.g. a stage name under the stage; a
        /// marker drawn over part of it). The click goes to whatever is topmost at the point.
        /// </summary>
        private static Vector2 TapPoint(GameObject target)
        {
            Vector2 own = ScreenPoint(target);
            GameObject button = ButtonOf(target);
            if (button == null || Host.Hit(own) == button) return own;
            Vector2 middle = ScreenPoint(button);
            RectTransform rt = button.GetComponent<RectTransform>();
            Vector3 scale = button.transform.lossyScale;
            float w = rt == null ? 0 : rt.sizeDelta.x * scale.x, h = rt == null ? 0 : rt.sizeDelta.y * scale.y;
            // The middle, then points on rings further out, as a finger looks for the part of the button left visible.
            for (int ring = 0; ring <= 9; ring++)
                for (int i = -ring; i <= ring; i++)
                    for (int j = -ring; j <= ring; j++)
                    {
                        if (Math.Max(Math.Abs(i), Math.Abs(j)) != ring) continue;
                        Vector2 p = new Vector2(middle.x + i * w / 20, middle.y + j * h / 20);
                        if (Host.Hit(p) == button) return p;
                    }
            return middle;
        }

        private static Vector2 ScreenPoint(GameObject go)
        {
            Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
            return new Vector2(p.x, p.y);
        }

        /// <summary>
        /// The object of the nearest button (XBtn) at or above the object's UI node: the pooled objects lie flat
        /// under the root, so the node tree is walked from the UI root.
        /// </summary>
        private static GameObject ButtonOf(GameObject target)
        {
            const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
            XObj root = typeof(UiRoot).GetField("_instance", flags)?.GetValue(null) as XObj;
            return root == null ? null : ButtonOf(root, null, target);
        }

        private static GameObject ButtonOf(XObj node, GameObject button, GameObject target)
        {
            GameObject go = null;
            try
            {
                go = node.GetGo();
            }
            catch (NullReferenceException)
            {
                // A hidden node or one without a Unity object.
            }
            if (node is XBtn && go != null) button = go;
            if (go == target) return button;
            foreach (FList list in new[] { node.BChildren, node.FChildren })
                for (int i = 0; list != null && i < list.Count; i++)
                {
                    GameObject found = ButtonOf(list[i], button, target);
                    if (found != null) return found;
                }
            return null;
        }

        /// <summary>The n-th of the matches counted from the topmost (1: the topmost), or null.</summary>
        private static GameObject Nth(List<GameObject> matches, int n)
        {
            List<GameObject> left = new List<GameObject>(matches);
            GameObject top = null;
            for (int i = 0; i < n; i++)
            {
                if (left.Count == 0) return null;
                top = null;
                foreach (GameObject go in left) top = Above(top, go);
                left.Remove(top);
            }
            return top;
        }

        /// <summary>Of two objects, the one drawn later (on top): the later sibling on the first branch where their paths differ.</summary>
        private static GameObject Above(GameObject a, GameObject b)
        {
            if (a == null) return b;
            List<int> pa = SiblingPath(a), pb = SiblingPath(b);
            for (int i = 0; i < pa.Count && i < pb.Count; i++)
                if (pa[i] != pb[i]) return pb[i] > pa[i] ? b : a;
            return pb.Count > pa.Count ? b : a;
        }

        private static List<int> SiblingPath(GameObject go)
        {
            List<int> path = new List<int>();
            for (Transform t = go.transform; t != null; t = t.parent)
                path.Insert(0, t.parent == null ? GameObject.Roots.IndexOf(go.transform.root.gameObject) : t.GetSiblingIndex());
            return path;
        }

        private static string Describe(GameObject go, Dictionary<object, string> keys)
        {
            if (!string.IsNullOrEmpty(go.name) && go.name != "New Game Object") return go.name;
            TMP_Text text = go.GetComponent<TMP_Text>();
            if (text != null) return "\"" + text.ShownText + "\"";
            Image image = go.GetComponent<Image>();
            string key;
            if (image != null && image.sprite != null) return keys.TryGetValue(image.sprite, out key) ? key : image.sprite.name;
            return go.name;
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
