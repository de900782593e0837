// Stand-in for UnityEngine.EventSystems event data (BaseEventData, PointerEventData) and RaycastResult: plain values passed to the handlers.

namespace UnityEngine.EventSystems
{
    public class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
            currentInputModule = null;
            this.eventSystem = eventSystem;
        }

        public EventSystem eventSystem { get; private set; }
        /// <summary>
        /// This is always null here; Unity gives the event system's current module.
        /// </summary>
        public object currentInputModule { get; private set; }
    }

    public class PointerEventData : BaseEventData
    {
        /// <summary>
        /// Only Left exists here; Unity also has Right and Middle.
        /// </summary>
        public enum InputButton
        {
            Left = 0
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 pressPosition { get; set; }
        public int clickCount { get; set; }
        public float clickTime { get; set; }
        public bool eligibleForClick { get; set; }
        public InputButton button { get; set; }
        public GameObject pointerPress { get; set; }
        public GameObject rawPointerPress { get; set; }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
