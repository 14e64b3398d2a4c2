/*
 * Base screen behaviour: a screen slides horizontally with LeanTween between an off-screen x of
 * plus or minus 3000 and the centre. The duration comes from the UIController singleton, and a
 * fade component is attached as the screen moves. PushScreen registers the screen with the
 * controller and then slides it in, while PopScreen only unregisters it.
 */
using UnityEngine;

public class UIScreen : MonoBehaviour
{
    public bool m_BlurBackground = false;
    
    public bool GetBlurBackground ()
    {
        return m_BlurBackground;
    }
    
    public virtual void HideScreen ()
    {
        HideScreen (true);
    }
    
    public virtual void HideScreen (bool toTheRight)
    {
        Vector3 pos = transform.localPosition;
        
        if (toTheRight) {
            // Hiding only moves the screen off to the side and resets y to 0; it never deactivates
            // the object.
            LeanTween.moveLocal (gameObject, new Vector3 (3000.0f, 0.0f, pos.z),
                                 Singleton<UIController>.Instance.UIScreenTransitionTime);
        } else {
            LeanTween.moveLocal (gameObject, new Vector3 (-3000.0f, 0.0f, pos.z),
                                 Singleton<UIController>.Instance.UIScreenTransitionTime);
        }
        
        //animation add component
        if (gameObject.activeSelf)
            gameObject.AddComponent<UIScreenFadeOut> (); 
            
    }
    
    public virtual void ShowScreen ()
    {
        ShowScreen (false);
    }
    
    public virtual void ShowScreen (bool fromTheRight)
    {
        Vector3 pos = transform.localPosition;
        
        // An active screen already at x 0 is not snapped away, so it does not jump; otherwise it
        // is placed on the chosen side first. By default screens enter from the left and leave to
        // the right.
        if (transform.localPosition.x != 0.0f || !gameObject.activeInHierarchy) {
            if (fromTheRight) {
                transform.localPosition = new Vector3 (3000.0f, 0.0f, pos.z);
            } else {
                transform.localPosition = new Vector3 (-3000.0f, 0.0f, pos.z);
            }
        }
        
        gameObject.SetActive (true);
        
        //animation add component
        gameObject.AddComponent<UIScreenFadeIn> (); 
        
        LeanTween.moveLocal (gameObject, new Vector3 (0.0f, 0.0f, pos.z),
                             Singleton<UIController>.Instance.UIScreenTransitionTime);
    }
    
    public virtual void PushScreen ()
    {
        Singleton<UIController>.Instance.PushScreen (this);
        ShowScreen ();
    }
    
    public virtual void PopScreen ()
    {
        Singleton<UIController>.Instance.PopScreen (this);
    }
    
    public virtual bool IsPopUp ()
    {
        return false;
    }
    
    public virtual bool IsDisplayed ()
    {
        bool returnbool = true;
        // True when the object's own active flag is set, whatever the state of its parents.
        return gameObject.activeSelf == returnbool;
    }
}
