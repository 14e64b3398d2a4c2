/*
 * Drives the cutback indicator: a progress fill mirrored to the left or right side, shown while a
 * cutback is in progress and hidden after a delay once it ends. Instance returns the component
 * found in the scene; failing that, it adds one to an object named after the class, creating that
 * object if needed. inCutback gates Hide, so a delayed hide queued by HideWhenReady does nothing
 * if Show was called again before it fires.
 */
using UnityEngine;

public class UICutbackInfo : MonoBehaviour
{
    // Static instance
    static UICutbackInfo __instance;
    public static UICutbackInfo Instance
    {
        get
        {
            if (__instance == null)
            {
                __instance = (UICutbackInfo)FindObjectOfType(typeof(UICutbackInfo));
                if (__instance == null)
                {
                    string className = typeof(UICutbackInfo).ToString();
                    GameObject obj = GameObject.Find(className);
                    if (obj == null)
                    {
                        obj = new GameObject();
                        obj.name = className;
                    }
                    __instance = obj.AddComponent<UICutbackInfo>();
                }
            }
            return __instance;
        }
    }

    private Vector3 leftSize = new Vector3(1.0f, 1.0f, 1.0f);
    /// <summary>
    /// The negative X scale mirrors the bar horizontally for the right side.
    /// </summary>
    private Vector3 rightSize = new Vector3(-1.0f, 1.0f, 1.0f);

    public GameObject cutbackInfo;
    public Transform progressBarRootTr;
    public UISprite speedCheck;
    public UISprite fullCutback;
    public UISprite currentValue;


    private float currentAngle;
    private bool isLeftSide;

    private bool inCutback;

    public void Awake()
    {
        // These are fixed fills for the speed-check and full-cutback marks; the live value starts
        // empty.
        speedCheck.fillAmount = 0.75f;
        fullCutback.fillAmount = 0.25f;
        currentValue.fillAmount = 0f;
        Hide();
    }

    public void SetCutbackAngle(float _progression, bool leftSide)
    {

        if (leftSide)
        {
            if (progressBarRootTr != null)
                progressBarRootTr.localScale = leftSize;
        }
        else
        {
            if (progressBarRootTr != null)
                progressBarRootTr.localScale = rightSize;
        }

        currentValue.fillAmount = _progression;
    }

    public void Show(){

        inCutback = true;

        cutbackInfo.SetActive (true);
    }

    public void HideWhenReady(float time){
        inCutback = false;
        Invoke("Hide",time);
    }

    public void Hide(){
        if(!inCutback)
            cutbackInfo.SetActive (false);
    }

    public void HideImmediatly(){
        // Hides at once and ignores the inCutback guard.
        cutbackInfo.SetActive (false);
    }
}
