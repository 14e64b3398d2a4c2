/*
 * Keeps a static list of balance callbacks. Subscribers add or remove themselves, and
 * CallBalanceUpdateSubscribers passes the given amount to each entry in turn.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public static class UserBalanceManager
{
    public static List<Action<int>> CallbackOnBalanceUpdate = new List<Action<int>>();

    public static String NOTENOUGHYRC = "Not enough YRC";
    public static String PENDINGOPERATION = "Another operation in progress";
    public static String CANTFINDPRICE = "Cant find price for item";

    public static void SubscribeToCallbacks(Action<int> callback)
    {
        CallbackOnBalanceUpdate.Add(callback);
    }

    public static void UnsubscribeFromCallbacks(Action<int> callback)
    {
        // List.Remove drops only the first matching delegate, so a callback added twice stays
        // subscribed once.
        CallbackOnBalanceUpdate.Remove(callback);
    }

    public static void CallBalanceUpdateSubscribers(int _nbYRC)
    {
        // Iterating a copy lets callbacks subscribe or unsubscribe, and lets null entries be
        // removed, without breaking the loop.
        foreach (Action<int> action in new List<Action<int>>(CallbackOnBalanceUpdate))
        {
            if(action != null)
                action(_nbYRC);
            else
            {
                Debug.LogWarning("Removing callback from Subscribers because it's null");
                CallbackOnBalanceUpdate.Remove(action);
            }
                
        }

    }
}
