// Unity engine stand-in: cameras and lights hold state and render nothing; camera projections are plain perspective maths on the fixed Screen size.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2 }

    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();

        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public float depth;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        public Camera() { all.Add(this); }

        public static Camera main
        {
            get
            {
                all.RemoveAll(c => c == null);
                return all.Find(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));
            }
        }

        float PixelWidth => rect.width * Screen.width;
        float PixelHeight => rect.height * Screen.height;
        float HalfHeightAt(float z) => Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;

        /// <summary>
        /// This stub always uses a perspective projection and never reads orthographicSize, unlike
        /// an orthographic Unity camera.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeightAt(p.z), w = h * PixelWidth / PixelHeight;
            return new Vector3(0.5f + p.x / (2f * w), 0.5f + p.y / (2f * h), p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(rect.x * Screen.width + v.x * PixelWidth, rect.y * Screen.height + v.y * PixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeightAt(position.z), w = h * PixelWidth / PixelHeight;
            float vx = (position.x - rect.x * Screen.width) / PixelWidth, vy = (position.y - rect.y * Screen.height) / PixelHeight;
            return transform.position + transform.rotation * new Vector3((vx - 0.5f) * 2f * w, (vy - 0.5f) * 2f * h, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, (origin - transform.position).normalized);
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }
}
