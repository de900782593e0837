// Stand-in for UnityEngine.Input: keys the host presses are held for one frame; no mouse button is down.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<string> Held = new HashSet<string>();
        internal static readonly HashSet<string> Pending = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(string name) { return Held.Contains(Norm(name)); }
        public static bool GetMouseButton(int button) { return false; }

        internal static string Norm(string name)
        {
            return (name ?? "").Trim().ToLowerInvariant();
        }

        /// <summary>Host.Frame moves pressed keys in for this frame and drops last frame's.</summary>
        internal static void NextFrame()
        {
            Held.Clear();
            foreach (string k in Pending) Held.Add(k);
            Pending.Clear();
        }
    }
}
