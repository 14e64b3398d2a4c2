/*
 * Drives the leaderboard screens and widgets. YRRankingController asks the ranking plugin for one
 * page at a time, or for the page around the user, and both requests land in refreshRanking_back,
 * which fills YRRankingView's fixed set of YRRankingListItem rows and selects the first row. A
 * single __isRefreshing flag keeps requests from overlapping. The country, level and friends
 * filters come from the app cache and are exposed statically through Instance, so
 * YRRankingOverview builds its summary request with the same filters and limits it to one per
 * minute per event. YRScreenRankingViewInterface delays that summary refresh after a new highscore
 * until the user sync finishes. YRSettingsController routes settings edits to app setters by key.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////////////////////

public class YRRankingController : YRScreenControllerInterface
{
    /// <summary>
    /// Each constructed controller overwrites this, and the static filter getters dereference it,
    /// so a controller must exist before they are called.
    /// </summary>
    public static YRRankingController Instance;

    protected ISRanking __pluginRanking;

    /// <summary>
    /// Rows of the page on screen. The callback replaces the list, and findPlayerInList searches
    /// it.
    /// </summary>
    protected List<ISRankingPlayerInfos> __playersInfos;
    protected string __type;
    protected string __eventId;
    /// <summary>
    /// Zero-based page number. refreshRanking_back recomputes it from the start index the plugin
    /// returns.
    /// </summary>
    protected int __pageIndex;
    /// <summary>
    /// True from a request until refreshRanking_back runs. While it is set, new page and find-me
    /// requests are dropped rather than queued.
    /// </summary>
    protected bool __isRefreshing;
    protected string __currentSelectionYRID;

    protected bool __filterInit = false;
    protected bool __filterFriends = false;
    protected string __filterCountry = string.Empty;
    /// <summary>
    /// Placeholder values. filterInit loads the real ones from the app cache.
    /// </summary>
    protected int __filterLevel = -1;
    /// <summary>
    /// Taken from the open parameters. When true, rows render scores through ISString.FormatLength
    /// instead of as integers.
    /// </summary>
    protected bool __scoreIsLength = false;

    ////////////////////////////////////////////////////////////////////////////////////////////
    
    public YRRankingController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl)
    {
        Instance = this;
        __playersInfos = new List<ISRankingPlayerInfos>();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected YRRankingView getView()
    {
        return __view as YRRankingView;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public override string getScreenName()
    {
        return "ranking";
    }

    public override void open(Dictionary<string, object> _params = null)
    {
        if (__pluginRanking == null)
        {
            // The plugin is fetched once and kept for later openings.
            __pluginRanking = __app.getPluginRanking();
        }

        // Missing keys fall back to: no type, event "0", no title image, no subtitle, and plain
        // integer scores.
        __type = !_params.ContainsKey("type") ? string.Empty : _params["type"] as string;
        __eventId = !_params.ContainsKey("event_id") ? "0" : _params["event_id"] as string;
        Sprite titleBg = !_params.ContainsKey("title_bg") ? null : _params["title_bg"] as Sprite;
        string subtitle = !_params.ContainsKey("subtitle") ? string.Empty : _params["subtitle"] as string;
        // The stored value must be a bool, because it is unboxed by cast.
        __scoreIsLength = _params.ContainsKey("score_is_length") ? (bool)_params["score_is_length"] : false;

        show();

        getView().hideLoading();

        // Every opening starts from page 0 with fresh rows.
        refreshRanking(0);

        getView().setTitleBgImage(titleBg);

        // The third top-bar line is only set when a subtitle was passed.
        if (subtitle != string.Empty)
        {
            __uiCtrl.setTopBarSubTitle2(subtitle);
        }

        __app.uiScreenOpen("ranking");
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected void refreshRanking(int _pageIndex)
    {
        if (__isRefreshing)
        {
            return;
        }

        __isRefreshing = true;
        __pageIndex = _pageIndex;
        // Clamping means Previous on page 0 reloads page 0. Next is bounded by refreshSituation
        // disabling its button.
        if (__pageIndex < 0)
            __pageIndex = 0;
        
        getView().showLoading();
        getView().resetPlayers();
        getView().resetPlayerInfos();

        int nbPlayersPerPage = getView().getNbPlayersToView();
        // The row count is the page size. For example, page 3 with 10 rows requests players from
        // index 30.
        int startIndex = (__pageIndex * getView().getNbPlayersToView());

        // Friend ids are sent only when the friends filter is on, and null otherwise.
        List<string> friendIds = !getFilterFriends() ? null : __app.getFriends(true);
        __pluginRanking.getRanking(1, __type, __eventId, 
                                    startIndex, 
                                    nbPlayersPerPage, 
                                    refreshRanking_back,
                                    getFilterCountry(),
                                    getFilterLevel(),
                                    friendIds);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected void refreshRanking_back(int _nbPlayers, int _startIndex, List<ISRankingPlayerInfos> _players)
    {        
        // A response arriving after the view is gone only clears the busy flag.
        if (isViewInit())
        {
            // A count of -1 makes the screen empty: page, selection, rows, page label and detail
            // panel are all reset.
            if (_nbPlayers == -1)
            {
                __pageIndex = 0;

                __currentSelectionYRID = string.Empty;
                __playersInfos.Clear();
                getView().resetPlayers();
                getView().resetSituation();
                getView().resetPlayerInfos();
            }
            else
            {
                __playersInfos = _players;
                // Recomputes the page from the returned start, which matters for find-me requests.
                // For example, start 20 with 10 rows gives page 2.
                __pageIndex = Mathf.FloorToInt((float)(_startIndex / getView().getNbPlayersToView()));

                getView().updatePlayers(__playersInfos, __app.getUserId(), __scoreIsLength);
                getView().refreshSituation(__pageIndex, _nbPlayers);

                // Selecting the first row fills the detail panel. On an empty page an empty id is
                // selected, which matches no entry.
                if (__playersInfos.Count > 0)
                {
                    selectPlayer(__playersInfos[0].getYRID());
                }
                else
                {
                    selectPlayer(string.Empty);
                }
            }

            getView().hideLoading();
        }

        // Cleared whatever the view state, so later requests are never blocked by a finished one.
        __isRefreshing = false;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBtnNext()
    {
        refreshRanking(__pageIndex + 1);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBtnPrevious()
    {
        refreshRanking(__pageIndex - 1);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBtnFindMe()
    {
		if (!isViewInit())
		{
			return;
		}

		if (__isRefreshing)
		{
			return;
		}

		// Same guard as refreshRanking. The plugin picks the start index, and the shared callback
		// turns it into the page index.
		__isRefreshing = true;
        getView().showLoading();
		getView().resetPlayers();

		int nbPlayersPerPage = getView().getNbPlayersToView();

		List<string> friendIds = !getFilterFriends() ? null : __app.getFriends(true);
		__pluginRanking.getRankingOnPlayer(1, __type, __eventId, 
			__app.getUserId(),
			nbPlayersPerPage,
			refreshRanking_back,
			getFilterCountry(),
			getFilterLevel(),
			friendIds);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBtnFilter()
    {
        // The filter dialog opens prefilled with the current values and reports back through the
        // two handlers below.
        __uiCtrl.openInputRankingFilter(getFilterCountry(), 
                                        getFilterLevel(), 
                                        getFilterFriends(), 
                                        onBtnFilter_success,
                                        onBtnFilter_cancel);
    }

    public void onBtnFilter_success(string _filterCountry, int _filterLevel, bool _filterFriends)
    {
        __filterCountry = _filterCountry;
        __filterLevel = _filterLevel;
        __filterFriends = _filterFriends;

        // The new filters are written to the app cache before the current page is requested again
        // with them.
        filterSaveToCache();

        refreshRanking(__pageIndex);

    }

    /// <summary>
    /// Cancelling leaves all filters unchanged.
    /// </summary>
    public void onBtnFilter_cancel()
    {

    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected void selectPlayer(string _yrid)
    {
		if (!isViewInit())
		{
			return;
		}

		// The selected id is stored even when no row on this page has it.
		__currentSelectionYRID = _yrid;
        // Returns null when the id is not on the current page, for example an empty id.
        ISRankingPlayerInfos player = findPlayerInList(_yrid);

        // The user id lets each row keep its own-row colour while the selected row is highlighted.
        getView().selectInList(_yrid, __app.getUserId());
        getView().displayPlayerInfos(player);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected ISRankingPlayerInfos findPlayerInList(string _yrid)
    {
        // Linear search over the current page, returning the first match or null.
        for (int i = 0; i < __playersInfos.Count; i++)
        {
            if (__playersInfos[i].getYRID() == _yrid)
                return __playersInfos[i];
        }
        return null;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onPlayerClicked(string _yrid)
    {
        selectPlayer(_yrid);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public static string GetFilterCountry()
    {
        // Static wrappers let YRRankingOverview read the same filters without holding a
        // controller.
        return Instance.getFilterCountry();
    }

    public static int GetFilterLevel()
    {
        return Instance.getFilterLevel();
    }

    public static bool GetFilterFriends()
    {
        return Instance.getFilterFriends();
    }

    public string getFilterCountry()
    {
        filterInit();

        string val = __filterCountry;

        return val;
    }

    public int getFilterLevel()
    {
        filterInit();

        int val = __filterLevel;

        return val;
    }

    public bool getFilterFriends()
    {
        filterInit();

        bool val = __filterFriends;

        return val;
    }

    protected void filterInit()
    {
        // While __filterInit is false, every getter reloads all three filters from the app cache.
        // The values returned therefore follow what cache_setRankingFilter last stored.
        if (!__filterInit)
        {
            __filterCountry = __app.cache_getRankingFilterCountry();
            __filterLevel = __app.cache_getRankingFilterLevel();
            __filterFriends = __app.cache_getRankingFilterFriends();
        }
    }

    protected void filterSaveToCache()
    {
        __app.cache_setRankingFilter(__filterCountry, __filterLevel, __filterFriends);
    }
}

////////////////////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////////////////////


public class YRRankingListItem : YRListItem
{
    public YRImgCountryWidget m_flag;

    public Text m_rank;
    public Text m_name;
    public Text m_score;
    public GameObject m_playByPlay;

    /// <summary>
    /// __yrId identifies the row for selection and clicks, and __pbp is the run log opened by the
    /// play-by-play button.
    /// </summary>
    protected string __yrId;
    protected string __pbp;
    protected System.Action<string> __callback;

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void reset()
    {
        // Placeholder row: a score of -1 prints "-", and a country of "-" hides the flag.
        setPlayer("-", "-", "-", -1, "-");
    }

    public void setPlayer(ISRankingPlayerInfos _infos, bool _isPlayer = false, bool _scoreIsLength = false)
    {
        setPlayer(_infos.getYRID(), _infos.getRank(), _infos.getName(), _infos.getScore(), _infos.getCountryCode(), _infos.getRunLog(), _isPlayer, _scoreIsLength);
    }

	public void setPlayer(string _yrid, string _rank, string _name, int _score, string _countryCode, string _pbp = "", bool _isPlayer = false, bool _scoreIsLength = false)
    {
        __yrId = _yrid;
        __pbp = _pbp;

        if (string.IsNullOrEmpty(_name))
        {
            // A row without a name shows one generated from its id.
            _name = YRJourneyUserMgr.CreateUsernameFromID(__yrId);
        }

        if (_countryCode == string.Empty)
        {
            _countryCode = "aa"; // dev_test_locales
        }

        m_rank.text = _rank;
        m_name.text = _name;

        // -1 is the no-score marker and prints "-".
        if (_score == -1)
        {
            m_score.text = "-";
        }
        else
        {
            if (!_scoreIsLength)
            {
                m_score.text = _score.ToString();
            }
            else
            {
                // Length scores are divided by 100 before formatting, so 1234 becomes 12.34.
                float score = (_score / 100.0f);
				m_score.text = ISString.FormatLength(score);
            }
        }

        // Only "-" hides the flag. Every other code, including the substituted one, is passed to
        // setCountry.
        if (_countryCode == "-")
        {
            m_flag.gameObject.SetActive(false);
        }
        else
        {
            m_flag.setCountry(_countryCode);
            m_flag.gameObject.SetActive(true);
        }

        // The play-by-play button appears only when a run log exists, and never on the user's own
        // row.
        bool showPlayByPlay = !string.IsNullOrEmpty(__pbp);
        if (showPlayByPlay)
        {
            if (_isPlayer)
            {
                showPlayByPlay = false;
            }
        }

        m_playByPlay.SetActive(showPlayByPlay);

        // An empty id matches only a row whose own id is empty, so this normally clears the
        // highlight.
        setSelected(string.Empty, _isPlayer);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void setCallback(System.Action<string> _select)
    {
        __callback = _select;
    }

    public void setSelected(string _yrIdToSelect, bool _isPlayer)
    {
        // Selected rows get dark text on blue. The user's own unselected row gets the sport
        // colour, and other rows get medium grey, both on white.
        bool isSelected = (_yrIdToSelect == __yrId);

        Color txtCol = GameConfig.COLOR_GRAY_MEDIUM;
        Color bgCol = Color.white;

        if (isSelected)
        {
            txtCol = GameConfig.COLOR_GRAY_DARK;
            bgCol = GameConfig.COLOR_BLUE;
        }
        else if (_isPlayer)
        {
            txtCol = GameConfig.COLOR_SPORT_MEDIUM;
        }

        m_rank.color = txtCol;
        m_name.color = txtCol;
        m_score.color = txtCol;
        m_bgOdd.GetComponent<Image>().color = bgCol;

        // The background shows on the selected row and on rows whose index is not odd, which gives
        // alternating stripes.
        m_bgOdd.SetActive(isSelected || (!m_indexInList.IsOdd()));
    }

    public string getYRID()
    {
        return __yrId;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////
    
    public void onClick()
    {
        // Without a callback a click does nothing. YRRankingView.init registers one for each of
        // its rows.
        if (__callback != null)
            __callback(__yrId);
    }

    public void onPlayByPlayClick()
    {
        YRJourneyApp.Instance.openPlayByPlayPopup(__pbp, __yrId);
    }
}

////////////////////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////////////////////

public class YRRankingOverview : MonoBehaviour
{
	/// <summary>
	/// Minimum number of seconds, measured with Time.time, between two non-forced summary requests
	/// for the same event.
	/// </summary>
	private const float UPDATE_DT_MIN = 60.0f;

    public string m_rankingType;
    public bool m_topBarLives;

    public Text m_yourScore;
    public Text m_yourRank;
    public Text m_nbPlayers;
    public GameObject m_loadingIcon;
    public Sprite m_titleBgIcon;
    public Image m_titleBgImage;

    protected YRUIController __uiCtrl;
    protected YRJourneyApp __app;
    protected ISRanking __pluginRanking;
    /// <summary>
    /// Event id of the last received summary. Together with __lastUpdateT, where -1 means never, it
    /// drives the throttle in refreshOverview.
    /// </summary>
    protected int __lastEventRefresh;
	protected int __eventId;
	protected float __lastUpdateT = -1;

	////////////////////////////////////////////////////////////////////////////////////////////

	protected void init()
	{
		// init works only once, and a non-null __uiCtrl marks it done. Until update has run,
		// onViewFullRankingClicked does nothing.
		if (__uiCtrl != null)
		{
			return;
		}

		__uiCtrl = YRUIController.Instance;
		__app = YRJourneyApp.Instance;
		__pluginRanking = __app.getPluginRanking();
		m_titleBgImage.sprite = m_titleBgIcon;
	}

	////////////////////////////////////////////////////////////////////////////////////////////

	public void update(int _eventId, bool _forceRefresh = false)
	{
		init();

		// Force
		hideLoading();

		__eventId = _eventId;
		// The user's score comes from the app straight away, before any network request.
		refreshScore();

		refreshOverview(_forceRefresh);
	}

	////////////////////////////////////////////////////////////////////////////////////////////

	protected void refreshOverview(bool _force = false)
	{
		// A request is sent when forced, when the event changed, when none has completed yet, or
		// after 60 s. For example, last response at 100 s and now 150 s gives 50 s, so no request.
		bool doRefresh = false;

		if (_force)
		{
			doRefresh = true;
		}
		else if (__eventId != __lastEventRefresh)
		{
			doRefresh = true;
		}
		else if (__lastUpdateT == -1)
		{
			doRefresh = true;
		}
		else
		{
			float dt = Time.time - __lastUpdateT;
			if (dt >= UPDATE_DT_MIN)
			{
				doRefresh = true;
			}
		}

		if (doRefresh)
		{
			resetAndStartLoading();

			// Uses the same cached filters as the full ranking screen, through the static getters.
			string country = YRRankingController.GetFilterCountry();
			int level = YRRankingController.GetFilterLevel();
			List<string> friendIds = !YRRankingController.GetFilterFriends() ? null : __app.getFriends(true);
			__pluginRanking.getRankingOverview(1, m_rankingType, __eventId,
                                                __app.getUserId(),
                                                refreshInfos_callback,
                                                country,
                                                level,
                                                friendIds);
		}
	}

	////////////////////////////////////////////////////////////////////////////////////////////

	protected void refreshScore()
	{
		// Before init, or without a score label, nothing is read.
		if (__app == null || m_yourScore == null)
		{
			return;
		}

		int score = __app.getUserScore(m_rankingType, __eventId);
		setScore(score);
	}

	////////////////////////////////////////////////////////////////////////////////////////////

	public void resetAndStartLoading(int _eventId = -1)
	{
		// The default of -1 keeps the current event. Any other id switches event and rereads the
		// local score.
		if (_eventId != -1)
		{
			__eventId = _eventId;
			refreshScore();
		}

		showLoading();

		// The -1000 marker makes both labels show "-" until the callback arrives.
		setNbPlayers(-1000);
		setRank(-1000);
	}

	////////////////////////////////////////////////////////////////////////////////////////////

	protected void refreshInfos_callback(int _nbPlayers, int _userRank)
    {
		// Recording the event and time here lets refreshOverview skip repeat requests for the next
		// 60 s.
		__lastEventRefresh = __eventId;
		__lastUpdateT = Time.time;

        setNbPlayers(_nbPlayers);
        setRank(_userRank);

		hideLoading();
	}

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected void setNbPlayers(int _nbPlayers = -1000)
    {
        string txt = "n/a";

        // Maps -1000 to "-", any other negative such as -1 to "n/a", and 0 or more to the number.
        // setRank uses the same mapping.
        if (_nbPlayers == -1000)
        {
            txt = "-";
        }
        else if (_nbPlayers >= 0)
        {
            txt = _nbPlayers.ToString();
        }
        
        if (m_nbPlayers != null)
            m_nbPlayers.text = txt;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected void setRank(int _userRank = -1000)
    {
        string txt = "n/a";

        if (_userRank == -1000)
        {
            txt = "-";
        }
        else if (_userRank >= 0)
        {
            txt = _userRank.ToString();
        }
        
        if (m_yourRank != null)
            m_yourRank.text = txt;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected void setScore(int _score)
    {
        if (m_yourScore != null)
            m_yourScore.text = _score.ToString();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onViewFullRankingClicked()
    {
        if (__uiCtrl != null)
        {
            // Opens the full screen for this ranking type and event, with this widget's title
            // sprite, no subtitle and plain integer scores.
            __uiCtrl.showScreen_Ranking(m_rankingType, 
                                        __eventId.ToString(), 
                                        m_titleBgIcon,
                                        string.Empty,
                                        false);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected void showLoading()
    {
        if (m_loadingIcon != null)
            m_loadingIcon.SetActive(true);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected void hideLoading()
    {
        if (m_loadingIcon != null)
            m_loadingIcon.SetActive(false);
    }
}
////////////////////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////////////////////

public class YRRankingView : YRScreenViewInterface
{
    public Image m_titleBgImage;

    /// <summary>
    /// The row count sets the page size returned by getNbPlayersToView.
    /// </summary>
    public List<YRRankingListItem> m_players;
    public GameObject m_loadingIcon;
    public Text m_txtSituation;
    public Button m_btnNext;
    public Button m_btnPrevious;

    public YRPlayerInfosWidget m_playerInfo;

    protected YRRankingController __ctrl;

    ////////////////////////////////////////////////////////////////////////////////////////////

    public override void init(YRCanvasControllerInterface _ctrl)
    {
        __ctrl = _ctrl as YRRankingController;

        for (int i = 0; i < m_players.Count; i++)
        {
            // Each row gets its position for background striping and a click callback routed to
            // the controller.
            m_players[i].setIndexInList(i);
            m_players[i].setCallback(this.onPlayerClicked);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void setTitleBgImage(Sprite _img)
    {
        m_titleBgImage.sprite = _img;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void showLoading()
    {
        m_loadingIcon.SetActive(true);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void hideLoading()
    {
        m_loadingIcon.SetActive(false);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public int getNbPlayersToView()
    {
        return m_players.Count;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void resetPlayers()
    {
        for (int i = 0; i < m_players.Count; i++)
        {
            m_players[i].reset();
            // All rows are made visible with placeholders while a page loads.
            m_players[i].gameObject.SetActive(true);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void selectInList(string _yrid, string _playerId)
    {
        for (int i = 0; i < m_players.Count; i++)
        {
            // Each row learns whether it is the user's own, so it keeps that colour when not
            // selected.
            m_players[i].setSelected(_yrid, _playerId == m_players[i].getYRID());
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void updatePlayers(List<ISRankingPlayerInfos> _players, string _playerId, bool _scoreIsLength = false)
    {
        // Fills rows in order and ignores players beyond the row count. For example, 7 players on
        // 10 rows fill rows 0 to 6, and the second loop hides rows 7 to 9.
        for (int i = 0; i < _players.Count; i++)
        {
            if (i >= m_players.Count)
                break;

            m_players[i].setPlayer(_players[i], _playerId == _players[i].getYRID(), _scoreIsLength);
            m_players[i].gameObject.SetActive(true);
        }

        // Hide the rest
        for (int i = _players.Count; i < m_players.Count; i++)
        {
            m_players[i].gameObject.SetActive(false);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void refreshSituation(int _pageIndex, int _nbPlayers)
    {
        // Example: page 2 with 10 rows and 25 players gives i0 21 and i1 30, clamped to 25. The
        // label reads "21 - 25 / 25", Next is disabled and Previous is enabled.
        int i0 = (_pageIndex * m_players.Count) + 1;
        int i1 = i0 + m_players.Count - 1;

        if (i1 > _nbPlayers)
            i1 = _nbPlayers;

        m_txtSituation.text = i0.ToString() + " - " + i1.ToString() + " / " + _nbPlayers.ToString();

        m_btnNext.interactable = (i1 < _nbPlayers);
        m_btnPrevious.interactable = (i0 > 1);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void resetSituation()
    {
        m_txtSituation.text = "n/a";
        // After a reset both buttons stay usable, so the user can ask again.
        m_btnNext.interactable = true;
        m_btnPrevious.interactable = true;
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void resetPlayerInfos()
    {
        m_playerInfo.resetPlayerInfos();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void displayPlayerInfos(ISPlayerInfos _player)
    {
        m_playerInfo.displayPlayerInfos(_player, true, true);
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBtnNext()
    {
        __ctrl.onBtnNext();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBtnPrevious()
    {
        __ctrl.onBtnPrevious();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBtnFindMe()
    {
        __ctrl.onBtnFindMe();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onBtnFilter()
    {
        __ctrl.onBtnFilter();
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onPlayerClicked(string _yrid)
    {
        __ctrl.onPlayerClicked(_yrid);
    }
}

////////////////////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////////////////////

public abstract class YRScreenRankingViewInterface : YRScreenViewInterface
{
    public YRRankingOverview m_freerideRanking;

    /// <summary>
    /// True between a new highscore and the next user sync, while the summary waits for synced
    /// data.
    /// </summary>
    protected bool __isWaitingToRefreshRanking;
    protected int __refreshRankingLevelId;
    /// <summary>
    /// Score that last triggered a delayed refresh. -1 means none yet.
    /// </summary>
    protected int __newHighscore = -1;

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void refreshRanking(int _levelId, bool _newHighscore = false, int _newScore = -1)
    {
        // Refresh ranking when data is synced
        __isWaitingToRefreshRanking = _newHighscore && (__newHighscore != _newScore);
        // The refresh waits only for a new highscore that differs from the stored one. For
        // example, a first 500 waits, and a second call with 500 updates at once.
        __refreshRankingLevelId = _levelId;

        if (!__isWaitingToRefreshRanking)
        {
            // It seems wierd, but "update" is the last step of the job: callbacks are useless here.
            m_freerideRanking.update(__refreshRankingLevelId);
        }
        else
        {
            // Remembers the score so a repeated call with it does not wait again. Meanwhile the
            // summary shows placeholders and the loading icon.
            __newHighscore = _newScore;
            m_freerideRanking.resetAndStartLoading(__refreshRankingLevelId);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public override void refreshAfterUserSync()
    {
        if (__isWaitingToRefreshRanking)
        {
            __isWaitingToRefreshRanking = false;
            // Forcing skips the 60 s throttle, so the synced highscore is fetched immediately.
            m_freerideRanking.update(__refreshRankingLevelId, true);
        }       
    }
}
////////////////////////////////////////////////////////////////////////////////////////////////
////////////////////////////////////////////////////////////////////////////////////////////////

public class YRSettingsController : YRScreenControllerInterface
{
    /// <summary>
    /// These keys tag each view field in open, and onValueChanged routes edits back by the same
    /// keys.
    /// </summary>
    public const string SETTINGS_USER_USERNAME = "user_username";
    public const string SETTINGS_USER_COUNTRY = "user_country";
    public const string SETTINGS_USER_STANCE = "user_stance";

    public const string SETTINGS_AUDIO_SOUNDEFFECTS = "audio_soundeffects";
    public const string SETTINGS_AUDIO_MUSIC = "audio_music";
    public const string SETTINGS_AUDIO_VIDEOREPLAY = "audio_videoreplay";
    public const string SETTINGS_AUDIO_REPLAYKIT = "audio_replaykit";
    public const string SETTINGS_AUDIO_NOUI = "audio_noui";

    ////////////////////////////////////////////////////////////////////////////////////////////

    public YRSettingsController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl)
    {
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    protected YRSettingsView getView()
    {
        return __view as YRSettingsView;
    }

    public override string getScreenName()
    {
        return "settings";
    }

    public override void open(Dictionary<string, object> _params = null)
    {
        show();

        getView().initUsername(SETTINGS_USER_USERNAME, __app.getUserName());
        getView().initCountry(SETTINGS_USER_COUNTRY, __app.getUserCountryCode());
        // Stance is passed as a bool that is true for goofy.
        getView().initStance(SETTINGS_USER_STANCE, __app.isUserGoofy());

        getView().initAudioValue(SETTINGS_AUDIO_SOUNDEFFECTS, __app.cache_isSoundEffectsActive());
        getView().initAudioValue(SETTINGS_AUDIO_MUSIC, __app.cache_isMusicActive());
        getView().initAudioValue(SETTINGS_AUDIO_VIDEOREPLAY, __app.cache_isVideoReplayActive());
        getView().initAudioValue(SETTINGS_AUDIO_REPLAYKIT, __app.cache_isReplayKitActive());
        getView().initAudioValue(SETTINGS_AUDIO_NOUI, __app.cache_isNoUIActive());

        __app.uiScreenOpen("settings");
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onValueChanged(string _field, bool _value)
    {
        // The click sound plays for every edit, including keys that match no branch.
        __uiCtrl.sound_menu_click();

        if (_field == SETTINGS_AUDIO_SOUNDEFFECTS)
        {
            __app.cache_setSoundEffects(_value);
        }
        else if (_field == SETTINGS_AUDIO_MUSIC)
        {
            __app.cache_setMusic(_value);
        }
        else if (_field == SETTINGS_AUDIO_VIDEOREPLAY)
        {
            __app.cache_setVideoReplay(_value);
        }
        else if (_field == SETTINGS_AUDIO_REPLAYKIT)
        {
            __app.cache_setReplayKit(_value);
        }
        else if (_field == SETTINGS_AUDIO_NOUI)
        {
            __app.cache_setNoUI(_value);
        }
        else if (_field == SETTINGS_USER_STANCE)
        {
            // The stance toggle writes its bool straight to the goofy flag.
            __app.setUserIsGoofy(_value);
        }
    }

    ////////////////////////////////////////////////////////////////////////////////////////////

    public void onValueChanged(string _field, string _value)
    {
        // Text overload: only the username and country keys are handled, and other keys change
        // nothing after the sound.
        __uiCtrl.sound_menu_click();

        if (_field == SETTINGS_USER_USERNAME)
        {
            __app.setUsername(_value);
        }
        else if (_field == SETTINGS_USER_COUNTRY)
        {
            __app.setUserCountryCode(_value);
        }
    }
}
