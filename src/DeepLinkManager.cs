using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Custom visibility manager for Deep Linking
/// </summary>
public class DeepLinkManager : MonoBehaviour {

	public static List<DeepLinkHighlight> Highlights = new List<DeepLinkHighlight>();

	/// <summary>
	/// This function reveals all DeepLinkerHighlights for the given element. It hides all other elements
	/// </summary>
	/// <param name="element">The element to reveal highlights for</param>
	public static void ShowHighlightsForElement( DeepLinkHighlight.Element element )
	{
		HideAllHighlights ();

		foreach( DeepLinkHighlight dl in Highlights )
		{
			if (dl != null)
			{
				if ( dl.ParentedElement.Equals( element ) )
				{
					dl.Show ();
				}
			}

		}
	}

	/// <summary>
	/// This function hides all highlights for the given element
	/// </summary>
	/// <param name="element"></param>
	public static void HideHighlightsForElement( DeepLinkHighlight.Element element )
	{
		foreach( DeepLinkHighlight dl in Highlights )
		{
			if (dl.ParentedElement.Equals(element))
			{
				if (dl != null)
				{
					dl.Hide ();
				}
			}
		}
	}

	/// <summary>
	/// This functions hides all highlights in the system
	/// </summary>
	public static void HideAllHighlights()
	{
		foreach( DeepLinkHighlight dl in Highlights )
		{
			if (dl != null)
			{
				dl.Hide();
			}
		}
	}
}
