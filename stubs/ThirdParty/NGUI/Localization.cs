// Stand-in for NGUI's Localization and UILocalize. The game ships no language file, so Localization has no text and reads every key as itself (NGUI's answer for a key it has no text for).
using UnityEngine;

public class Localization
{
    public static Localization instance { get; } = new Localization();

    public string Get(string key) { return key; }

    public static string Localize(string key) { return instance.Get(key); }
}

//! Sets its label's text from its key when it starts and each time it is enabled again; an empty key is taken from the label's text.
public class UILocalize : MonoBehaviour
{
    public string key;
    bool mStarted;

    void OnEnable() { if (mStarted) Localize(); }
    void Start() { mStarted = true; Localize(); }

    public void Localize()
    {
        UILabel lbl = GetComponent<UILabel>();
        if (lbl == null) return;
        if (string.IsNullOrEmpty(key)) key = lbl.text;
        lbl.text = string.IsNullOrEmpty(key) ? "" : Localization.Localize(key);
    }
}
