/*
 * Pops an alert in and out by driving a TweenScale between minSize and maxSize. While a show or
 * hide is requested, Update copies the live scale into current, so each Show or Hide tweens from
 * wherever the previous tween left off.
 */
using UnityEngine;

[RequireComponent(typeof(TweenScale))]
public class HUDEventAlert : MonoBehaviour
{
    private Transform myTransform;

    public TweenScale fade;
    public bool show;
    public bool hide;

    public Vector3 minSize = Vector3.zero;
    public Vector3 maxSize = Vector3.one;
    public Vector3 current = Vector3.zero;


    public void Awake()
    {
        myTransform = transform;

        // A tween assigned in the inspector is kept; otherwise one on the object is found, or a
        // new one is added.
        if (fade == null)
        {
            fade = GetComponent<TweenScale>();
            if (fade == null)
            {
                fade = gameObject.AddComponent<TweenScale>();
            }
        }
    }

    public void Start()
    {
        // The alert starts at zero scale with its tween off until Show or Hide is called.
        myTransform.localScale = Vector3.zero;
        fade.enabled = false;
        show = false;
        hide = false;
    }

    public void Update()
    {
        if (show || hide)
        {
            current = myTransform.localScale;
        }
    }

    public void Show()
    {
        show = true;
        hide = false;

        fade.Reset();
        fade.from = current;
        fade.to = maxSize;
        fade.enabled = true;
    }

    public void Hide()
    {
        show = false;
        hide = true;

        fade.from = current;
        fade.to = minSize;
        fade.enabled = true;
    }

    public void StopTween()
    {
        show = false;
        hide = false;
        fade.enabled = false;
    }
}
