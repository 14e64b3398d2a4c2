/*
 * Records one ride as a timed list of actions (paddling, takeoff, barrel, maneuver, exit) and
 * turns it into a string and back. startPaddling sets the time origin, and every later call goes
 * through addAction, which stamps each action with the seconds since that origin. exit stores the
 * total score and riding time, and export writes them ahead of the actions as ';'-separated
 * fields, each action being ':'-separated itself. getId hashes that exported string once and
 * caches the result, and import rebuilds all state from such a string after a reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class YREngineRunPlayByPlay
{
	protected List<YREngineRunPlayByPlayAction> __actions;
	protected int __score;
	protected float __length;

	// current process
	protected float __currentT;

	// spot / wave
	protected int __spotId = 0;
	protected int __waveId = 0;

	// calculated from the actions
	protected string __id = string.Empty;

	// constructor
	public YREngineRunPlayByPlay()
	{
		__actions = new List<YREngineRunPlayByPlayAction>();
	}

	public string getId()
	{
		// The ID is built on the first call and then kept; only reset (which import also runs)
		// clears it, so actions added later do not change it.
		if ( __id == string.Empty )
		{
			// The spot and wave digits are put in front of the MD5 of export(), so for spot 3 and
			// wave 2 the ID starts with "32".
			__id = __spotId.ToString() + __waveId.ToString() + ISString.MD5( export() );
		}
		return __id;
	}

	public void reset()
	{
		__actions.Clear();
		__score = 0;
		__length = 0;
		__currentT = 0;
		__spotId = 0;
		__waveId = 0;
		__id = string.Empty;
	}

	public void startPaddling()
	{
		// realtimeSinceStartup ignores Time.timeScale, so action offsets stay in real seconds.
		__currentT = Time.realtimeSinceStartup;

		addAction( TYPE_PADDLING );
	}

	public void takeoff( int _direction, int _type )
	{
		addAction( TYPE_TAKEOFF, _direction.ToString(), _type.ToString() );
	}

	public void exit( string _reason, int _totalScore, float _ridingTime )
	{
		addAction( TYPE_EXIT, _reason );

		__score = _totalScore;
		__length = _ridingTime;
	}

	public void barrelOut( float _length, int _depth, bool _claim, int _score )
	{
		// The length is written with one decimal (2.46 becomes "2.5") and the claim flag as "0" or
		// "1".
		addAction( TYPE_BARREL, _length.ToString( "0.0" ), _depth.ToString(), !_claim ? "0":"1", _score );
	}

	public void trickDone( string _trick, int _timing, bool _barrelBonus, int _score )
	{
		addAction( TYPE_MANEUVER, _trick, _timing.ToString(), !_barrelBonus ? "0" : "1", _score );
	}

	protected float addAction( int _type, string _p1="", string _p2="", string _p3="", int _score=0 )
	{
		// Seconds since startPaddling; until startPaddling runs, __currentT is 0, so the offset is
		// measured from application start.
		float dt = Time.realtimeSinceStartup - __currentT;

		
		YREngineRunPlayByPlayAction action = new YREngineRunPlayByPlayAction( dt, _type, _p1, _p2, _p3, _score );
		__actions.Add( action );

		return dt;
	}

	public List<YREngineRunPlayByPlayAction> getActions()
	{
		return __actions;
	}

	public int getTotalScore()
	{
		return __score;
	}

	public float getLength()
	{
		return __length;
	}

	public void setSpot( int _spotId, int _waveId )
	{
		__spotId = _spotId;
		__waveId = _waveId;
	}

	public int getSpotId()
	{
		return __spotId;
	}

	public int getWaveId()
	{
		return __waveId;
	}

	/// <summary>
	/// Returns each distinct trick name (the P1 of maneuver actions) once, in order of first use.
	/// </summary>
	public List<string> getListManeuversDone()
	{
		List<string> list = new List<string>();

		foreach( YREngineRunPlayByPlayAction action in __actions )
		{
			if( action.getType() != TYPE_MANEUVER )
			{
				continue;
			}
			string trick = action.getP1();
			if( !list.Contains( trick ) )
			{
				list.Add( trick );
			}
		}

		return list;
	}

	public string export()
	{
		List<string> tmp = new List<string>();

		tmp.Add( __spotId.ToString() );
		tmp.Add( __waveId.ToString() );
		tmp.Add( __score.ToString() );
		// One decimal only, so a riding time of 12.34 comes back from import as 12.3.
		tmp.Add( __length.ToString( "0.0" ) );

		foreach( YREngineRunPlayByPlayAction action in __actions )
		{
			tmp.Add( action.export() );
		}
		return ISString.Serialize( tmp, ';' );
	}

	public bool import( string _str )
	{
		// Clearing first means a string that fails the check below leaves an empty play-by-play
		// rather than the previous one.
		reset();
		List<string> data = ISString.DeserializeList( _str, ';' );
		if ( data.Count < 4 )
		{
			return false;
		}

		// Unparsable header fields fall back to 0.
		__spotId = ISString.ParseInt( data[0], 0 );
		__waveId = ISString.ParseInt( data[1], 0 );
		__score = ISString.ParseInt( data[2], 0 );
		__length = ISString.ParseFloat( data[3], 0f );

		for ( int i = 2; i < data.Count; ++i )
		{
			YREngineRunPlayByPlayAction action = new YREngineRunPlayByPlayAction();
			// Entries rejected by the action's import are dropped without failing the whole
			// import.
			bool success = action.import( data[i] );
			if ( success )
			{
				__actions.Add( action );
			}
		}
		return true;
	}

	/// <summary>
	/// These type codes are the only values YREngineRunPlayByPlayAction.import accepts (1 to 5).
	/// </summary>
	public const int TYPE_PADDLING = 1;
	public const int TYPE_TAKEOFF = 2;
	public const int TYPE_BARREL = 3;
	public const int TYPE_MANEUVER = 4;
	public const int TYPE_EXIT = 5;
}
