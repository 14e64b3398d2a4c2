// Unity engine stand-in: RectTransform holds UI layout state on top of Transform; RectTransformUtility is plain maths.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        Rect ParentRect => parent is RectTransform p ? p.rect : default;

        Vector2 AnchorReference
        {
            get
            {
                Rect r = ParentRect;
                float ax = anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x, ay = anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y;
                return new Vector2(r.x + r.width * ax, r.y + r.height * ay);
            }
        }

        public Rect rect
        {
            get
            {
                Rect r = ParentRect;
                float w = r.width * (anchorMax.x - anchorMin.x) + sizeDelta.x, h = r.height * (anchorMax.y - anchorMin.y) + sizeDelta.y;
                return new Rect(-pivot.x * w, -pivot.y * h, w, h);
            }
        }

        public Vector2 anchoredPosition
        {
            get { Vector3 l = localPosition; Vector2 a = AnchorReference; return new Vector2(l.x - a.x, l.y - a.y); }
            set { Vector2 a = AnchorReference; localPosition = new Vector3(value.x + a.x, value.y + a.y, localPosition.z); }
        }

        public Vector3 anchoredPosition3D
        {
            get { Vector2 p = anchoredPosition; return new Vector3(p.x, p.y, localPosition.z); }
            set { Vector2 a = AnchorReference; localPosition = new Vector3(value.x + a.x, value.y + a.y, value.z); }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Rect r = ParentRect;
            if (axis == Axis.Horizontal) sizeDelta.x = size - r.width * (anchorMax.x - anchorMin.x);
            else sizeDelta.y = size - r.height * (anchorMax.y - anchorMin.y);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            Rect r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.xMin, r.yMin, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.xMin, r.yMax, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.xMax, r.yMax, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.xMax, r.yMin, 0f));
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Unlike Unity, with no camera this stub takes the screen point at z 0 as the world point
        /// instead of casting a forward ray onto the rect's plane. With a camera it returns false
        /// only for a ray parallel to that plane, while Unity also returns false when the plane
        /// lies behind the ray's origin.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = Vector2.zero;
            Vector3 world = new Vector3(screenPoint.x, screenPoint.y, 0f);
            if (cam != null)
            {
                Ray ray = cam.ScreenPointToRay(screenPoint);
                Vector3 normal = rect.rotation * Vector3.back;
                float along = Vector3.Dot(ray.direction, normal);
                if (Mathf.Approximately(along, 0f)) return false;
                world = ray.origin + ray.direction * (Vector3.Dot(rect.position - ray.origin, normal) / along);
            }
            Vector3 local = rect.InverseTransformPoint(world);
            localPoint = new Vector2(local.x, local.y);
            return true;
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
            => ScreenPointToLocalPointInRectangle(rect, screenPoint, cam, out Vector2 local) && rect.rect.Contains(local);
    }
}
