using UnityEngine;

//! A button that runs its callback when touched (NGUI's OnClick), with the button sound; during a tutorial,
//! only the buttons of the current step answer.
public class SimpleButton : MonoBehaviour
{
    protected System.Action __callback;

    public void setCallback(System.Action _callback)
    {
        __callback = _callback;
    }

    void OnClick()
    {
        if (!TutorialManager.IsSimpleButtonActive(this))
            return;

        SoundManager.Instance.Play(SoundManager.Instance.SimpleButtonDefaultSound);
        Action();
    }

    protected virtual void Action()
    {
        if (__callback != null)
            __callback();
    }
}
