/*
 * Fades a UIPanel's alpha from 0 to 1 over UIController's UIScreenTransitionTime, then removes
 * this component. On start it destroys any UIScreenFadeOut components on the same object, so the
 * two scripts don't both set alpha. Skip jumps straight to full opacity.
 */
using UnityEngine;
using YRTools.Unity;

/// <summary>
/// Purpose: Fade in UI screen behavior
/// </summary>
public class UIScreenFadeIn : MonoBehaviour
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
            Debug.LogError("[UIScreenFadeIn] Can't find UIPanel. Aborting Fade In");
            this.Skip();
            Destroy(this);
        }

        UIScreenFadeOut[] fadesOut = GetComponents<UIScreenFadeOut>();
        if (fadesOut.Length > 0)
        {
            foreach (UIScreenFadeOut f in fadesOut)
            {
                Destroy(f);
            }
        }

        m_StartingTime = Time.time;

        gameObject.SetActive(true);

        // Caching the inverse turns each step into a multiplication. For example, a 0.5 s
        // transition gives 2, so t reaches 1 after half a second.
        cachedTransitionTimeInverse = 1.0f / Singleton<UIController>.Instance.UIScreenTransitionTime;
    }


    void FixedUpdate()
    {
        t = (Time.time - m_StartingTime) * cachedTransitionTimeInverse;
        // Lerp clamps t, so alpha stays at 1 if t overshoots on the last step before the component
        // is destroyed.
        m_UIPanel.alpha = Mathf.Lerp(0.0f, 1.0f, t);

        if (t >= 1f)
        {
            Destroy(this);
        }
    }


    public void Skip()
    {
        m_UIPanel = GetComponent<UIPanel>();
        if (m_UIPanel != null)
        {
            m_UIPanel.alpha = 1.0f;
        }
        else
        {
            Debug.LogError("[UIScreenFadeIn] m_UIPanel is null");
        }

        Destroy(this);
    }


}
