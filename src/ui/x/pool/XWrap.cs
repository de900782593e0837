/*
 * Bundles a pooled GameObject with its RectTransform and optional Image, SButton and
 * TextMeshProUGUI, and keeps its sibling order in step with a depth through a shared ZTree. The
 * constructor inserts the depth once to get an id, later depth changes update that id, and each
 * call returns the sibling index to apply. Destroy hides the object, sorts it last and hands it
 * back to its pool, and Activate resets it when it is reused.
 */
using TMPro;
using ui.x.support;
using UnityEngine;
using UnityEngine.UI;
using utils.lang;

namespace ui.x.pool {
    public class XWrap {
        public readonly int Type;
        public readonly GameObject Go;
        public readonly RectTransform Transform;
        public readonly Image Image;
        public readonly SButton Btn;
        public readonly TextMeshProUGUI TmPro;
        private readonly int _id;
        private readonly ZTree _zTree;
        private readonly XPool _pool;

        private bool _active;
        private int _z;

        public XWrap(int type, GameObject go, RectTransform transform, Image image, SButton btn,
            TextMeshProUGUI text, int z, ZTree zTree, XPool pool) {
            Type = type;
            Go = go;
            Transform = transform;
            Image = image;
            Btn = btn;
            TmPro = text;
            _active = true;
            _z = z;
            _zTree = zTree;
            _pool = pool;
            if (_zTree != null) {
                // The tree returns an id, used for later updates, and the sibling index for this
                // depth.
                Pair<int, int> rez = _zTree.Insert(_z);
                _id = rez.First;
                Transform.SetSiblingIndex(rez.Second);
            }
        }

        public void Activate(int z) {
            _active = true;
            _z = z;
            Go.SetActive(true);
            if (_zTree != null) {
                Transform.SetSiblingIndex(_zTree.Update(_id, _z));
            }

            // Resets the transform and colour left by the wrapper's previous use.
            Transform.localPosition = Vector3.zero;
            Transform.localScale = Vector3.one;
            Transform.localRotation = Quaternion.identity;

            if (Image != null) {
                Image.color = Color.white;
            }
        }

        public void Destroy() {
            if (_zTree == null) throw new System.InvalidOperationException("Cannot destroy root");
            _active = false;
            Go.SetActive(false);
            // The maximum depth sorts the hidden object after all live ones.
            _z = int.MaxValue;
            Transform.SetSiblingIndex(_zTree.Update(_id, _z));
            _pool.DisposeInternal(this);
        }

        public void SetZ(int z) {
            // Ignored while the wrapper is pooled, for the root, or when the depth is unchanged.
            if (_active && _z != z && _zTree != null) {
                _z = z;
                Transform.SetSiblingIndex(_zTree.Update(_id, _z));
            }
        }
    }
}
