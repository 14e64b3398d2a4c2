/*
 * Static helpers that forward analytics to the Swrve SDK held by SwrveComponent.Instance: named
 * events, user property updates, purchases, currency grants, and a read of the user's resource
 * attributes. None of them keep state of their own; each call goes straight to the SDK, so
 * SwrveComponent.Instance must already exist when they run.
 */
using System.Collections.Generic;
using UnityEngine;
using Swrve;
using Swrve.ResourceManager;

public class SwrveEventManager : MonoBehaviour
{	
	public static void SendCustomEvent(string _name, Dictionary<string,string> _payload = null)
	{
		SwrveComponent.Instance.SDK.NamedEvent( _name, _payload );
	}

	public static void UpdateUserProperties(Dictionary<string,string> attributes)
	{
        // Any exception from the update is caught and only logged, so callers never see a failure
        // here.
        try
        {
            SwrveComponent.Instance.SDK.UserUpdate(attributes);
        }
        catch
        {
            UnityEngine.Debug.Log("[Swrve User Prop Updtr] - Problem while retrieving user info");
        }
		
	}

	public static void SendIAPEvent( string _productId, int _reward, float _totalPaid, string _currency, string _moreParam1 = "", string _moreParam2 = "")
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer && _moreParam2 != "")
		{
		}
		else if(Application.platform == RuntimePlatform.Android && _moreParam1 != "")
		{
          	// On Android with a non-empty _moreParam1, the purchase goes through the Google Play
          	// call, which also receives _moreParam2.
          	SwrveComponent.Instance.SDK.IapGooglePlay(_productId, _totalPaid, _currency, _moreParam1, _moreParam2 );
		}
        else
        {
            // Otherwise the purchase is reported as a generic one with a quantity of 1.
            SwrveComponent.Instance.SDK.Iap(1, _productId, _totalPaid, _currency );
        }
	}

	public static void CurrencyGiven( double amount )
	{
		SwrveComponent.Instance.SDK.CurrencyGiven( "YRC", amount );
	}

    public static Dictionary<string, Dictionary<string, string>> GetSWRVEResources()
    {
        Dictionary<string, Dictionary<string, string>> resources_list = new Dictionary<string, Dictionary<string, string>>();

        SwrveResourceManager resourcesManager = SwrveComponent.Instance.SDK.ResourceManager;
        // If either the resource manager or its user resources are null, the result is an empty
        // dictionary rather than null.
        if (resourcesManager != null && resourcesManager.UserResources != null)
        {
            foreach (KeyValuePair<string, SwrveResource> pair in resourcesManager.UserResources)
            {               
                // Maps each resource key to that resource's attribute dictionary.
                resources_list.Add(pair.Key, pair.Value.Attributes);
            }
        }

        return resources_list;
    }
}
