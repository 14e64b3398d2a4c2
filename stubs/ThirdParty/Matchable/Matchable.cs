// Matchable SDK stand-in (player actions and the advisor's recommended action): logs the actions, sends nothing;
// with no Matchable server here, every answer is an empty response (no advice).
using System;
using System.Collections;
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
        public static void Init() { }
        public static IEnumerator SendAction(string type, Hashtable parameters, Action<MatchableResponse> callback)
        {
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
