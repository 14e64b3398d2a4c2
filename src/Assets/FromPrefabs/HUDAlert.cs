/*
 * Shows a title and optional subtitle alert that scales in through a TweenScale and scales back
 * out once its time is up. Awake caches the tween and labels and starts the object at zero scale.
 * ShowAlertDirectText sets text and colour, activates the object and stamps the show time, which
 * Update polls to call DismissAlert.
 */
using UnityEngine;

public class HUDAlert : MonoBehaviour
{

    //------- Public Attributes
    public float m_LastingTime = 2.0f;
    public float m_FadeInDuration = 0.5f;


    //------- Protected Attributes
    protected bool m_IsShowing = false;
    protected float m_ShowTime;

    protected TweenScale m_FadeIn;

    protected UILabel m_TitleLabel;
    protected UILabel m_SubTitleLabel;



    void Awake()
    {

        m_FadeIn = transform.GetComponent<TweenScale>();

        m_FadeIn.duration = m_FadeInDuration;

        m_FadeIn.enabled = false;
        transform.localScale = Vector3.zero;

        m_TitleLabel = transform.Find("Labels/Label - Title").GetComponent<UILabel>();
        if (transform.Find("Labels/Label - Subtitle").GetComponent<UILabel>() != null)
        {
            m_SubTitleLabel = transform.Find("Labels/Label - Subtitle").GetComponent<UILabel>();
        }


    }

    public void ShowAlertDirectText(string _title, string _subtitle, Color _color)
    {
        m_TitleLabel.text = _title;
        if (m_SubTitleLabel != null)
            m_SubTitleLabel.text = _subtitle;

        m_TitleLabel.color = _color;
        if (m_SubTitleLabel != null)
            m_SubTitleLabel.color = _color;

        gameObject.SetActive(true);

        m_FadeIn.Play(true);

        m_IsShowing = true;

        m_ShowTime = Time.time;

    }

    public void DismissAlert()
    {
        // Playing the tween in reverse shrinks the alert but leaves the object active, unlike
        // Hide.
        m_FadeIn.Play(false);
        m_IsShowing = false;
    }


    public void Hide()
    {
        gameObject.SetActive(false);
        m_IsShowing = false;
    }


    void Update()
    {
        // With the defaults, dismissal comes 2.0 + 0.5 = 2.5 seconds after showing; DismissAlert
        // clears m_IsShowing, so this fires once per show.
        if ((m_IsShowing == true) &&
			(Time.time > m_ShowTime + m_LastingTime + m_FadeInDuration) )
        {
            DismissAlert();
        }
    }


}
