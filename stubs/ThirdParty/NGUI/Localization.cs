// Stand-in for NGUI's Localization (2.x, Localization.instance) and UILocalize. As NGUI does, the texts are read from the language
// file: the text asset in Resources named after the language (English), one "key = value" a line ("//" comments, "\n" a new line);
// a key the file lacks reads as itself.
using System.Collections.Generic;
using UnityEngine;

public class Localization
{
    static Localization mInstance;
    readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    /// <summary>
    /// Always English here; NGUI picks the language saved in PlayerPrefs or its starting language.
    /// </summary>
    public static Localization instance { get { return mInstance ?? (mInstance = new Localization("English")); } }

    Localization(string language)
    {
        TextAsset asset = Resources.Load(language, typeof(TextAsset)) as TextAsset;
        if (asset == null) return;
        foreach (string line in asset.text.Split('\n'))
        {
            string[] split = line.Split(new[] { '=' }, 2);
            if (split.Length == 2 && !line.StartsWith("//"))
                mDictionary[split[0].Trim()] = split[1].Trim().Replace("\\n", "\n");
        }
    }

    public string Get(string key) { string val; return mDictionary.TryGetValue(key, out val) ? val : key; }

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
