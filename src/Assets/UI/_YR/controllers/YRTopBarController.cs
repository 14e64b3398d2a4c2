/*
 * Links the app's user counters to the top bar view. Refresh methods read counts from the app and
 * push them to the view, button handlers forward to the UI controller, and open sets the titles
 * and which sections are visible. The view calls refreshLives and refreshPractices every frame.
 * setEventTimerStatus remembers the last status and time so it touches the view only when either
 * one changes.
 */
using UnityEngine;

public class YRTopBarController : YRCanvasControllerInterface
{
	/// <summary>
	/// These hold the last status and time given to setEventTimerStatus; their starting values
	/// ensure that a first call with status 1 or 2 updates the view.
	/// </summary>
	protected int __oldEventStatus = -1000;
	protected int __oldEventT = -2;

	/* PUBLIC METHODS */
	public YRTopBarController (YRJourneyApp _app, YRUIController _uiCtrl) : base (_app, _uiCtrl) {}

	/// <summary>
	/// Assigning the view here and calling its init lets the view route its button events back to
	/// this controller.
	/// </summary>
	public void setView (YRTopBarView _view)
	{
		__view = _view;
		__view.init (this);
	}

	protected YRTopBarView getView () { return __view as YRTopBarView; }

	public void open (string _trCodeTitle, string _trCodeSubtitle = "", bool _showLives = false, string _subTitle2 = "", bool _showPractice = false, bool _showPlayByPlay = false)
	{
		// An empty title code leaves the title and subtitles as they are, so open can toggle
		// sections without touching the text.
		if (_trCodeTitle != string.Empty) {
			getView().setTitle (_trCodeTitle, _trCodeSubtitle, _subTitle2);
		}

		getView().showScreen (_showLives, _showPractice, _showPlayByPlay);
	}

	public void getActive (ref string _title, ref string _subTitle, ref string _subTitle2, ref Sprite _icon, ref bool _showLives, ref bool _showPractice, ref bool _showPlayByPlay)
	{
		getView().getActive (ref _title, ref _subTitle, ref _subTitle2, ref _icon, ref _showLives, ref _showPractice, ref _showPlayByPlay);
	}

	public void showLives (bool _show)
	{
		getView().showLives (_show);
	}

	public void showPractice (bool _show)
	{
		getView().showPractice (_show);
	}

	public void showPlayByPlay (bool _show)
	{
		getView ().showPlayByPlay (_show);
	}

	public void setIcon (Sprite _icon)
	{
		getView ().setIcon (_icon);
	}

	public void setTitle (string _trCodeTitle)
	{
		getView ().setTitleOnly (_trCodeTitle);
	}

	public void setSubtitle (string _trCodeSubtitle)
	{
		getView ().setSubtitle (_trCodeSubtitle);
	}
	
	public void setSubtitle2 (string _subtitle)
	{
		getView().setSubtitle2 (_subtitle);
	}
	
	public void refreshYRC ()
	{
		int nbYRC = __app.getUserYRCash ();
		getView().setYRC (nbYRC);
	}

	public void refreshBoosts ()
	{
		int nbBoosts = __app.getUserNbBoosts ();
		getView().setBoosts (nbBoosts);
	}

	public void refreshPlayByPlay ()
	{
		int nbPlayByPlay = __app.getUserNbPlayByPlay ();
		getView ().setPlayByPlay (nbPlayByPlay);
	}
	
	public void refreshLives ()
	{
		string lifeCount = "N/A";
		string lifeTimer = "N/A";

		// Signed-out users see N/A for both the count and the timer.
		if(__app.isUserSignedIn()) {
			int nbLives = __app.getUserNbLives ();
			lifeCount = nbLives.ToString ();
			// At or above the maximum the timer shows a localized max label; below it, the time
			// until the next life is formatted.
			if(nbLives >= ISJourney.CONFIG_USER_LIVES_MAX) {
				lifeTimer = Localization.Localize ("worldmap_lives_txt_max");
			} else {
				int tLeft = YRJourneyApp.Instance.getTimeRemainingToNewLife ();
				lifeTimer = ISString.FormatTime (tLeft, true);
			}
		}

		getView().setLives (lifeCount, lifeTimer);
	}

	public void refreshPractices ()
	{
		string practicesCount = "N/A";
		string practicesTimer = "N/A";

		if(__app.isUserSignedIn()) {
			int nbPractices = __app.getUserNbPractices ();
			practicesCount = nbPractices.ToString ();
			if(nbPractices >= ISJourney.CONFIG_USER_PRACTICE_MAX) {
				practicesTimer = Localization.Localize ("worldmap_lives_txt_max");
			} else {
				int tLeft = YRJourneyApp.Instance.getTimeRemainingToNewPractice ();
				// Unlike the lives timer, this countdown is formatted with false as the second
				// argument.
				practicesTimer = ISString.FormatTime (tLeft, false);
			}
		}
		
		getView ().setPractices (practicesCount, practicesTimer);
	}

	public void onBack ()
	{
		__uiCtrl.gotoPreviousScreen ();
	}
	
	public void onHome ()
	{
		__uiCtrl.showScreen_Home ();
	}

	public void onMoreLives ()
	{
		__uiCtrl.openBuyLives ();
	}

	public void onMorePractices ()
	{
		__uiCtrl.openBuyMorePracticeRun ();
	}

	public void onMoreCash ()
	{
		__uiCtrl.openBuyYRC ("topbar");
	}
	
	public void onMoreBoosts ()
	{
		__uiCtrl.openBuyBoosts ();
	}

	public void onMorePlayByPlay ()
	{
		__uiCtrl.openBuyPlayByPlay ();
	}

	public void onEventTimer ()
	{
		__app.openCurrentMultiChallenge ();
	}

	public void setEventTimerStatus (int _status, int _timeRemaining = -1)
	{
		// Status 1 shows the waiting label, 2 shows the remaining time and any other value hides
		// the timer, and each of these also reruns the layout. For example, status 2 with 90
		// seconds after status 2 with 91 re-renders the running label.
		if (_status != __oldEventStatus || _timeRemaining != __oldEventT) {
			bool show = true;
			if (_status == 1) {
				getView ().setEventTimerWaiting (); // Waiting for the beginning of the next cup
			} else if (_status == 2) {
				getView ().setEventTimerRunning (_timeRemaining); // Running
			} else {
				show = false; // No cup
			}
			// Hide the icon and timer labels if there is no cup
			getView ().showEventTimer (show);
		} else if (_status == 2 && _timeRemaining != __oldEventT) {
			getView ().setEventTimerRunning (_timeRemaining); // Running
		}

		__oldEventStatus = _status;
		__oldEventT = _timeRemaining;
	}
}
