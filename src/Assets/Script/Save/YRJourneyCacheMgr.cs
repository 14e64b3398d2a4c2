/*
 * Keeps player settings (account id, auth type, audio and video toggles, ranking filters) in
 * PlayerPrefs and mirrors them to a remote record through ISAWS, keyed by the device ID and game
 * ID 1. init must supply the ISAWS instance before initFromDB or save, since both use it.
 * initFromDB pulls the remote record and copies it into PlayerPrefs. save flushes PlayerPrefs,
 * reads the same keys back through the getters and writes them remotely. reset writes defaults and
 * then saves.
 */
using UnityEngine;

public class YRJourneyCacheMgr
{
	protected YRJourneyApp __app;
	protected ISAWS __aws;
	protected System.Action<int> __callback;

	public const string CACHE_KEY_AWSID = "awsid";
	public const string CACHE_KEY_AUTHTYPE = "authtype";
	public const string CACHE_KEY_VIDEOREPLAY = "VideoReplayActivated";
	public const string CACHE_KEY_SOUNDEFFECTS = "SoundEffectsActivated";
	public const string CACHE_KEY_MUSIC = "AmbianceAndMusicActivated";
	public const string CACHE_KEY_REPLAYKIT = "ReplayKitActivated";
	public const string CACHE_KEY_NOUI = "NoUIActivated";

	public const string CACHE_KEY_RANKING_FILTER_COUNTRY = "ranking_filter_country";
	public const string CACHE_KEY_RANKING_FILTER_LEVEL = "ranking_filter_level";
	public const string CACHE_KEY_RANKING_FILTER_FRIENDS = "ranking_filter_friends";

	public YRJourneyCacheMgr( YRJourneyApp _app )
	{
		__app = _app;
	}

	public void init( ISAWS _isAws )
	{
		__aws = _isAws;
	}

	public static string GetDeviceID()
	{
		// On iOS, when the keychain already holds an entry, its uuid value replaces this ID;
		// otherwise this ID is written to the keychain so later calls find it.
		string result = ISUnityUtils.GetDeviceID();
		
		if ( GameConfig.IsIOS() )
		{
			Debug.Log( "DeviceId: on iOS, we check the keychain..." );
			string deviceid, uuid;
			KeyChainBinding.GetKeyChainData( out deviceid, out uuid );

			if ( !string.IsNullOrEmpty( deviceid ) )
			{
				Debug.Log( "DeviceId: keychain exists! we found the id=" + uuid );
				result = uuid;
			}
			else
			{
				Debug.Log( "DeviceId: nothing found in the keychain, we store it for future use" );
				KeyChainBinding.SetKeyChainData( "com.zalnonor.bodyboard", result );
			}
		}

		Debug.Log( "DeviceId=" + result );

		return result;
	}

	public void initFromDB( System.Action<int> _callback )
	{
		string did = GetDeviceID();
		Debug.LogError( "Trying to find cache for device=" + did + ", game=" + 1 );
		// The callback receives 0 when a record was found and copied into PlayerPrefs, and -1 when
		// none exists; it runs from inside the lookup's own callback.
		__aws.dbFindItem<YRGameCache>( did, 1, ( YRGameCache cache )=>
		{
			int error = 0;
			if ( cache != null )
			{
				Debug.LogError( "CAche found : awsid=" + cache.awsid );
				loadCacheFromRemote( cache );
			}
			else
			{
				Debug.LogError( "Nothing found" );
				error = -1;
			}
			_callback( error );
		} );
	}

	/// <summary>
	/// Overwrites every local setting with the remote values without calling PlayerPrefs.Save, so
	/// they reach disk on the next save or when the application quits.
	/// </summary>
	protected void loadCacheFromRemote( YRGameCache _cache )
	{
		PlayerPrefs.SetString( CACHE_KEY_AWSID, _cache.awsid );
		PlayerPrefs.SetString( CACHE_KEY_AUTHTYPE, _cache.authtype );
		PlayerPrefs.SetInt( CACHE_KEY_VIDEOREPLAY, _cache.video_replay );
		PlayerPrefs.SetInt( CACHE_KEY_REPLAYKIT, _cache.replay_kit );
		PlayerPrefs.SetInt( CACHE_KEY_NOUI, _cache.no_ui );
		PlayerPrefs.SetInt( CACHE_KEY_SOUNDEFFECTS, _cache.sound_effects );
		PlayerPrefs.SetInt( CACHE_KEY_MUSIC, _cache.music );
		PlayerPrefs.SetString( CACHE_KEY_RANKING_FILTER_COUNTRY, _cache.ranking_filter_country );
		PlayerPrefs.SetInt( CACHE_KEY_RANKING_FILTER_LEVEL, _cache.ranking_filter_level );
		PlayerPrefs.SetInt( CACHE_KEY_RANKING_FILTER_FRIENDS, _cache.ranking_filter_friends );
	}

	public void save( System.Action _callback=null )
	{
		// Local values are flushed before the remote copy is built, so disk holds them even if the
		// remote write fails.
		PlayerPrefs.Save();

		YRGameCache cache = new YRGameCache();
		cache.deviceid = YRJourneyCacheMgr.GetDeviceID();
		// Game ID 1 matches the ID used by initFromDB's lookup.
		cache.gameid = 1;
		cache.awsid = getAwsId();
		cache.authtype = getAuthMethod();
		cache.video_replay = getVideoReplay();
		cache.replay_kit = getReplayKit();
		cache.no_ui = getNoUI();
		cache.music = getMusic();
		cache.sound_effects = getSoundEffects();
		cache.ranking_filter_country = getRankingFilterCountry();
		cache.ranking_filter_level = getRankingFilterLevel();
		cache.ranking_filter_friends = !getRankingFilterFriends() ? 0 : 1;

		__aws.dbSaveItem(cache, ( int _idError )=>
		                 {
			Debug.Log( "Cache save, error=" + _idError.ToString() );
			if( _callback != null )
			{
				// A non-null callback is handed to ISEventProcessor.QueueEvent rather than called
				// directly, and it is queued whatever the error code.
				ISEventProcessor.QueueEvent( _callback );
			}
		}, true );
	}

	public void reset( System.Action _callback )
	{
		// Defaults: no account id or auth method, with video replay, ReplayKit and no-UI off and
		// music and sound effects on.
		setAwsId( string.Empty );
		setAuthMethod( string.Empty );
		setVideoReplay( 0 );
		setReplayKit( 0 );
		setNoUI( 0 );
		setMusic( 1 );
		setSoundEffects( 1 );

		setRankingFilterCountry( string.Empty );
		// -1 is also what getRankingFilterLevel returns when the key is missing.
		setRankingFilterLevel( -1 );
		setRankingFilterFriends( false );

		save( _callback );
	}



	public string getAwsId()
	{
		return getString( CACHE_KEY_AWSID );
	}

	public void setAwsId( string _awsId )
	{
		setString( CACHE_KEY_AWSID, _awsId );
	}

	public void setAuthMethod( string _authMethod )
	{
		setString( CACHE_KEY_AUTHTYPE, _authMethod );
	}

	public string getAuthMethod()
	{
		return getString( CACHE_KEY_AUTHTYPE );
	}

	public void setVideoReplay( int _active )
	{
		setInt( CACHE_KEY_VIDEOREPLAY, _active );
	}

	public int getVideoReplay()
	{
		return getInt( CACHE_KEY_VIDEOREPLAY );
	}

	public void setReplayKit( int _active )
	{
		setInt( CACHE_KEY_REPLAYKIT, _active );
	}

	public int getReplayKit()
	{
		return getInt( CACHE_KEY_REPLAYKIT );
	}

	public void setNoUI( int _active )
	{
		setInt( CACHE_KEY_NOUI, _active );
	}

	public int getNoUI()
	{
		return getInt( CACHE_KEY_NOUI );
	}

	public void setMusic( int _active )
	{
		setInt( CACHE_KEY_MUSIC, _active );
	}

	public int getMusic()
	{
		return getInt( CACHE_KEY_MUSIC );
	}

	public void setSoundEffects( int _active )
	{
		setInt( CACHE_KEY_SOUNDEFFECTS, _active );
	}

	public int getSoundEffects()
	{
		return getInt( CACHE_KEY_SOUNDEFFECTS );
	}
	
	public string getRankingFilterCountry()
	{
		return getString( CACHE_KEY_RANKING_FILTER_COUNTRY );
	}

	public void setRankingFilterCountry( string _value )
	{
		setString( CACHE_KEY_RANKING_FILTER_COUNTRY, _value );
	}

	public void setRankingFilterLevel( int _value )
	{
		setInt( CACHE_KEY_RANKING_FILTER_LEVEL, _value );
	}
	
	public int getRankingFilterLevel()
	{
		// A missing key gives -1, unlike the other int settings, which default to 0 through
		// getInt.
		return getInt( CACHE_KEY_RANKING_FILTER_LEVEL, -1);
	}

	public bool getRankingFilterFriends()
	{
		// True only for a stored value of exactly 1; any other number reads as false.
		return getInt( CACHE_KEY_RANKING_FILTER_FRIENDS, 0 ) == 1;
	}

	public void setRankingFilterFriends( bool _value )
	{
		setInt( CACHE_KEY_RANKING_FILTER_FRIENDS, !_value ? 0 : 1 );
	}


	public void setString( string _key, string _value )
	{
		PlayerPrefs.SetString( _key, _value );
	}

	public string getString( string _key, string _default="" )
	{
		return PlayerPrefs.GetString( _key, _default );
	}

	public void setInt( string _key, int _value )
	{
		PlayerPrefs.SetInt( _key, _value );
	}

	/// <summary>
	/// Keys missing from PlayerPrefs return _default, which is 0 unless given.
	/// </summary>
	public int getInt( string _key, int _default=0 )
	{
		return PlayerPrefs.GetInt( _key, _default );
	}
}
