// Stand-in for UnityEngine.EventSystems.EventSystem, UIBehaviour and BaseRaycaster: the component bases of the UI; no input is polled.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        /// <summary>
        /// Unlike Unity's, this neither clears nor sorts the list, so hits come in object order.
        /// </summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            foreach (GameObject go in GameObject.All())
                foreach (BaseRaycaster r in go.GetComponents<BaseRaycaster>())
                    if (r.isActiveAndEnabled) r.Raycast(eventData, raycastResults);
        }
    }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }
}
