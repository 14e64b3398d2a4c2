/*
 * HUD button that works with the tutorial. While a tutorial runs, a click only goes through when a
 * YRTutorialHighlight child is active, and it then advances the tutorial before the normal click
 * handling. setEnabled greys out child graphics and sets their raycast flag, skipping highlight
 * graphics. setActive resets the button when hiding it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class YRHudButton : ISButton
{
    public YRHudButton() : base()
    {
    }

    protected bool isHighlightActive()
    {
        YRTutorialHighlight hl = GetComponentInChildren<YRTutorialHighlight>();
        return hl != null && hl.isActive();
    }

    public override void OnPointerClick(PointerEventData _eventData)
    {
        bool activateForTuto = true;

        if (YRTutorialMgr.InTutorial())
        {
            activateForTuto = isHighlightActive();
        }

        if (activateForTuto)
        {
            if (YRTutorialMgr.InTutorial())
            {
                YRTutorialMgr.TutorialNextStep();
            }

            // Add click management
            base.OnPointerClick(_eventData);
        }
    }

    public void setEnabled(bool _enabled)
    {
        this.interactable = _enabled;

        Graphic[] graphics = GetComponentsInChildren<Graphic>(true);
        for (int i = 0; i < graphics.Length; i++)
        {
            YRTutorialHighlight isHL = graphics[i].GetComponent<YRTutorialHighlight>();
            if (isHL == null)
            {
                graphics[i].raycastTarget = _enabled;

                graphics[i].color = _enabled ? Color.white : GameConfig.COLOR_GRAY_MEDIUM;
            }

            // A graphic named click_area is made fully transparent after the tint above, so it
            // stays an invisible hit zone.
            if (graphics[i].gameObject.name == "click_area")
            {
                graphics[i].color = ISUnityUtils.ColorFromRGB(255, 255, 255, 0);
            }
        }

    }

    public override void setActive(bool _active, bool _available = true)
    {
        if (!_active)
        {
            reset();
        }

        gameObject.SetActive(_active);
        setEnabled(_available);
    }
}
