/*
 * Player profile panel. displayPlayerInfos shows the rider model with that player's customization,
 * a Facebook picture, level text, reputation and follow or stats buttons, and resetPlayerInfos
 * hides all of it. For the current user, customization and reputation come from the app's own
 * state instead of the passed infos, and the follow and stats buttons stay hidden. The follow
 * handlers change the friend list and redraw the buttons, so a display call must have set the
 * stored player first.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRPlayerInfosWidget
/* > widget for user infos display
/******************************************************************/
public class YRPlayerInfosWidget : MonoBehaviour 
{
	/***** PUBLIC PROPERTIES ******/
    public YRRiderView m_riderView;
    public ISFacebookImg m_fbImg;
    public Text m_riderLevel;
	public GameObject m_btnFollow;
	public GameObject m_btnUnfollow;
	public GameObject m_btnStats;
    // reputation
    public YRReputationWidget m_reputation;
	
	protected ISPlayerInfos __playerInfo;
    protected YRRiderConfiguration __riderConfig;

  	/***** PUBLIC FUNCTIONS ******/
	public YRPlayerInfosWidget()
    {
        // One reusable configuration; each display call imports into it before handing it to the
        // rider view.
        __riderConfig = new YRRiderConfiguration();
    }

	public void resetPlayerInfos()
	{
		__playerInfo = null;
            
        m_riderView.gameObject.SetActive( false );
		m_riderLevel.gameObject.SetActive( false );
		m_btnFollow.SetActive( false );
		m_btnUnfollow.SetActive( false );
		m_btnStats.SetActive( false );
        m_fbImg.gameObject.SetActive( false );
        // reset reputation
        m_reputation.refresh( -1, -1 );
    }
	
    public void displayPlayerInfos( ISPlayerInfos _player, bool _showActions=true, bool _showInfo=true )
    { 
		if( _player == null )
		{
			// A null player clears the panel and leaves __playerInfo null, so the follow handlers
			// return early.
			resetPlayerInfos();
			return;
		}
		
		// init player infos
		__playerInfo = _player;
		
	    string _customizationCode = __playerInfo.getCustomization();
        // The current user's look comes from the app's rider configuration rather than from the
        // infos.
        if( isPlayerTheCurrentUser() )
        { _customizationCode = YRJourneyApp.Instance.getRiderConfiguration().export(); }
        
		string _name;		
        // An empty customization hides the rider model.
        if( _customizationCode != string.Empty )
        {
            _name = __playerInfo.getName();
			// A missing name falls back to one generated from the player's id.
			if( string.IsNullOrEmpty( _name ) )
			{ _name = YRJourneyUserMgr.CreateUsernameFromID( __playerInfo.getYRID() ); }
			
            __riderConfig.import( _customizationCode );
            m_riderView.updateCustomization( __riderConfig, _name );
            m_riderView.gameObject.SetActive( true );

            // The gear selector shows only for other players, and only when actions are enabled.
            if( !isPlayerTheCurrentUser() && _showActions == true )
            { m_riderView.showGearSelector( true ); }
            else
            { m_riderView.showGearSelector( false ); }
        }
        else
        {
            m_riderView.gameObject.SetActive( false );
        }

        string _fbId = __playerInfo.getFbId();
        if( !string.IsNullOrEmpty( _fbId ) )
        {  
            m_fbImg.gameObject.SetActive( true );
            m_fbImg.setFbUserId( _fbId );
        }
        else
        {  
            m_fbImg.gameObject.SetActive( false );
        }

        int _levelId = __playerInfo.getLevelId();
        // A negative level id hides the level line. Otherwise the id is split into category,
        // region and spot, giving text such as "<category> - <Region> 2 / <Spot> 3".
        if( _levelId >= 0 )
        {  
            int _category = ISJourney.LevelCategoryFromLevelId( _levelId );
            int _region = ISJourney.RegionNumberFromLevelId( _levelId );
            int _spot = ISJourney.SpotNumberFromLevelId( _levelId, _region );
            string _levelText = Localization.Localize( "common_var_level_category_"+_category ) + " - " ;
            _levelText += Localization.Localize( "ranking_user_infos_txt_region" )+" "+_region + " / " ;
            _levelText += Localization.Localize( "ranking_user_infos_txt_spot" )+" "+_spot ;
            m_riderLevel.text = _levelText;
            m_riderLevel.gameObject.SetActive( true );
        }
        else
        {  m_riderLevel.gameObject.SetActive( false ); }
        
        int _reputation = __playerInfo.getReputation();
        int _reputationMax = __playerInfo.getReputationMax();
        // Reputation follows the same override, so the current user sees the app's values.
        if( isPlayerTheCurrentUser() )
        { 
            _reputation = YRJourneyApp.Instance.getUserReputation(); 
            _reputationMax = YRJourneyApp.Instance.getUserReputationMax(); 
        }
        m_reputation.refresh( _reputation, _reputationMax );
        
		displayFollowBtn( _showActions );
        
        displayInfo( _showInfo );
	}    
    
    protected void displayInfo( bool _show )
    {
        // Toggles a child named "infos" if there is one; nothing happens when there is none.
        Transform _container =  transform.FindChild( "infos" );
        if( _container != null )
        { _container.gameObject.SetActive( _show ); }
    }
    
	protected void displayFollowBtn( bool _showActions=true )
	{
		string _yrid = __playerInfo.getYRID();

		// Follow shows when the player is not yet a friend and unfollow when they are; stats shows
		// only if the player has stats.
		if( !isPlayerTheCurrentUser() && _showActions == true )
		{
			bool _isFollowed = YRJourneyApp.Instance.isFriend( _yrid );
			m_btnFollow.SetActive( !_isFollowed );
			m_btnUnfollow.SetActive( _isFollowed );
			m_btnStats.SetActive( __playerInfo.hasStats() );
		}
		else
		{
			m_btnFollow.SetActive( false );
			m_btnUnfollow.SetActive( false );
			m_btnStats.SetActive( false );
		}
	}
	
	protected bool isPlayerTheCurrentUser()
	{
		string _yrid = __playerInfo.getYRID();
		// A player with no id is never treated as the current user.
		if( string.IsNullOrEmpty( _yrid ) )
		{ return false; }
		
		return YRJourneyApp.Instance.isCurrentUser( _yrid );
	}

	public void onBtnFollowClicked()
	{
		if( __playerInfo == null )
		{ return; }

		YRJourneyApp.Instance.followFriend( __playerInfo.getYRID() );
		// Redraws the buttons from the friend state after the change.
		displayFollowBtn(true);
	}
	
	public void onBtnUnfollowClicked()
	{
		if( __playerInfo == null )
		{ return; }

		YRJourneyApp.Instance.unfollowFriend( __playerInfo.getYRID() );
		displayFollowBtn(true);
	}
	
	public void onBtnOpenStats()
	{ YRUIController.Instance.openStats( __playerInfo ); }

	public void showLightOnRider( bool _show )
	{ m_riderView.showLight( _show ); }
	
	public bool isRiderViewActive()
	{ return m_riderView.gameObject.activeSelf; }
}
