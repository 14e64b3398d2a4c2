// Stand-in for NGUI's touch handling (UICamera) and button scripts (UIButton, UIButtonMessage): the start touches an object by
// UICamera.Click, which sends it NGUI's OnPress and OnClick messages.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    //! A tap: OnPress(true), OnPress(false), then OnClick. False when the object cannot be touched (inactive, or its collider off).
    public static bool Click(GameObject go)
    {
        if (!touchable(go)) return false;
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
        return true;
    }

    static bool touchable(GameObject go)
    {
        Collider c = go != null ? go.GetComponent<Collider>() : null;
        return go != null && go.activeInHierarchy && (c == null || c.enabled);
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}

//! Tints its widget: the hover colour while hovered, else the default colour (the widget's own at first).
public class UIButton : MonoBehaviour
{
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    Color? mColor;

    UIWidget widget { get { return GetComponentInChildren<UIWidget>(); } }
    public Color defaultColor
    {
        get { if (mColor == null) mColor = widget != null ? widget.color : Color.white; return mColor.Value; }
        set { mColor = value; }
    }

    public void OnHover(bool isOver)
    {
        Color c = defaultColor;
        if (enabled && widget != null) widget.color = isOver ? hover : c;
    }
}

//! Sends functionName (with this object) to the target, or to its own object, on the chosen touch event.
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress, OnRelease }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;

    void OnClick() { if (enabled && trigger == Trigger.OnClick) Send(); }
    void OnPress(bool isPressed) { if (enabled && trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease)) Send(); }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
