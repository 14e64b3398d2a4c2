/*
 * Extends a tutorial step by highlighting a named world-map region while the step runs. It also
 * hides the OK button, even when the base step showed it because Buttons is empty.
 */
using UnityEngine;

/// <summary>
/// Tutorial step with region highlight. 
/// </summary>
public class TutorialStepWithRegionHighlight : TutorialStep
{
	public string RegionToHighlight;

	public override void StartStep()
	{
		base.StartStep();
		YRUIController.Instance.highlightRegionInWorldMap(RegionToHighlight, true);
		TutorialGUIManager.Instance.HideOKButton();
	}
	public override void EndStep()
	{
		base.EndStep();
		YRUIController.Instance.highlightRegionInWorldMap(RegionToHighlight, false);
	}
	public override bool IsSimpleButtonActive(SimpleButton button)
	{
		if(Buttons.Contains(button))
		{
			return true;
		}
		return false;
	}
}
