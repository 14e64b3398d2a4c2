// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UISlicedSprite, UITexture, UIAtlas, UIPanel, UIAnchor, UISlider): they hold text, colour, sprite and values, and draw nothing.
using System.Linq;
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
    //! NGUI 2: the widget's size in units of its scale.
    public virtual Vector2 relativeSize { get { return Vector2.one; } }
    //! Nothing is drawn, so there is nothing to rebuild.
    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    string mText = "";
    //! As NGUI, a null text leaves the text as it was.
    public string text { get { return mText; } set { if (value != null) mText = value; } }
    //! The printed size in units of the font size, for a font whose glyphs are half as wide as a line is high.
    public override Vector2 relativeSize
    {
        get { string[] lines = mText.Split('\n'); return new Vector2(lines.Max(l => l.Length) * 0.5f, lines.Length); }
    }
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    float mFillAmount = 1f;
    public UIAtlas atlas { get; set; }
    public string spriteName { get; set; }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISlicedSprite : UISprite
{
    //! The sprite's border from the atlas; no atlas art ships, so the sprites have none.
    public Vector4 border { get { return Vector4.zero; } }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

public class UIPanel : MonoBehaviour
{
    float mAlpha = 1f;
    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}

//! NGUI keeps the object at a screen side or corner; there is no screen here.
public class UIAnchor : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
    float mValue = 1f;
    public float sliderValue { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
