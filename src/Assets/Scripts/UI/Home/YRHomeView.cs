/*
 * Home screen MonoBehaviour. Awake binds every button to a local handler, and each handler
 * forwards to the controller given through init. Showing the screen activates the GameObject and
 * pushes the UIScreen; hiding deactivates it and pops it. The show methods choose which button
 * groups are visible from the signed-in and incognito flags. Handlers call __ctrl without a null
 * check, so init must run before any click.
 */
using UnityEngine;

public class YRHomeView : MonoBehaviour
{
	public UIScreen m_screen;
	public SimpleButton m_btnSignin;
	public SimpleButton m_btnSkip;
	public SimpleButton m_btnPlay;
    public SimpleButton m_btnWarning;
    public SimpleButton m_btnExit;
    public SimpleButton m_btnQuestion;
    public SimpleButton m_btnSocialInstagram;
    public SimpleButton m_btnSocialFacebook;
    public SimpleButton m_btnSocialTwitter;
    public SimpleButton m_btnSocialYoutube;

	protected YRHomeController __ctrl;
	
	/// <summary>
	/// Awake runs before the controller calls init, which is fine: the bound handlers read __ctrl
	/// only when a button is clicked.
	/// </summary>
	private void Awake()
	{
		m_btnSignin.setCallback(onSignin);
		m_btnSkip.setCallback(onSkip);
		m_btnPlay.setCallback(onPlay);
        m_btnWarning.setCallback(onUserAccountWarning);
        m_btnExit.setCallback(onUserAccountExit);
        m_btnQuestion.setCallback(onQuestion);
        m_btnSocialInstagram.setCallback(onSocialInstagram);
        m_btnSocialFacebook.setCallback(onSocialFacebook);
        m_btnSocialTwitter.setCallback(onSocialTwitter);
        m_btnSocialYoutube.setCallback(onSocialYoutube);
	}

	public void init(YRHomeController _ctrl)
	{
		__ctrl = _ctrl;
	}

	public void hideScreen()
	{
		gameObject.SetActive(false);

		m_screen.PopScreen();
	}

	/// <summary>
	/// Only sign-in, skip, play, warning and exit are hidden here; the question and social buttons
	/// keep whatever active state they already had.
	/// </summary>
	public void showScreenEmpty()
	{
		gameObject.SetActive(true);
		
		m_screen.PushScreen();

		m_btnSignin.gameObject.SetActive(false);
		m_btnSkip.gameObject.SetActive(false);
		m_btnPlay.gameObject.SetActive(false);
		m_btnWarning.gameObject.SetActive(false);
		m_btnExit.gameObject.SetActive(false);
	}

    /// <summary>
    /// _showHome receives the signed-in flag from YRHomeController.open. Example: false shows
    /// sign-in, question and skip and hides play, warning and exit; true shows only play from the
    /// first group, and updateIncognitoIcon chooses between warning and exit.
    /// </summary>
    public void showScreen(bool _showHome=false, bool _userIncognito=false)
	{
		gameObject.SetActive(true);
		
		m_screen.PushScreen();

        m_btnSignin.gameObject.SetActive(!_showHome);
        m_btnQuestion.gameObject.SetActive(!_showHome);
        m_btnSkip.gameObject.SetActive(!_showHome);
        m_btnPlay.gameObject.SetActive(_showHome);

        if(_showHome)
        {
            updateIncognitoIcon(_userIncognito);
        } else {
            m_btnWarning.gameObject.SetActive(false);
            m_btnExit.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Exactly one of the two account buttons is active: warning when the user is incognito, exit
    /// otherwise.
    /// </summary>
    public void updateIncognitoIcon(bool _userIncognito)
    {
        m_btnWarning.gameObject.SetActive(_userIncognito);
        m_btnExit.gameObject.SetActive(!_userIncognito);
    }

   	public void onQuestion()
	{
		__ctrl.onQuestion();
	}

   	public void onSignin()
	{
		__ctrl.onSignin();
	}

	public void onSkip()
	{
		__ctrl.onSkip();
	}

	public void onPlay()
	{
		__ctrl.onPlay();
	}

    public void onSocialInstagram()
    {
        __ctrl.onSocialMediaClick("instagram");
    }

    public void onSocialFacebook()
    {
        __ctrl.onSocialMediaClick("facebook");
    }

    public void onSocialTwitter()
    {
        __ctrl.onSocialMediaClick("twitter");
    }

    public void onSocialYoutube()
    {
        __ctrl.onSocialMediaClick("youtube");
    }

    /// <summary>
    /// These handlers are protected, but clicks still reach them through the delegates bound in
    /// Awake.
    /// </summary>
    protected void onUserAccountExit()
    {
        __ctrl.onUserAccountExit();
    }

    protected void onUserAccountWarning()
    {
        __ctrl.onUserAccountWarning();
    }
}
