/*
 * Fades the object's UIPanel from opaque to transparent over the UIController's screen transition
 * time, then deactivates the object and removes itself. Skip ends the fade at once, and Start
 * calls it when no panel is found.
 */
using UnityEngine;

/// <summary>
/// Purpose: Fade out UI screen behavior; the screen is deactivated at the end
/// </summary>
public class UIScreenFadeOut : MonoBehaviour
{

    private UIPanel m_UIPanel;
    private float m_StartingTime;
    private float cachedTransitionTimeInverse;

    private float t;


    void Start()
    {
        m_UIPanel = GetComponent<UIPanel>();

        if (m_UIPanel == null)
        {
            Debug.LogError("[UIScreenFadeOut] Can't find UIPanel. Aborting Fade Out");
            this.Skip();
            return;
        }

        // Fade-in components on the same object are destroyed so that only this fade stays on it.
        UIScreenFadeIn[] fadesIn = GetComponents<UIScreenFadeIn>();
        foreach (UIScreenFadeIn f in fadesIn)
        {
            Destroy(f);
        }

        m_StartingTime = Time.time;

        // With a transition time of 0.5 s, t is 0.5 and alpha 0.5 a quarter second after Start.
        cachedTransitionTimeInverse = 1.0f / Singleton<UIController>.Instance.UIScreenTransitionTime;
    }


    void FixedUpdate()
    {
        t = (Time.time - m_StartingTime) * cachedTransitionTimeInverse;
        m_UIPanel.alpha = Mathf.Lerp(1.0f, 0.0f, t);

        if (t >= 1f)
        {
            gameObject.SetActive(false);
            Destroy(this);
        }
    }


    /// <summary>
    /// Looks the panel up again because Start may not have run yet.
    /// </summary>
    public void Skip()
    {
        m_UIPanel = GetComponent<UIPanel>();
        if (m_UIPanel != null)
        {
            m_UIPanel.alpha = 0.0f;
        }

        gameObject.SetActive(false);
        Destroy(this);
    }


}
