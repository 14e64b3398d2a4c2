/*
 * Extends a tutorial step by highlighting a region-map spot widget found by id on start and kept
 * so EndStep clears the same widget. A missing widget is skipped, and the OK button is always
 * hidden.
 */
using UnityEngine;

public class TutorialStepWithSpotHighlight : TutorialStep
{
	public int SpotIdToHighlight;

	protected YRRegionMapSpotWidget __spotWidget;

	public override void StartStep()
	{
		base.StartStep();
		__spotWidget = YRUIController.Instance.findSpotWidgetInRegionMap(SpotIdToHighlight);
		if(__spotWidget != null)
		{
			__spotWidget.showHighlight(true);
		}
		TutorialGUIManager.Instance.HideOKButton();
	}
	public override void EndStep()
	{
		base.EndStep();
		if(__spotWidget != null)
		{
			__spotWidget.showHighlight(false);
		}
		__spotWidget = null;
	}
}
