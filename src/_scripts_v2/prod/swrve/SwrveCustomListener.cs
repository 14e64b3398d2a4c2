/*
 * Receives custom button actions through the Swrve listener interface, logs each one, and hands
 * the raw action string to the app's deep-link handler.
 */
using System;
using UnityEngine;
using Swrve;
using Swrve.Messaging;

public class SwrveCustomListener : ISwrveCustomButtonListener
{
	public SwrveCustomListener()
	{

	}

	public void OnAction(string _customAction)
	{
		Debug.Log( "[CustomButtonListener.OnAction] Action = " + _customAction );
	    YRJourneyApp.Instance.executeDeepLinkActionFromString(_customAction);
	}
}
