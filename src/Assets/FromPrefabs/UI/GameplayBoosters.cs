using UnityEngine;
using ISShared;


public class GameplayBoosterView : MonoBehaviour
{
    protected const int BOOST_LEVEL_NONE = 0;
    protected const int BOOST_LEVEL_NORMAL = 1;
    protected const int BOOST_LEVEL_MAX = 2;

    protected const float HIGHLIGHT_DURATION = 1f;

    public GameObject m_maxIcon;                // to displayed when the booster is at it's maximum power level
    public UISprite m_icon;                     // should display a default icon, ans set the display of the max icon if needed

    public GameObject m_disabled;               // this is used as a 'grey' overlay
    
    protected TweenScale __tweenScale;          // tween that allow the derived class to make the object grows when highlighting it
    protected TweenRotation __tweenRotation;    // tween that allow the derived class to turn the object left or right
    protected int __level;                      // current power level
    protected bool __isHighlighted;             // holds info wether the booster is highlighted or not
    protected bool __isFinishing;               // holds info wather the booster highlighting is stopped that it's finishing it's last tween turn
    
    public void Awake()
    {
        // auto find tweens
        __tweenScale = GetComponent<TweenScale>();
        __tweenRotation = GetComponent<TweenRotation>();
    }

    /** Static method helper, converts a boost value to a power level
     */
    public static int BoostValueToLevel(float _value)
    {
        if (_value == 1.0f)
        {
            return BOOST_LEVEL_NONE;
        }
        else if (_value > 0.5f)
        {
            return BOOST_LEVEL_NORMAL;
        }
        else
        {
            return BOOST_LEVEL_MAX;
        }
    }

    public void setValue(float _value)
    {
        __level = BoostValueToLevel(_value);

        bool __showDisable = __level == BOOST_LEVEL_NONE;
        bool __showMax = __level == BOOST_LEVEL_MAX;

        m_disabled.SetActive(__showDisable);
        m_maxIcon.SetActive(__showMax);

        __isFinishing = false;
        activateTweens(false);
    }

    public void highlight()
    {
        if (__level == BOOST_LEVEL_NONE)
        {
            return;
        }

        if (__isFinishing)
        {
            __isFinishing = false;
        }
        else if (!__isHighlighted)
        {
            activateTweens();

            InvokeRepeating("stopTweens", 0.0f, HIGHLIGHT_DURATION);
        }
    }   

    public void stopHighlight()
    {
        // we need to wait for the tween to fully turn once more
        __isFinishing = true;
    }

    protected void activateTweens(bool _activate = true)
    {
        __isHighlighted = _activate;

        if (__tweenRotation != null)
        {
            __tweenRotation.enabled = _activate;
        }
        if (__tweenScale != null)
        {
            __tweenScale.enabled = _activate;
        }
    }

    protected void stopTweens()
    {
        if (__isFinishing)
        {
            __isFinishing = false;

            activateTweens(false);

            CancelInvoke("stopTweens");
        }
    }
}

public class GameplayBoostersView : MonoBehaviour
{
    public GameplayBoosterView m_boostTube;
    public GameplayBoosterView m_boostTrick;


    public void setBoosts(float _boostTube, float _boostTrick)
    {
        m_boostTube.setValue(_boostTube);
        m_boostTrick.setValue(_boostTrick);
    }

    public void highlightTube()
    {
        m_boostTube.highlight();
    }

    public void stopHighlightTube()
    {
        m_boostTube.stopHighlight();
    }

    public void highlightTrick()
    {
        m_boostTrick.highlight();
    }

    public void stopHighlightTrick()
    {
        m_boostTrick.stopHighlight();
    }
}
