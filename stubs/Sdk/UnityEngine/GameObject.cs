// Stand-in for UnityEngine.GameObject: holds its components and (through its transform) its children; draws nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>Every live object without a parent, in creation order.</summary>
        public static readonly List<GameObject> Roots = new List<GameObject>();

        internal readonly List<Component> Components = new List<Component>();
        private bool _activeSelf = true;
        private Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform.Attach(this);
            Components.Add(_transform);
            // Every new object is recorded as a root here; Unity keeps no such public list.
            Roots.Add(this);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (Destroyed || !_activeSelf) return false;
                Transform p = _transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now) Host.ActiveChanged(this, now);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                // A RectTransform replaces the plain Transform, keeping parent and children.
                if (type.IsInstanceOfType(_transform)) return _transform;
                Transform t = (Transform)Activator.CreateInstance(type, true);
                t.Attach(this);
                t.TakeOver(_transform);
                Components[Components.IndexOf(_transform)] = t;
                _transform = t;
                return t;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.Attach(this);
            Components.Add(c);
            Host.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in Components)
                if (c is T t && !c.Destroyed) return t;
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in Components)
                if (c is T t && !c.Destroyed) list.Add(t);
            return list.ToArray();
        }

        /// <summary>A snapshot of every live component, for the host loop.</summary>
        public List<Component> ComponentList()
        {
            return new List<Component>(Components);
        }

        /// <summary>Every live object, roots first then their children depth-first.</summary>
        public static List<GameObject> All()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in Roots.ToArray()) Collect(root, all);
            return all;
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            for (int i = 0; i < go._transform.childCount; i++)
                Collect(go._transform.GetChild(i).gameObject, all);
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            for (int i = _transform.childCount - 1; i >= 0; i--)
                _transform.GetChild(i).gameObject.OnDestroyed();
            foreach (Component c in Components.ToArray())
                if (!c.Destroyed) c.OnDestroyed();
            _transform.SetParent(null);
            Roots.Remove(this);
        }
    }
}
