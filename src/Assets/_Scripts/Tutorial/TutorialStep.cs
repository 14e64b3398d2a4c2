/*
 * Defines one tutorial step. Starting it shows its highlights, puts its message on the chosen side
 * or hides the message when the key is empty, and shows the OK button only when no buttons are
 * listed; ending it hides the highlights. While the step runs, only buttons in Buttons count as
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Tutorial step. 
/// </summary>
public class TutorialStep : MonoBehaviour {

	public List<DeepLinkHighlight> Highlights;

	public List<SimpleButton> Buttons;

	public string TutorialMessageKey;

	public bool OnTheLeft;

	public virtual void StartStep()
	{
		foreach (DeepLinkHighlight highlight in Highlights) 
		{
			if(highlight != null)
			{
				highlight.Show();
			}
			else
			{
				Debug.LogError("[TutorialStep]: Highlight missing!!");
			}
		}

		if(TutorialMessageKey.Length != 0)
		{
			TutorialGUIManager.Instance.ShowMessage(TutorialMessageKey, OnTheLeft);
		}
		else
		{
			TutorialGUIManager.Instance.HideMessage();
		}

		// An empty Buttons list means the player moves on with the OK button rather than with a
		// listed button.
		if(Buttons.Count == 0)
		{
			TutorialGUIManager.Instance.ShowOKButton(OnTheLeft);
		}
		else
		{
			TutorialGUIManager.Instance.HideOKButton();
		}
	}

	public virtual void EndStep()
	{
		foreach (DeepLinkHighlight highlight in Highlights) 
		{
			if(highlight != null)
			{
				highlight.Hide();
			}
		}
	}

	public virtual bool IsSimpleButtonActive(SimpleButton button)
	{
		if(Buttons.Contains(button))
		{
			return true;
		}
		return false;
	}
}
