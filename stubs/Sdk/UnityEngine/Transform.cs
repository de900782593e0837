// Stand-in for UnityEngine.Transform: parent, ordered children and the local position/scale/rotation values set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform _parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        internal void TakeOver(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            localRotation = old.localRotation;
            _parent = old._parent;
            if (_parent != null) _parent.Children[_parent.Children.IndexOf(old)] = this;
            Children.AddRange(old.Children);
            foreach (Transform c in Children) c._parent = this;
            old.Children.Clear();
            old._parent = null;
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return _parent == null ? this : _parent.root; }
        }

        public int childCount
        {
            get { return Children.Count; }
        }

        /// <summary>
        /// An out-of-range index throws ArgumentOutOfRangeException here; Unity throws
        /// UnityException.
        /// </summary>
        public Transform GetChild(int index)
        {
            return Children[index];
        }

        public void SetParent(Transform p)
        {
            SetParent(p, true);
        }

        /// <summary>
        /// worldPositionStays is ignored: local values are kept as they are, while Unity, when it
        /// is true, rewrites them so the world values stay.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (_parent == p) return;
            bool was = gameObject != null && gameObject.activeInHierarchy;
            if (_parent != null) _parent.Children.Remove(this);
            else if (gameObject != null) GameObject.Roots.Remove(gameObject);
            _parent = p;
            if (p != null) p.Children.Add(this);
            else if (gameObject != null && !gameObject.Destroyed) GameObject.Roots.Add(gameObject);
            if (gameObject != null)
            {
                bool now = gameObject.activeInHierarchy;
                if (was != now) Host.ActiveChanged(gameObject, now);
            }
        }

        public int GetSiblingIndex()
        {
            return _parent == null ? GameObject.Roots.IndexOf(gameObject) : _parent.Children.IndexOf(this);
        }

        /// <summary>
        /// Does nothing for a root here; Unity reorders root objects too.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (_parent == null) return;
            List<Transform> list = _parent.Children;
            list.Remove(this);
            if (index < 0) index = 0;
            if (index > list.Count) index = list.Count;
            list.Insert(index, this);
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            // Ignores parent rotation: parent position plus local position times parent
            // lossyScale, where Unity also rotates by the parent.
            get
            {
                if (_parent == null) return localPosition;
                Vector3 p = _parent.position;
                Vector3 s = _parent.lossyScale;
                return new Vector3(p.x + localPosition.x * s.x, p.y + localPosition.y * s.y, p.z + localPosition.z * s.z);
            }
            set
            {
                if (_parent == null) { localPosition = value; return; }
                Vector3 p = _parent.position;
                Vector3 s = _parent.lossyScale;
                localPosition = new Vector3(
                    s.x == 0 ? 0 : (value.x - p.x) / s.x,
                    s.y == 0 ? 0 : (value.y - p.y) / s.y,
                    s.z == 0 ? 0 : (value.z - p.z) / s.z);
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (_parent == null) return localScale;
                Vector3 s = _parent.lossyScale;
                return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
            }
        }
    }
}
