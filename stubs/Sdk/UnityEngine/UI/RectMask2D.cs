// Stand-in for UnityEngine.UI.RectMask2D, GraphicRaycaster, CanvasScaler and Mask: components that hold their settings.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class RectMask2D : UIBehaviour
    {
        private readonly List<IClippable> _clippables = new List<IClippable>();

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Rect canvasRect
        {
            get { return rectTransform == null ? new Rect() : rectTransform.rect; }
        }

        public void AddClippable(IClippable clippable)
        {
            if (!_clippables.Contains(clippable)) _clippables.Add(clippable);
        }

        public void RemoveClippable(IClippable clippable)
        {
            _clippables.Remove(clippable);
            clippable.SetClipRect(new Rect(), false);
        }

        public virtual void PerformClipping()
        {
            foreach (IClippable c in _clippables) c.SetClipRect(canvasRect, true);
        }
    }

    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic { get; set; } = true;
    }

    public class GraphicRaycaster : BaseRaycaster
    {
        public enum BlockingObjects
        {
            None = 0,
            TwoD = 1,
            ThreeD = 2,
            All = 3
        }

        public bool ignoreReversedGraphics { get; set; } = true;
        public BlockingObjects blockingObjects { get; set; }

        /// <summary>Finds nothing: there are no drawn graphics to hit.</summary>
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
        }
    }

    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize,
            ScaleWithScreenSize,
            ConstantPhysicalSize
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0,
            Expand = 1,
            Shrink = 2
        }

        public ScaleMode uiScaleMode { get; set; }
        public float referencePixelsPerUnit { get; set; } = 100f;
        public float scaleFactor { get; set; } = 1f;
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public ScreenMatchMode screenMatchMode { get; set; }
        public float matchWidthOrHeight { get; set; }
    }
}
