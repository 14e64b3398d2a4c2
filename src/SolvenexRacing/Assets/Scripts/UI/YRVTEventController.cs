/*
 * Drives the virtual tour event screen. open looks up the event named by the "code" parameter and
 * the optional last run, then fills the view with event details, ranking, run counts and event
 * status, and sets the top bar title. From there the view sends practice, competition and buy
 * actions back here. Play actions prepare a game run for the event and switch to the preparation
 * screen, and buying a run refreshes the run counts. __event and __userResult are set in open and
 * used by every later action, so open must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class YRVTEventController: YRScreenControllerInterface
{
    // PROTECTED MEMBERS

    // Current event
    protected ISYRLVirtualTourEvent __event;
    protected ISYRLVirtualTourEventResult __userResult;

    // BUILT-IN

    public YRVTEventController(YRJourneyApp _app, YRUIController _uiCtrl): base(_app, _uiCtrl)
    {

    }

    // VIEW

    protected YRVTEventView getView()
	{
		return __view as YRVTEventView;
	}

    // IMPLEMENT YRScreenControllerInterface

    public override string getScreenName()
	{
		return "yrl_vt_event";
	}

	public override void open(Dictionary<string, object> _params=null)
	{
		// Missing keys give an empty code and no run infos.
		string code = !_params.ContainsKey("code") ? string.Empty : _params["code"] as string;
        YRGamePlayRun runInfos = !_params.ContainsKey("run_infos") ? null : _params["run_infos"] as YRGamePlayRun;

        bool highscore = false;
        // Without run infos, there is no highscore flag and lastScore stays -1.
        int lastScore = -1;
        if(runInfos != null) {
            highscore = runInfos.isNewHighscore();
            lastScore = runInfos.getScore();
        }

        show();

        // Init fields
        __event = __app.findYRLVirtualTourEvent(code);
        int id = __event.getId();
        int eventStatus = __event.getStatus();
        getView().setEvent(__event);
        getView().refreshRanking(id, highscore, lastScore);
        // The user result is looked up by event id after the ranking refresh and kept for later
        // run updates.
        __userResult = __app.findYRLVirtualTourEventResult(id);

        // Userdata
        int practiceScore = __app.getUserPracticeScore(__event.getSpotId(), __event.getWaveId());
        getView().updateRuns(__userResult, practiceScore);
        getView().updateEventStatus(eventStatus);
        getView().showHighscore(highscore);

        // Change title in top bar
        __uiCtrl.setTopBarSubTitle(getSubtitle());

        __app.uiScreenOpen(getScreenName(), -1);
    }

    protected string getSubtitle()
    {
        return __event.getName();
    }

    protected string getSubtitle2(bool _practice)
    {
        // Subtitle 2
        if(_practice) {
            return Localization.Localize("virtualtour_event_topbar_subtitle_practice");
        } else {
            // The competition subtitle counts the next run: 2 runs done out of 5 gives "3 / 5".
            return Localization.Localize("virtualtour_event_topbar_subtitle_competition") 
            + " " + (__userResult.getRunDone()+1) + " / " + __userResult.getRunTotal();
        }
    }

    // PUBLIC METHODS
    
    public void onPracticePlay()
    {
        openPreparation(true);
    }

    protected void openPreparation(bool _practice)
    {
        // Prepare run
        __uiCtrl.initGamePlayRunForYRLVirtualTour(__event.getCode(), __event.getSpotId(), __event.getWaveId(), _practice);

        // Change title in top bar
        string subtitle = getSubtitle();
        string subtitle2 = getSubtitle2(_practice);
        __uiCtrl.initGamePlayRunTopBarSituation(getTopbarTitle(), subtitle, getTopbarIcon(), true, subtitle2, _practice);

        __uiCtrl.showScreen_Preparation();
    }

    public void onRunPlay()
    {
       openPreparation(false);
    }

    public void onRunBuy()
    {
        __uiCtrl.sound_menu_selection2();
        int result = __app.buyYRLVirtualTourCompetitionRun(__event.getId());
        // Only a return value of 0 refreshes the run counts; any other value leaves the view as it
        // is.
        if(result == 0) {
            refreshRuns();
        }
    }

    public void refreshRuns()
    {
        // Does nothing until the view is initialized, and reuses __userResult from open rather
        // than fetching it again.
        if(!isViewInit()) return;

        // Userdata
        int practiceScore = __app.getUserPracticeScore(__event.getSpotId(), __event.getWaveId());
        getView().updateRuns(__userResult, practiceScore);
    }

    public void onRulesClicked()
    {
        
    }
}
