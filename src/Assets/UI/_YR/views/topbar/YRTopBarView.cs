/*
 * Renders the top bar: the counters, the title area, and a row of optional sections laid out to
 * the left of the home button. Update refreshes lives and practices through the controller every
 * frame and applies any pending YRC count. The visibility setters toggle a section and, unless
 * told not to, rerun updateMenuLayoutPositions, which packs the visible sections by their widths
 * plus m_LayoutMargin. Button events reach the controller only after init has set it.
 */
using UnityEngine;
using ISL.Universe;
using UnityEngine.UI;

public class YRTopBarView : YRCanvasViewInterface
{
	/* PUBLIC FIELDS */
	public float m_LayoutMargin = 0.0f;
	public YRTopBarViewSituation m_situation;
    public Text m_NbYRC;
    public Text m_LivesCount;
    public Text m_LivesTimer;
    public Text m_eventStatus;
    public Text m_nbBoosts;
    public Text m_nbPlaybyplay;
    public Text m_PracticesCount;
    public Text m_PracticesTimer;
    public RectTransform m_BtnBack;
    public RectTransform m_BtnHome;
    public RectTransform m_YRC;
    public RectTransform m_Lives;
    public RectTransform m_Practices;
    public RectTransform m_EventTimer;
    public RectTransform m_Boosts;
    public RectTransform m_PlayByPlay;

    protected YRTopBarController __ctrl = null;
	/// <summary>
	/// This holds a YRC value waiting to be shown on the next Update, and -1 means nothing is
	/// pending.
	/// </summary>
	protected int __updateYRC = -1;

    /* PUBLIC METHODS */
    public YRTopBarView() : base() { }
	
	public override void init(YRCanvasControllerInterface _ctrl)
	{
		__ctrl = _ctrl as YRTopBarController;
	}

	// Update is called once per frame
	void Update ()
	{
		// The frame is skipped until init has supplied a controller.
		if (__ctrl == null || m_NbYRC == null)
			return;

		__ctrl.refreshLives ();
		__ctrl.refreshPractices ();

		// Because setYRC defers the label change to here, several calls in one frame show only the
		// last value.
		if (__updateYRC != -1) {
			m_NbYRC.text = __updateYRC.ToString();
			__updateYRC = -1;
		}
	}

	public void setTitle (string _trCodeTitle, string _trCodeSubtitle = "", string _subtitle2 = "")
	{
		m_situation.setTitle (_trCodeTitle, _trCodeSubtitle, _subtitle2);
	}

	public void getActive (ref string _title, ref string _subTitle, ref string _subTitle2, ref Sprite _icon, ref bool _showLives, ref bool _showPractice, ref bool _showPlayByPlay)
	{
		m_situation.getActive (ref _title, ref _subTitle, ref _subTitle2, ref _icon);
		// Visibility is read from activeSelf, so it reflects the last SetActive call on the
		// section itself, not whether a parent is active.
		_showLives = m_Lives.gameObject.activeSelf;
		_showPractice = m_Practices.gameObject.activeSelf;
		_showPlayByPlay = m_PlayByPlay.gameObject.activeSelf;
	}

	public void setTitleOnly (string _trCodeTitle)
	{
		m_situation.setTitleOnly (_trCodeTitle);
	}

	public void setSubtitle (string _trCodeSubtitle)
	{
		m_situation.setSubtitle (_trCodeSubtitle);
	}

	public void setIcon (Sprite _icon)
	{
		m_situation.setIcon (_icon);
	}

	public void setSubtitle2 (string _subtitle)
	{
		m_situation.setSubtitle2 (_subtitle);
	}

	public void setYRC (int _nbYRC)
	{
		// The value is stored rather than written, so the label changes on the next Update.
		__updateYRC = _nbYRC;
	}

	public void setBoosts (int _nbBoosts)
	{
		m_nbBoosts.text = _nbBoosts.ToString ();
	}

	public void setPlayByPlay (int _nbPlayByPlay)
	{
		m_nbPlaybyplay.text = _nbPlayByPlay.ToString ();
	}

	public void setLives (string _count, string _timer)
	{
		m_LivesCount.text = _count;
		m_LivesTimer.text = _timer;
	}

	public void setPractices (string _count, string _timer)
	{
		m_PracticesCount.text = _count;
		m_PracticesTimer.text = _timer;
	}

	public void showScreen (bool _showLives, bool _showPractice, bool _showPlayByPlay)
	{
		// Sections are toggled without any layout pass, then laid out once at the end.
		showScreen ();
		showLives (_showLives, false);
		showPractice (_showPractice, false);
		showPlayByPlay (_showPlayByPlay, false);
		updateMenuLayoutPositions ();
	}

	public void showLives (bool _show, bool _updatePositions = true)
	{
		m_Lives.gameObject.SetActive (_show);
		// Boosts follow the lives toggle, so hiding lives also hides boosts.
		m_Boosts.gameObject.SetActive (_show); // buying life reset boosts 
		if (_updatePositions) {
			updateMenuLayoutPositions ();
		}
	}

	public void showPractice (bool _show, bool _updatePositions = true)
	{
		m_Practices.gameObject.SetActive (_show);
		if (_updatePositions) {
			updateMenuLayoutPositions ();
		}
	}

	public void showPlayByPlay (bool _show, bool _updatePositions = true)
	{
		m_PlayByPlay.gameObject.SetActive (_show);
		if (_updatePositions) {
			updateMenuLayoutPositions ();
		}
	}

	protected void updateMenuLayoutPositions ()
	{
		// origin runs leftward from the home button's center. Each visible section adds half its
		// width, is centered at -origin, then adds its other half and one margin. Example with
		// home 80, margin 10, lives 120, boosts 60, YRC 100, back 40 and the rest hidden: origin
		// becomes 50, lives sit at -110, boosts at -210, YRC at -300 and back at -380.
		float origin = 0.0f;
		float sectionDemiSize = 0.0f;

		// HOME
		m_BtnHome.localPosition = new Vector3 (origin, 0.0f, 0.0f);
		origin += m_BtnHome.rect.width / 2.0f + m_LayoutMargin;

		// EVENT TIMER (ICON + TIMER)
		if (m_EventTimer.gameObject.activeSelf) {
			sectionDemiSize = m_EventTimer.rect.width / 2.0f;
			origin += sectionDemiSize;
			m_EventTimer.localPosition = new Vector3 (-origin, 0.0f, 0.0f);
			origin += sectionDemiSize + m_LayoutMargin;
		}
		
		// LIVES (ICON + TIMER)
		if (m_Lives.gameObject.activeSelf) {
			sectionDemiSize = m_Lives.rect.width / 2.0f;
			origin += sectionDemiSize;
			m_Lives.localPosition = new Vector3 (-origin, 0.0f, 0.0f);
			origin += sectionDemiSize + m_LayoutMargin;
		}

		// PRACTICES (ICON + TIMER)
		if (m_Practices.gameObject.activeSelf) {
			sectionDemiSize = m_Practices.rect.width / 2.0f;
			origin += sectionDemiSize;
			m_Practices.localPosition = new Vector3 (-origin, 0.0f, 0.0f);
			origin += sectionDemiSize + m_LayoutMargin;
		}

		// BOOSTS
		if (m_Boosts.gameObject.activeSelf) {
			sectionDemiSize = m_Boosts.rect.width / 2.0f;
			origin += sectionDemiSize;
			m_Boosts.localPosition = new Vector3 (-origin, 0.0f, 0.0f);
			origin += sectionDemiSize + m_LayoutMargin;
		}

		// PLAY BY PLAY
		if (m_PlayByPlay.gameObject.activeSelf) {
			sectionDemiSize = m_PlayByPlay.rect.width / 2.0f;
			origin += sectionDemiSize;
			m_PlayByPlay.localPosition = new Vector3 (-origin, 0.0f, 0.0f);
			origin += sectionDemiSize + m_LayoutMargin;
		}
		
		// YRC
		if (m_YRC.gameObject.activeSelf) {
			sectionDemiSize = m_YRC.rect.width / 2.0f;
			origin += sectionDemiSize;
			m_YRC.localPosition = new Vector3 (-origin, 0.0f, 0.0f);
			origin += sectionDemiSize + m_LayoutMargin;
		}

		// BACK
		origin += m_BtnBack.rect.width / 2.0f;
		m_BtnBack.localPosition = new Vector3 (-origin, 0.0f, 0.0f);
	}

	/* EVENTS */
	public void onBack ()
	{
		// Button events are ignored until init assigns a controller.
		if (__ctrl != null) {
			__ctrl.onBack ();
		}
	}

	public void onHome ()
	{
		if (__ctrl != null) {
			__ctrl.onHome ();
		}
	}

	public void onMoreLives ()
	{
		if (__ctrl != null) {
			__ctrl.onMoreLives ();
		}
	}

	public void onMorePractices ()
	{
		if (__ctrl != null) {
			__ctrl.onMorePractices ();
		}
	}

	public void onMoreCash ()
	{
		if (__ctrl != null) {
			__ctrl.onMoreCash ();
		}
	}

	public void onMoreBoosts ()
	{
		if (__ctrl != null) {
			__ctrl.onMoreBoosts ();
		}
	}

	public void onMorePlayByPlay ()
	{
		if (__ctrl != null) {
			__ctrl.onMorePlayByPlay ();
		}
	}

	public void onEventTimer ()
	{
		if (__ctrl != null) {
			__ctrl.onEventTimer ();
		}
	}

	public void showEventTimer (bool _show, bool _updatePositions = true)
	{
		m_EventTimer.gameObject.SetActive (_show);
		if (_updatePositions) {
			updateMenuLayoutPositions ();
		}
	}

	public void setEventTimerWaiting ()
	{
		m_eventStatus.text = Localization.Localize ("multi_home_topbar_waiting");
	}

	public void setEventTimerRunning (int _tRemaining)
	{
		// A negative time, including the -1 default of setEventTimerStatus, shows a localized
		// prompt instead of a countdown.
		if (_tRemaining < 0) {
			m_eventStatus.text = Localization.Localize ("multi_home_topbar_go_check");
		} else {
			m_eventStatus.text = ISString.FormatTime (_tRemaining, true);
		}
	}
}
