/*
 * Keeps one lazily created pool of Unity UI objects, split into six stacks by type. Get pops a
 * pooled wrapper and reactivates it at the given depth, or else builds a new GameObject whose
 * components depend on the type. XWrap.Destroy pushes wrappers back through DisposeInternal. Every
 * non-root object is parented to the UI root's RectTransform and shares one ZTree that orders them
 * by depth.
 */
using System.Collections.Generic;
using TMPro;
using ui.x.core;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.UI;
using utils.lang;

namespace ui.x.pool {
    public class XPool {
        private static XPool _instance;

        /// <summary>
        /// Indexed by type value, so every type passed in must lie in 0..5.
        /// </summary>
        private readonly Stack<XWrap>[] _pool = new Stack<XWrap>[6];
        private readonly ZTree _zTree = new ZTree();

        XPool() {
            for (int i = 0; i < 6; i++) {
                _pool[i] = new Stack<XWrap>();
            }
        }

        private static XPool Pool {
            get { return _instance ?? (_instance = new XPool()); }
        }

        public static XWrap Get(int type, int z) {
            return Pool.GetInternal(type, z);
        }

        private XWrap GetInternal(int type, int z) {
            if (_pool[type].Count == 0) {
                return MakeNew(type, z);
            }

            XWrap w = _pool[type].Pop();
            w.Activate(z);
            return w;
        }

        public void DisposeInternal(XWrap wrap) {
            _pool[wrap.Type].Push(wrap);
        }

        private XWrap MakeNew(int type, int z) {
            GameObject go = new GameObject();
            RectTransform rectTransform = go.AddComponent<RectTransform>();
            // The root object stays unparented and gets no ZTree, so it is never re-sorted and
            // XWrap.Destroy refuses it.
            if (type != XType.Root) {
                rectTransform.SetParent(UiRoot.GetRootRt());
            }

            Image image = null;
            SButton btn = null;
            TextMeshProUGUI textMeshProUGui = null;
            RectMask2D mask = null;
            // Image, button and scroll types get an Image; button and scroll also get an SButton;
            // the text type gets a TextMeshProUGUI.
            if (type == XType.Image || type == XType.Button || type == XType.Scroll) {
                image = go.AddComponent<Image>();
            }

            if (type == XType.Button || type == XType.Scroll) {
                btn = go.AddComponent<SButton>();
            }

            if (type == XType.Text) {
                textMeshProUGui = go.AddComponent<TextMeshProUGUI>();
            }

            return new XWrap(type, go, rectTransform, image, btn, textMeshProUGui, z, type == XType.Root ? null : _zTree, this);
        }

        /// <summary>
        /// Logs the free count for each stack, in the form "0:2  1:0  ...".
        /// </summary>
        public static void PrintStat() {
            string s = string.Empty;
            for (int i = 0; i < 6; i++) {
                s += i + ":" + Pool._pool[i].Count + "  ";
            }

            Debug.Log(s);
        }
    }
}
