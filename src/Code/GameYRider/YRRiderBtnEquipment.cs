/*
 * Keeps an equipment button positioned over a point on the 3D rider, and can show a special marker
 * for one gear category.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRRiderBtnEquipment : MonoBehaviour
{
    #region --- Members ---

    public string m_category;
    public YRRiderView m_view;
    public Transform m_target;
    public RectTransform m_parentBox;
    public RectTransform m_box;
    public Camera m_camera;

    public GameObject m_special;

    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // showSpecial
    // -----------------------------------------------
    public void showSpecial(string _category, bool _show = true)
    {
        // Calls for other categories are ignored, so a category can be sent to every button at
        // once.
        if (_category == m_category)
        {
            m_special.SetActive(_show);
        }
    }

    // -----------------------------------------------
    // Update
    // -----------------------------------------------
    public void Update()
    {
        if (m_target != null)
        {
            // Each frame this projects the target's world position to screen space, then converts
            // it into m_parentBox's local space so m_box sits over the target.
            Vector2 position = m_camera.WorldToScreenPoint(m_target.position);
            Vector2 viewport;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parentBox, position, m_camera, out viewport);
            m_box.localPosition = new Vector3(viewport.x, viewport.y, 0f);
        }
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
