/*
 * Cycles a UISprite through m_SpriteNames in order, one name per HUDAnimation interval, and wraps
 * back to the first name after the last.
 */
using UnityEngine;

/// <summary>
/// Purpose: Animate sprites
/// </summary>
public class HUDAnimationSprites : HUDAnimation
{

    public string[] m_SpriteNames;

    private int m_CurrentSprite;
    private UISprite m_Sprite;


    protected override void FirstAnimationStep()
    {
        m_CurrentSprite = 0;

        m_Sprite = transform.GetComponent<UISprite>();

        SetSprite(0);
    }

    protected override void NextAnimationStep()
    {
        m_CurrentSprite++;

        // With three names, index 3 wraps to 0, so the order runs 0, 1, 2, 0.
        if (m_CurrentSprite > m_SpriteNames.Length - 1)
        {
            m_CurrentSprite = 0;
        }

        SetSprite(m_CurrentSprite);
    }

    private void SetSprite(int n)
    {
        m_Sprite.spriteName = m_SpriteNames[m_CurrentSprite];
    }

}
