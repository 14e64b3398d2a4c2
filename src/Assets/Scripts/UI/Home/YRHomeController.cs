/*
 * Links the home screen view to the app. The view forwards button presses here, and each handler
 * passes them on to the app or the UI controller. open and updateIncognitoIcon read the app's
 * incognito state and push it to the view. setView must run before any method that touches __view,
 * because it stores the view and calls init so the view's callbacks can reach this controller.
 */
using UnityEngine;

public class YRHomeController
{
	protected YRJourneyApp  __app;
	protected YRUIController __uiCtrl;
	protected YRHomeView    __view;

	public YRHomeController(YRJourneyApp _app, YRUIController _uiCtrl)
	{
		__app    = _app;
		__uiCtrl = _uiCtrl;
	}

	public void setView(YRHomeView _view)
	{
		__view = _view;
		__view.init(this);
	}

    public void updateIncognitoIcon()
    {
        bool userIncognito = __app.isUserIncognito();
        __view.updateIncognitoIcon(userIncognito);
    }

	public void openEmpty()
	{
		__view.showScreenEmpty();
	}

	/// <summary>
	/// _userSignedIn defaults to false, so calling open() with no argument shows the sign-in,
	/// question and skip buttons instead of play.
	/// </summary>
	public void open(bool _userSignedIn=false)
	{
        bool userIncognito = __app.isUserIncognito();
		__view.showScreen(_userSignedIn, userIncognito);
	}

	public void hide()
	{
		__view.hideScreen();
	}

	public void onSignin()
	{
		__app.launchSignIn();
	}

    public void onQuestion()
    {
        __uiCtrl.showPopupInformation("login_popup_signin_title", "login_popup_signin_content", null);
    }

	public void onSkip()
	{
		__app.skipSignIn();
	}
	
	public void onPlay()
	{
		__app.playJourney();
	}

    public void onUserAccountExit()
    {
        __uiCtrl.onUserAccountExit();
    }

    public void onUserAccountWarning()
    {
        __uiCtrl.onUserAccountWarning();
    }

    public void onSocialMediaClick(string _media)
    {
        __app.openSocialMedia(_media);
    }
}
