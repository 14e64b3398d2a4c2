using UnityEngine;

/// <summary>
/// Tutorial step with screen highlight. this step requires a tutorial OK button to progress in the sequence. 
/// </summary>
public class TutorialStepWithGameplayHighlight: TutorialStep { 

	public DeepLinkHighlight.Element ButtonToHighlight;
	public override void StartStep()
	{
		base.StartStep();
		DeepLinkManager.ShowHighlightsForElement(ButtonToHighlight);
	}
	public override void EndStep()
	{
		base.EndStep();
		DeepLinkManager.HideHighlightsForElement(ButtonToHighlight);
	}
	public virtual bool IsSimpleButtonActive(SimpleButton button)
	{
		return false;
	}
}
