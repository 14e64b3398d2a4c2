/*
 * Combines any number of input sources into one. It queries them in the order they were added and
 * stops at the first that reports a press or a trick, so earlier sources take priority and later
 * ones are skipped that frame. With no sources, every query reports nothing. Each added source
 * receives this aggregator's manager reference, so its onInput reaches YRGameInputMgr.
 */
using System.Collections.Generic;
using UnityEngine;

public class YRGameInputSourceMgr : YRGameInputSource
{
	protected List<YRGameInputSource> 					__sources;
	
	public YRGameInputSourceMgr( YRGameInputMgr _inputMgr )
	{
		setInputMgr( _inputMgr );
		__sources = new List<YRGameInputSource>();
	}
	
	public void addSource( YRGameInputSource _source )
	{
		_source.setInputMgr( __inputMgr );
		__sources.Add( _source );
	}
	
	// Evaluate from each source and choose the first designed by a trick
	public override string isTrickPressed( float _dt )
	{
		string trick = YRGameInputMgr.TRICK_NONE;
		// Only the sources up to the first one with a trick are polled with _dt. A later source's
		// timed state therefore does not advance on frames where an earlier one reports a trick.
		for( int s = 0; s < __sources.Count; s++ )
		{
			trick = __sources[ s ].isTrickPressed( _dt );
			if ( trick != YRGameInputMgr.TRICK_NONE )
				break;
		}
		return trick;
	}
	
	public override bool isTurnKeyPressed( bool _goingLeft )
	{
		int count = __sources.Count;
		for( int i = 0; i < count; i++ )
		{
			if ( __sources[ i ].isTurnKeyPressed( _goingLeft ) )
				return true;
		}
		return false;
	}
	
	public override bool isTakeoffKeyPressed( ref int _direction, ref int _type )
	{
		int count = __sources.Count;
		for( int i = 0; i < count; i++ )
		{
			// Direction and type pass by reference, so the values written by the reporting source
			// reach mustTakeOff.
			if ( __sources[ i ].isTakeoffKeyPressed( ref _direction, ref _type ) )
				return true;
		}
		return false;
	}

	public override bool isUpKeyPressed()
	{
		int count = __sources.Count;
		for( int i = 0; i < count; i++ )
		{
			if ( __sources[ i ].isUpKeyPressed() )
				return true;
		}
		return false;
	}
	
	public override bool isDownKeyPressed()
	{
		int count = __sources.Count;
		for( int i = 0; i < count; i++ )
		{
			if ( __sources[ i ].isDownKeyPressed() )
				return true;
		}
		return false;
	}

	public override bool isStallKeyPressed()
	{
		int count = __sources.Count;
		for( int i = 0; i < count; i++ )
		{
			if ( __sources[ i ].isStallKeyPressed() )
				return true;
		}
		return false;
	}

	public override bool isClaimKeyPressed()
	{
		int count = __sources.Count;
		for( int i = 0; i < count; i++ )
		{
			if ( __sources[ i ].isClaimKeyPressed() )
				return true;
		}
		return false;
	}
	
	public override bool isExitKeyPressed()
	{
		int count = __sources.Count;
		for( int i = 0; i < count; i++ )
		{
			if ( __sources[ i ].isExitKeyPressed() )
				return true;
		}
		return false;
	}
	
	public override bool isCameraKeyPressed()
	{
		int count = __sources.Count;
		for( int i = 0; i < count; i++ )
		{
			if ( __sources[ i ].isCameraKeyPressed() )
				return true;
		}
		return false;
	}
}
