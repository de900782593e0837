// Stand-in for UnityEngine.Canvas and RenderMode: holds the render settings set on it.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public float planeDistance = 100f;
        public int sortingOrder;
    }

    public enum RenderMode
    {
        ScreenSpaceCamera = 1
    }
}
