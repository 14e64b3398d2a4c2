/*
 * Button that lets clicks through during a tutorial only when it holds the active highlight, and
 * that can grey itself out.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class YRButton : Button {

	/* ****************************************** */
	// USER INPUT
	/* ****************************************** */
	protected bool isHighlightActive()
	{
		YRTutorialHighlight h = GetComponentInChildren<YRTutorialHighlight>();
		return (h != null && h.isActive());
	}

	public override void OnPointerClick(PointerEventData _eventData)
	{
		bool allow = true;
		// While a tutorial runs, a click passes only if a child tutorial highlight is active;
		// outside a tutorial every click passes.
		if (YRTutorialMgr.InTutorial())
		{
			allow = isHighlightActive();
		}

		if (allow)
		{
			// The tutorial moves to its next step before the normal click handlers run.
			if (YRTutorialMgr.InTutorial())
			{
				YRTutorialMgr.TutorialNextStep();
			}

			base.OnPointerClick(_eventData);		
		}
	}

	/* ****************************************** */
	// ENABLED
	/* ****************************************** */
	public void setEnabled(bool _enabled)
	{
		interactable = _enabled;
		Graphic[] comps = GetComponentsInChildren<Graphic>(true);
		for (int i = 0; i < comps.Length; i++)
		{
			// Highlight graphics keep their colour and raycast state, while all other graphics,
			// including inactive ones, turn grey and stop catching raycasts when the button is
			// disabled.
			if (comps[i].GetComponent<YRTutorialHighlight>() == null)
			{
				comps[i].raycastTarget = _enabled;
				comps[i].color = (!_enabled) ? GameConfig.COLOR_GRAY_MEDIUM : Color.white;
			}

			// The hit area is set back to fully transparent white after the tint, so it stays
			// invisible in both states.
			if (comps[i].gameObject.name == "click_area")
			{
				comps[i].color = ISUnityUtils.ColorFromRGB(255, 255, 255, 0);
			}
		}
	}
}
