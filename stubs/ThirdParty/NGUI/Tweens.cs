// Stand-in for NGUI's tweens (UITweener, TweenScale, TweenRotation): enabled, they move linearly from 'from' to 'to' over 'duration'
// seconds of real time, frame by frame, and disable themselves at the end; Play(false) runs them backwards.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float mFactor;
    float mDirection = 1f;

    protected abstract void OnUpdate(float factor);

    void Update()
    {
        // Plays once only, in real time; NGUI's tweens can also loop or ping-pong.
        mFactor += mDirection * Time.unscaledDeltaTime / Mathf.Max(duration, 0.001f);
        bool finished = mFactor > 1f || mFactor < 0f;
        mFactor = Mathf.Clamp01(mFactor);
        OnUpdate(mFactor);
        if (finished) enabled = false;
    }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
        OnUpdate(mFactor);
    }

    //! Back to the start of the current direction.
    public void Reset()
    {
        mFactor = mDirection < 0f ? 1f : 0f;
        OnUpdate(mFactor);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenRotation : UITweener
{
    public Vector3 from = Vector3.zero;
    public Vector3 to = Vector3.zero;

    protected override void OnUpdate(float factor) { transform.localRotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor); }
}
