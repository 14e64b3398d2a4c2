// Swrve SDK stand-in: records and logs the events, user properties and purchases it is given, sends nothing; delivers pushes and custom button actions to the game's listeners.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Swrve;
using Swrve.Messaging;
using Swrve.ResourceManager;

namespace Swrve
{
    public interface ISwrvePushNotificationListener
    {
        void OnNotificationReceived(Dictionary<string, object> notificationJson);
        void OnOpenedFromPushNotification(Dictionary<string, object> notificationJson);
    }
}

namespace Swrve.Messaging
{
    public interface ISwrveCustomButtonListener { void OnAction(string customAction); }
}

namespace Swrve.ResourceManager
{
    public class SwrveResource
    {
        public Dictionary<string, string> Attributes;
        public SwrveResource(Dictionary<string, string> attributes) { Attributes = attributes; }
    }

    public class SwrveResourceManager
    {
        //! The A/B test resources of the user (none come from a server here).
        public Dictionary<string, SwrveResource> UserResources = new Dictionary<string, SwrveResource>();
    }
}

public class SwrveSDK
{
    public readonly List<string> Events = new List<string>();
    public SwrveResourceManager ResourceManager = new SwrveResourceManager();
    public ISwrveCustomButtonListener GlobalCustomButtonListener;
    public ISwrvePushNotificationListener PushNotificationListener;

    void record(string kind, string text, IDictionary<string, string> payload = null)
    {
        string e = kind + " " + text + (payload == null ? "" : " {" + string.Join(", ", payload.Select(p => p.Key + "=" + p.Value)) + "}");
        Events.Add(e);
        Debug.Log("[Swrve] " + e);
    }

    public void NamedEvent(string name, Dictionary<string, string> payload = null) { record("event", name, payload); }
    public void UserUpdate(Dictionary<string, string> attributes) { record("user", "update", attributes); }
    public void Iap(int quantity, string productId, double productPrice, string currency) { record("iap", quantity + " " + productId + " " + productPrice + " " + currency); }
    public void IapGooglePlay(string productId, double productPrice, string currency, string purchaseData, string dataSignature) { record("iap_google_play", productId + " " + productPrice + " " + currency + " " + purchaseData); }
    public void CurrencyGiven(string givenCurrency, double amount) { record("currency_given", givenCurrency + " " + amount); }
    public void Purchase(string item, string currency, int cost, int quantity) { record("purchase", item + " " + currency + " " + cost + " x" + quantity); }

    //! The device's part: a push arrives (opened says whether the user opened the app from it), or a user taps a custom button of an in-app message.
    public void DeliverPush(Dictionary<string, object> payload, bool opened)
    {
        if (PushNotificationListener == null) return;
        if (opened) PushNotificationListener.OnOpenedFromPushNotification(payload);
        else PushNotificationListener.OnNotificationReceived(payload);
    }
    public void DeliverCustomButtonAction(string action) { GlobalCustomButtonListener?.OnAction(action); }
}

public class SwrveComponent : MonoBehaviour
{
    static SwrveComponent instance;
    public SwrveSDK SDK = new SwrveSDK();

    public static SwrveComponent Instance
    {
        get
        {
            if (!instance && !(instance = FindObjectOfType<SwrveComponent>())) Debug.LogError("There needs to be one active SwrveComponent script on a GameObject in your scene.");
            return instance;
        }
    }
}
