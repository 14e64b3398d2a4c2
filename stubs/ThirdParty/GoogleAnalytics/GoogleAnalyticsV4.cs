// Google Analytics V4 plug-in stand-in: logs the hits, sends nothing.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>
    /// Each call becomes one "[GA]" console line, fields slash-joined; no session or tracker state
    /// is kept.
    /// </summary>
    void hit(string text) { Debug.Log("[GA] " + text); }

    public void StartSession() { hit("session start"); }
    public void LogScreen(string title) { hit("screen " + title); }
    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) { hit("event " + eventCategory + "/" + eventAction + "/" + eventLabel + "/" + value); }
    public void LogSocial(string socialNetwork, string socialAction, string socialTarget) { hit("social " + socialNetwork + "/" + socialAction + "/" + socialTarget); }
    public void LogItem(string transID, string name, string sku, string category, double price, long quantity) { hit("item " + transID + "/" + name + "/" + sku + "/" + category + "/" + price + "/" + quantity); }
    public void LogTransaction(string transID, string affiliation, double revenue, double tax, double shipping, string currencyCode) { hit("transaction " + transID + "/" + affiliation + "/" + revenue + "/" + tax + "/" + shipping + "/" + currencyCode); }
}
