/*
 * Opens the daily reward popup at the day taken from "day_index" and reports the screen as open.
 * On collect it closes the popup and then grants the reward the view sends.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRPopupDailyRewardController : YRPopupControllerInterface
{
    public YRPopupDailyRewardController(YRJourneyApp _app, YRUIController _uiCtrl)
        : base(_app, _uiCtrl)
    {
    }

    protected YRPopupDailyRewardView getView()
    {
        return __view as YRPopupDailyRewardView;
    }

    public override string getScreenName()
    {
        return "popup_dailyreward";
    }

    public override void open(Dictionary<string, object> _params = null)
    {
        // A missing "day_index" means day 1, and the view also resets any value outside
        // 1..m_rewards.Length to 1.
        int currentDayIndex = _params.ContainsKey("day_index") ? ISString.ParseInt(_params["day_index"] as string, 0) : 1;

        getView().setSelectedReward(currentDayIndex);
        __view.showScreen();

        __app.uiScreenOpen(this.getScreenName(), -1);
    }

    // ------------ GAME METHODS ----------------
    public void onCollect(string _type, int _count)
    {
        onClose();
        // An empty type or a count of zero or less closes the popup without granting anything. The
        // view sends exactly this when no day is selected.
        if (!string.IsNullOrEmpty(_type) && _count > 0)
        {
            __app.collectDailyReward(_type, _count);
        }
    }
}
