using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Swrve;
using Swrve.Messaging;
using Swrve.ResourceManager;

public class SwrveCustomPushNotificationListener : ISwrvePushNotificationListener
{
	public SwrveCustomPushNotificationListener()
	{
	}

	// Callback for a notification arriving when the app is in the background.
	// param _notificationJson (Dictionary<string, object>) - contains the custom
	// push payload as a dictionary
	public void OnNotificationReceived(Dictionary<string, object> _notificationJson)
	{
		Debug.Log("Notification Received");
	}

	// Callback for the app being opened from a push notification.
	// param _notificationJson (Dictionary<string, object>) - contains the custom
	// push payload as a dictionary
	public void OnOpenedFromPushNotification(Dictionary<string, object> _notificationJson)
	{
		ManageNotification(_notificationJson);
	}


	public void ManageNotification(System.Collections.IDictionary _notificationJson)
	{
		Debug.Log("Notification Opened");

		string action = string.Empty;
		if (_notificationJson.Contains("action"))
			action = _notificationJson["action"].ToString();
		
		string param1 = string.Empty;
		if (_notificationJson.Contains("param_1"))
			param1 = _notificationJson["param_1"].ToString();
		
		string param2 = string.Empty;
		if (_notificationJson.Contains("param_2"))
			param2 = _notificationJson["param_2"].ToString();
		
		string param3 = string.Empty;
		if (_notificationJson.Contains("param_3"))
			param3 = _notificationJson["param_3"].ToString();


        if (action != string.Empty)
		{
			YRJourneyApp.Instance.setDeepLinkAction(action, param1, param2, param3);
		}
	}
}
