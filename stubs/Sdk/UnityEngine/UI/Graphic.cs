// Stand-in for UnityEngine.UI.Graphic, MaskableGraphic and IClippable: the colour and raycast flag a UI element holds; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface IClippable
    {
        void SetClipRect(Rect value, bool validRect);
    }

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }
    }

    public abstract class MaskableGraphic : Graphic, IClippable
    {
        /// <summary>The clip rect last set by a parent mask, and whether it applies.</summary>
        public Rect ClipRect { get; private set; }
        public bool ClipRectValid { get; private set; }

        public virtual void SetClipRect(Rect value, bool validRect)
        {
            ClipRect = value;
            ClipRectValid = validRect;
        }
    }
}
