// Stand-in for NGUI's lists (UITable, UIDraggablePanel, UIDragPanelContents): the table lays its children out; nothing drags the panel, so it stays at the top.
using UnityEngine;

public class UITable : MonoBehaviour
{
    public int columns;                 //!< 0: all in one row, as NGUI
    public Vector2 padding = Vector2.zero;

    //! Lays the active children out in order, left to right then row after row downwards, each cell the size of the child's widgets.
    public void Reposition()
    {
        float x = 0f, y = 0f, rowHeight = 0f;
        int column = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            Rect r = widgetRect(child);
            child.localPosition = new Vector3(x + padding.x - r.xMin, -(y + padding.y) - r.yMax, child.localPosition.z);
            x += r.width + padding.x * 2f;
            rowHeight = Mathf.Max(rowHeight, r.height + padding.y * 2f);
            if (++column >= columns && columns > 0) { column = 0; x = 0f; y += rowHeight; rowHeight = 0f; }
        }
    }

    //! The area of the child's widgets in the child's space, each widget centred on its position and sized by its scale (NGUI 2).
    static Rect widgetRect(Transform child)
    {
        float xMin = 0f, yMin = 0f, xMax = 0f, yMax = 0f;
        bool first = true;
        Vector3 cs = child.lossyScale;
        foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
        {
            Vector3 p = child.InverseTransformPoint(w.transform.position), s = w.transform.lossyScale;
            Vector2 half = new Vector2(w.relativeSize.x * s.x / cs.x, w.relativeSize.y * s.y / cs.y) * 0.5f;
            xMin = first ? p.x - half.x : Mathf.Min(xMin, p.x - half.x);
            yMin = first ? p.y - half.y : Mathf.Min(yMin, p.y - half.y);
            xMax = first ? p.x + half.x : Mathf.Max(xMax, p.x + half.x);
            yMax = first ? p.y + half.y : Mathf.Max(yMax, p.y + half.y);
            first = false;
        }
        return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
    }
}

public class UIDraggablePanel : MonoBehaviour
{
    public void ResetPosition() { }
}

public class UIDragPanelContents : MonoBehaviour
{
    public UIDraggablePanel draggablePanel;
}
