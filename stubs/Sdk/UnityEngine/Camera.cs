// Stand-in for UnityEngine.Camera: holds the values set on it; Camera.main is the first enabled camera tagged MainCamera, made on first use if none exists.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        internal static readonly List<Camera> All = new List<Camera>();

        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public bool orthographic;
        public float orthographicSize = 5f;

        public Camera()
        {
            All.Add(this);
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in All)
                    if (c && c.enabled && c.gameObject != null && c.gameObject.tag == "MainCamera") return c;
                GameObject go = new GameObject("Main Camera");
                go.tag = "MainCamera";
                return go.AddComponent<Camera>();
            }
        }

        /// <summary>Orthographic mapping: screen centre is the camera position, orthographicSize is half the screen height.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unit = orthographicSize * 2f / Screen.height;
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * unit, p.y + (position.y - Screen.height / 2f) * unit, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float unit = orthographicSize * 2f / Screen.height;
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / unit + Screen.width / 2f, (position.y - p.y) / unit + Screen.height / 2f, position.z - p.z);
        }

        internal override void OnDestroyed()
        {
            All.Remove(this);
            base.OnDestroyed();
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2
    }
}
