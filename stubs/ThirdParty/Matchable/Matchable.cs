// Matchable SDK stand-in (player actions and the advisor's recommended action): records and logs the actions,
// sends nothing; with no Matchable server here, every answer is an empty response (no advice).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MatchableSDK
{
    public class MatchableSettings
    {
        public static string CustomerKey, GameVersion, PlayerId;
        public void SetCustomerKey(string key) { CustomerKey = key; }
        public void SetGameVersion(string version) { GameVersion = version; }
        public void SetPlayerId(string id) { PlayerId = id; }
    }

    public class MatchableResponse
    {
        readonly Hashtable values = new Hashtable();
        public object GetValue(string key) { return values[key]; }
    }

    public static class Matchable
    {
        public static readonly List<KeyValuePair<string, Hashtable>> SentActions = new List<KeyValuePair<string, Hashtable>>();
        public static void Init() { SentActions.Clear(); }
        public static IEnumerator SendAction(string type, Hashtable parameters, Action<MatchableResponse> callback)
        {
            SentActions.Add(new KeyValuePair<string, Hashtable>(type, parameters));
            Debug.Log("[Matchable] action " + type + " player " + MatchableSettings.PlayerId);
            yield return null;
            callback(new MatchableResponse());
        }
        public static IEnumerator GetAdvisor(Action<MatchableResponse> callback)
        {
            yield return null;
            callback(new MatchableResponse());
        }
    }
}
