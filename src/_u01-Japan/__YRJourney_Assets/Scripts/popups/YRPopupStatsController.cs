/*
 * Opens a side-by-side stats comparison between another player, passed as "player", and the
 * current user. Names and rider looks are set first, then general stats and trick stats are
 * appended to one list. The other player goes on the left and the user on the right.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRPopupStatsController : YRPopupControllerInterface
{
    public YRPopupStatsController(YRJourneyApp _app, YRUIController _uiCtrl)
        : base(_app, _uiCtrl)
    {
    }

	protected YRPopupStatsView getView()
	{
		return __view as YRPopupStatsView;
	}

	public override string getScreenName()
	{
		return "popup_stats";
	}

	public override void open(Dictionary<string, object> _params = null)
	{
        ISPlayerInfos player = _params.ContainsKey("player") ? _params["player"] as ISPlayerInfos : null;

        if (player == null)
        {
            UnityEngine.Debug.LogError("Can't find player!!");
            return;
        }

        string otherPlayerName = player.getName();
        // A null or empty name falls back to a name built from the player's id.
        if(string.IsNullOrEmpty(otherPlayerName))
        {
            otherPlayerName = YRJourneyUserMgr.CreateUsernameFromID(player.getYRID());
        }
        getView().setOtherPlayer(otherPlayerName, player.getCustomization());

        string myName = __app.getUserName();
        YRRiderConfiguration myConfig = __app.getRiderConfiguration();
        getView().setOurPlayer(myName, myConfig);

        // Emptied once here because loadStats and loadTricksStats only append, so plain stat rows
        // come before trick rows.
        getView().emptyList();
       
		Dictionary<ISSurfEngineUserStatsField, int> otherStats = player.getStats();
		Dictionary<ISSurfEngineUserStatsField, int> myStats = __app.getUserStats();
        getView().loadStats(otherStats, myStats);

        Dictionary<ISSurfEngineUserStatsField, Dictionary<string, int>> otherTrickStats = player.getTricksStats();
        Dictionary<ISSurfEngineUserStatsField, Dictionary<string, int>> myTrickStats = __app.getUserTricksStats();
        getView().loadTricksStats(otherTrickStats, myTrickStats);


		__view.showScreen ();
    }

    /// <summary>
    /// Called by the view to turn a trick code into its display name.
    /// </summary>
    public string getTrickName(string _code)
    {
        return __app.getTrickName(_code);
    }
}
