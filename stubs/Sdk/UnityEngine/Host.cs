// Stand-in for the Unity player loop: Host.Frame runs Awake/Start/Update and the coroutines of live MonoBehaviours, frame by frame; Host.Tap sends a click to the pointer handlers of what the raycasters find at a screen point.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        private class Script
        {
            public MonoBehaviour Behaviour;
            public bool Awoken;
            public bool Started;
            public bool EnableSent;
        }

        private enum Wait
        {
            None,
            NextFrame,
            Seconds,
            EndOfFrame,
            Custom,
            Operation,
            Other
        }

        private class Routine
        {
            public Coroutine Handle;
            public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public Wait Wait;
            public int SetFrame;
            public float ResumeAt;
            public object Target;
        }

        private static readonly List<Script> Scripts = new List<Script>();
        private static readonly Dictionary<MonoBehaviour, Script> ByBehaviour = new Dictionary<MonoBehaviour, Script>();
        private static readonly List<Routine> Routines = new List<Routine>();
        private static readonly Dictionary<Type, Dictionary<string, MethodInfo>> Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        /// <summary>
        /// Only these names are sent, so FixedUpdate, which Unity calls on a fixed timestep, never
        /// runs here, and neither does any other message, such as OnGUI.
        /// </summary>
        private static readonly string[] MessageNames = { "Awake", "Start", "Update", "LateUpdate", "OnEnable", "OnDisable", "OnDestroy" };

        /// <summary>Runs one frame: advances Time, then Start, Update, coroutines, LateUpdate and end-of-frame waits.</summary>
        public static void Frame(float deltaTime = 1f / 30f)
        {
            Input.NextFrame();
            Time.Advance(deltaTime);

            foreach (Script s in Scripts.ToArray())
            {
                if (!Live(s) || s.Started) continue;
                s.Started = true;
                Send(s.Behaviour, "Start");
            }

            foreach (Script s in Scripts.ToArray())
                if (Live(s) && s.Started) Send(s.Behaviour, "Update");

            StepRoutines(false);

            foreach (Script s in Scripts.ToArray())
                if (Live(s) && s.Started) Send(s.Behaviour, "LateUpdate");

            StepRoutines(true);
        }

        /// <summary>Holds the key (a name as Input.GetKey takes it: "up", "escape", "a") for the next frame.</summary>
        public static void PressKey(string key)
        {
            Input.Pending.Add(Input.Norm(key));
        }

        /// <summary>Finishes the open on-screen keyboard with the text (null cancels it); false when none is open.</summary>
        public static bool FinishKeyboard(string text)
        {
            return TouchScreenKeyboard.Finish(text);
        }

        /// <summary>Sends OnApplicationPause(paused) to every live script.</summary>
        public static void Pause(bool paused)
        {
            foreach (Script s in Scripts.ToArray())
            {
                if (!Live(s)) continue;
                MethodInfo m = s.Behaviour.GetType().GetMethod("OnApplicationPause",
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(bool) }, null);
                if (m == null) continue;
                try
                {
                    m.Invoke(s.Behaviour, new object[] { paused });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException ?? e);
                }
            }
        }

        /// <summary>
        /// A finger's tap at the screen point (pixels, origin bottom left): the raycasters of the event
        /// system find the topmost target there, which gets the click. The object hit, or null when
        /// nothing is there to hit.
        /// </summary>
        public static GameObject Tap(Vector2 position)
        {
            GameObject hit = Hit(position);
            if (hit != null) Click(hit, position);
            return hit;
        }

        /// <summary>The topmost object that the event system's raycasters find at the screen point, or null.</summary>
        public static GameObject Hit(Vector2 position)
        {
            if (EventSystem.current == null) return null;
            List<RaycastResult> hits = new List<RaycastResult>();
            PointerEventData probe = new PointerEventData(EventSystem.current) { position = position };
            EventSystem.current.RaycastAll(probe, hits);
            foreach (RaycastResult hit in hits)
                if (hit.gameObject != null && hit.gameObject.activeInHierarchy) return hit.gameObject;
            return null;
        }

        private static bool Click(GameObject go, Vector2 position)
        {
            if (go == null || !go.activeInHierarchy) return false;
            PointerEventData data = new PointerEventData(EventSystem.current)
            {
                position = position,
                button = PointerEventData.InputButton.Left,
                clickCount = 1,
                clickTime = Time.unscaledTime,
                eligibleForClick = true
            };
            data.pressPosition = data.position;
            bool handled = false;
            GameObject down = Handler<IPointerDownHandler>(go);
            data.pointerPress = down;
            data.rawPointerPress = go;
            if (down != null)
            {
                handled = true;
                foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(down))
                    Catch(() => h.OnPointerDown(data));
            }
            GameObject up = Handler<IPointerUpHandler>(go);
            if (up != null)
            {
                handled = true;
                foreach (IPointerUpHandler h in Handlers<IPointerUpHandler>(up))
                    Catch(() => h.OnPointerUp(data));
            }
            // Unity sends the click only when this click handler is the object that got the press;
            // this stub sends it whenever a handler is found and the object is still active.
            GameObject click = Handler<IPointerClickHandler>(go);
            if (click != null && go.activeInHierarchy)
            {
                handled = true;
                foreach (IPointerClickHandler h in Handlers<IPointerClickHandler>(click))
                    Catch(() => h.OnPointerClick(data));
            }
            return handled;
        }

        private static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Count > 0) return t.gameObject;
            return null;
        }

        private static List<T> Handlers<T>(GameObject go)
        {
            List<T> list = new List<T>();
            foreach (Component c in go.ComponentList())
            {
                if (!(c is T h) || c.Destroyed) continue;
                if (c is Behaviour b && !b.isActiveAndEnabled) continue;
                list.Add(h);
            }
            return list;
        }

        private static void Catch(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static bool Live(Script s)
        {
            return !s.Behaviour.Destroyed && s.Awoken && s.Behaviour.isActiveAndEnabled;
        }

        private static void Send(MonoBehaviour b, string message)
        {
            MethodInfo m = Find(b.GetType(), message);
            if (m == null) return;
            try
            {
                // The return value is dropped, so the body of an IEnumerator Start never runs
                // here, whereas Unity runs an IEnumerator Start as a coroutine.
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
        }

        private static MethodInfo Find(Type type, string name)
        {
            if (!Methods.TryGetValue(type, out Dictionary<string, MethodInfo> map))
            {
                map = new Dictionary<string, MethodInfo>();
                foreach (string n in MessageNames)
                {
                    for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        MethodInfo m = t.GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
                            null, Type.EmptyTypes, null);
                        if (m != null)
                        {
                            map[n] = m;
                            break;
                        }
                    }
                }
                Methods[type] = map;
            }
            return map.TryGetValue(name, out MethodInfo found) ? found : null;
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            Script s = new Script { Behaviour = b };
            Scripts.Add(s);
            ByBehaviour[b] = s;
            if (b.gameObject.activeInHierarchy) Wake(s);
        }

        private static void Wake(Script s)
        {
            if (!s.Awoken)
            {
                s.Awoken = true;
                Send(s.Behaviour, "Awake");
            }
            if (!s.Behaviour.Destroyed && s.Behaviour.enabled && s.Behaviour.gameObject.activeInHierarchy && !s.EnableSent)
            {
                s.EnableSent = true;
                Send(s.Behaviour, "OnEnable");
            }
        }

        private static void Sleep(Script s)
        {
            if (!s.EnableSent) return;
            s.EnableSent = false;
            Send(s.Behaviour, "OnDisable");
        }

        internal static void ActiveChanged(GameObject go, bool active)
        {
            Visit(go, active);
        }

        private static void Visit(GameObject go, bool active)
        {
            if (!go.activeSelf) return;
            foreach (Component c in go.ComponentList())
            {
                if (!(c is MonoBehaviour b) || !ByBehaviour.TryGetValue(b, out Script s)) continue;
                if (active) Wake(s);
                else
                {
                    Sleep(s);
                    StopAllCoroutines(b);
                }
            }
            for (int i = 0; i < go.transform.childCount; i++) Visit(go.transform.GetChild(i).gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (!(b is MonoBehaviour mb) || !ByBehaviour.TryGetValue(mb, out Script s)) return;
            if (b.gameObject == null || !b.gameObject.activeInHierarchy) return;
            if (enabled) Wake(s);
            else Sleep(s);
        }

        internal static void ComponentDestroyed(Component c)
        {
            if (!(c is MonoBehaviour b) || !ByBehaviour.TryGetValue(b, out Script s)) return;
            Sleep(s);
            if (s.Awoken) Send(b, "OnDestroy");
            StopAllCoroutines(b);
            Scripts.Remove(s);
            ByBehaviour.Remove(b);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.Destroyed || owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Routine r = new Routine { Handle = new Coroutine(owner, routine) };
            r.Stack.Push(routine);
            Routines.Add(r);
            Step(r);
            return r.Handle;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in Routines.ToArray())
                if (ReferenceEquals(r.Handle.Owner, owner)) End(r);
        }

        private static void End(Routine r)
        {
            r.Handle.Done = true;
            r.Stack.Clear();
            Routines.Remove(r);
        }

        private static void StepRoutines(bool endOfFrame)
        {
            foreach (Routine r in Routines.ToArray())
            {
                if (r.Handle.Done) continue;
                if (r.Handle.Owner.Destroyed)
                {
                    End(r);
                    continue;
                }
                if (Ready(r, endOfFrame)) Step(r);
            }
        }

        private static bool Ready(Routine r, bool endOfFrame)
        {
            switch (r.Wait)
            {
                case Wait.EndOfFrame:
                    return endOfFrame;
                case Wait.NextFrame:
                case Wait.Other:
                    return !endOfFrame && Time.frameCount > r.SetFrame;
                case Wait.Seconds:
                    return !endOfFrame && Time.frameCount > r.SetFrame && Time.time >= r.ResumeAt;
                case Wait.Custom:
                    return !endOfFrame && !((CustomYieldInstruction)r.Target).keepWaiting;
                case Wait.Operation:
                    if (endOfFrame) return false;
                    return r.Target is Coroutine c ? c.Done : ((AsyncOperation)r.Target).isDone;
                default:
                    return !endOfFrame;
            }
        }

        /// <summary>Runs the routine until it waits on something not yet ready, or ends.</summary>
        private static void Step(Routine r)
        {
            r.Wait = Wait.None;
            r.Target = null;
            // Unity has no such cap. Here, a routine that keeps resuming without waiting is parked
            // after 100000 steps and tried again next frame, instead of holding up the frame.
            for (int guard = 0; guard < 100000; guard++)
            {
                if (r.Handle.Done) return;
                if (r.Stack.Count == 0)
                {
                    End(r);
                    return;
                }
                IEnumerator top = r.Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    End(r);
                    return;
                }
                if (r.Handle.Done) return;
                if (!moved)
                {
                    r.Stack.Pop();
                    continue;
                }
                object current = top.Current;
                r.SetFrame = Time.frameCount;
                switch (current)
                {
                    case null:
                        r.Wait = Wait.NextFrame;
                        return;
                    case WaitForSeconds ws:
                        r.Wait = Wait.Seconds;
                        r.ResumeAt = Time.time + ws.Seconds;
                        return;
                    case WaitForEndOfFrame _:
                        r.Wait = Wait.EndOfFrame;
                        return;
                    case CustomYieldInstruction cy:
                        if (!cy.keepWaiting) continue;
                        r.Wait = Wait.Custom;
                        r.Target = cy;
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        r.Wait = Wait.Operation;
                        r.Target = op;
                        return;
                    case Coroutine co:
                        if (co.Done) continue;
                        r.Wait = Wait.Operation;
                        r.Target = co;
                        return;
                    case IEnumerator nested:
                        r.Stack.Push(nested);
                        continue;
                    default:
                        r.Wait = Wait.Other;
                        return;
                }
            }
            r.Wait = Wait.NextFrame;
        }
    }
}
