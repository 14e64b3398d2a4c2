// VidCoin SDK stand-in: no video ad is ever available; a video asked for anyway ends at once as cancelled, reported to the view listeners.
using System;
using System.Collections.Generic;

public static class VidCoin
{
    public enum VCStatusCode { VIEW_COMPLETE = 0, VIEW_CANCEL = 1, VIEW_ERROR = 2 }

    public static readonly List<Action<Dictionary<string, object>>> OnViewWillAppear = new List<Action<Dictionary<string, object>>>();
    public static readonly List<Action<Dictionary<string, object>>> OnDidValidateView = new List<Action<Dictionary<string, object>>>();

    public static bool VideoIsAvailableForPlacement(string placementCode) { return false; }
    public static void UpdateUserDictionary(Dictionary<string, string> userAttributes) { }
    public static void PlayAdForPlacementCode(string placementCode)
    {
        var info = new Dictionary<string, object> { { "placementCode", placementCode }, { "statusCode", (int)VCStatusCode.VIEW_CANCEL } };
        foreach (Action<Dictionary<string, object>> listener in OnDidValidateView.ToArray()) listener(info);
    }
}
