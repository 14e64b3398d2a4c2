/*
 * Shows the customized rider and lets the player spin it by dragging inside m_box. Update reads
 * the pointer and turns horizontal movement into a rotation speed while dragging. After release it
 * keeps that speed and lets it decay to zero, and it rotates the rider by the current speed every
 * frame without scaling by deltaTime. updateCustomization equips the rider model and stores the
 * configuration and title that the details button later opens in the avatar viewer.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRRiderView : MonoBehaviour
{
    #region --- Members ---

    public bool m_showDetails = true;
    public bool m_activateLight = true;
    public float m_DeltaMax = 10;
    public float m_RotationSpeedMax = 10f;
    public float m_AttenuationSpeed = 10f;
    public YRRiderOutfitHandler m_custo;
    public RectTransform m_box;
    public Camera m_camera;
    public GameObject m_gearSelector;
    public GameObject m_light;

    protected bool __dragging = false;
    protected float __previousX = 0;
    /// <summary>
    /// Degrees per frame applied to the rider. Starting at 0.5 gives a brief slow turn that decays
    /// once Update runs.
    /// </summary>
    protected float __rotationSpeed = 0.5f;
    protected YRRiderConfiguration __customization;
    protected string __customizationTitle = string.Empty;

    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // Awake
    // -----------------------------------------------
    public void Awake()
    {
        m_gearSelector.SetActive(m_showDetails);
        if (m_light != null)
        {
            m_light.SetActive(m_activateLight);
        }
        if (m_camera == null)
        {
            // Falls back to the UI controller's camera, which the box test in Update needs.
            m_camera = YRUIController.Instance.m_camera;
        }
    }

    // -----------------------------------------------
    // Update
    // -----------------------------------------------
    public void Update()
    {
        bool dragging = false;
        Vector2 mousePos = Vector3.zero;
        // The mouse button takes precedence over touch, and only a single touch counts, so two
        // fingers end any drag.
        if (Input.GetMouseButton(0) || Input.touches.Length == 1)
        {
            // mouse pos
            if (Input.GetMouseButton(0))
            {
                mousePos.x = Input.mousePosition.x;
                mousePos.y = Input.mousePosition.y;
            }
            else
            {
                mousePos = Input.GetTouch(0).position;
            }

            // check if in box
            if (m_camera != null)
            {
                // Dragging counts only while the pointer is inside m_box, so sliding out of the
                // box ends the drag with the last speed still set.
                dragging = RectTransformUtility.RectangleContainsScreenPoint(m_box, mousePos, m_camera);
            }
        }

        // dragging mouse
        if (dragging)
        {
            // start dragging
            if (!__dragging)
            {
                __dragging = true;
                // The first frame of a drag only records the start position and leaves the speed
                // unchanged.
                __previousX = mousePos.x;
            }
            // drag
            else
            {
                // delta
                float tmp = __previousX;
                __previousX = mousePos.x;
                // With m_DeltaMax and m_RotationSpeedMax both 10, moving from x 200 to 185 gives
                // delta 15, which is clamped to 10, for a speed of 10. Moving right gives a
                // negative speed, and a still pointer gives 0, which stops the rider.
                float delta = tmp - __previousX;
                delta = Mathf.Clamp(delta, -m_DeltaMax, m_DeltaMax);

                // rotation speed
                __rotationSpeed = delta / m_DeltaMax * m_RotationSpeedMax;
            }
        }
        // end drag
        else if (__dragging)
        {
            __dragging = false;
            // Releasing keeps __rotationSpeed, so the rider coasts and then slows in the branch
            // below.
            __previousX = 0f;
        }
        // attenuation
        else if (__rotationSpeed != 0f)
        {
            // The speed moves toward zero by deltaTime times m_AttenuationSpeed and stops at zero.
            // At 50 fps with a factor of 10, a speed of 10 drops by 0.2 per frame and stops after
            // 50 frames.
            float attenuation = Time.deltaTime * m_AttenuationSpeed;

            // attenuation
            if(__rotationSpeed > 0f)
            {
                __rotationSpeed -= attenuation;
                if(__rotationSpeed < 0f)
                {
                    __rotationSpeed = 0f;
                }
            }
            else
            {
                __rotationSpeed += attenuation;
                if(__rotationSpeed > 0f)
                {
                    __rotationSpeed = 0f;
                }
            }
        }

        // do rotation
        m_custo.transform.Rotate(0f, __rotationSpeed, 0f);
    }

    // -----------------------------------------------
    // updateCustomization
    // -----------------------------------------------
    public void updateCustomization(YRRiderConfiguration _customization, string _title = "")
    {
        __customization = _customization;
        __customizationTitle = _title;
        m_custo.Equip(_customization);
    }

    // -----------------------------------------------
    // onBtnShowDetails
    // -----------------------------------------------
    public void onBtnShowDetails()
    {
        YRUIController.Instance.openAvatarViewer(__customization, __customizationTitle);
    }

    // -----------------------------------------------
    // showGearSelector
    // -----------------------------------------------
    public void showGearSelector(bool _show)
    {
        m_showDetails = _show;
        m_gearSelector.SetActive(m_showDetails);
    }

    // -----------------------------------------------
    // showLight
    // -----------------------------------------------
    public void showLight(bool _show)
    {
        m_activateLight = _show;

        if (m_light != null)
        {
            m_light.SetActive(m_activateLight);
        }
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
