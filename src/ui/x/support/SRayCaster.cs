/*
 * Replaces Unity's graphic raycast with SButton's shared target list. It converts the pointer's
 * screen position to world coordinates with Camera and then divides by Ui._scale.
 */
using System.Collections.Generic;
using ui.resolution;
using ui.x.core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ui.x.support
{
    public class SRayCaster : GraphicRaycaster
    {
        public Camera Camera;

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            var vector = 
                Camera.ScreenToWorldPoint(eventData.position);

            double x = vector.x / Ui._scale;
            double y = vector.y / Ui._scale;

            var target = SButton.Raycast(x, y);
            // At most one result is added: the target that SButton.Raycast selected.
            if (target != null) resultAppendList.Add(new RaycastResult
            {
                gameObject = target.GetGo()
            });
        }
    }
}
