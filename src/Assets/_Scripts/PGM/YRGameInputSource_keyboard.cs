/*
 * Reads the Unity keyboard using tables that map action names to keys, trick names to ordered
 * two-key sequences, and turn names to one key per heading. Action and turn checks test held keys
 * with Input.GetKey, so the caller does edge detection. isTrickPressed keeps the last two trick
 * keys and a timer between calls, so it needs one call per frame with the frame time.
 */
using System.Collections.Generic;
using UnityEngine;

public class YRGameInputSource_keyboard : YRGameInputSource 
{
	// -- CONST
	protected const float 	 	MAX_TEMPO_KEY = 1.5f;
	/// <summary>
	/// KEY_NULL marks an empty slot in the two-key sequence. MAX_TEMPO_KEY is the number of seconds
	/// after the latest trick key before that key leaves the sequence.
	/// </summary>
	protected const KeyCode 	KEY_NULL = (KeyCode)(-1);
	
	// -- VARS
	protected Dictionary<string, KeyCode> 		__keyCodeActions;
	protected Dictionary<string, KeyCode[]> 	__keyCodeTricks;
	protected Dictionary<string, KeyCode[]>		__keyCodeTurns;
	/// <summary>
	/// These are the distinct keys of all tricks, and the only keys isTrickPressed scans.
	/// </summary>
	protected List<KeyCode>						__tricksKeyCodes;
	protected	KeyCode[]			__currentSequence;
	protected float 			__tempoKey;
	
	// -- CONSTRUCTOR
	public YRGameInputSource_keyboard()
	{
		initKeyConfig();
	}
	
	// -- PUBLIC INTERFACE
	public void setActionsKeys( Dictionary<string, string> _keys )
	{
		foreach( KeyValuePair<string, string> pair in _keys )
		{
			setActionKey( pair.Key, pair.Value );
		}
	}
	
	/// <summary>
	/// Replaces the whole trick set, whereas the action and turn setters merge into the existing
	/// entries.
	/// </summary>
	public void setTricksKeys( Dictionary<string, string> _keys )
	{
		// initialize
		__keyCodeTricks.Clear();
		
		foreach( KeyValuePair<string, string> pair in _keys )
		{
			setTrickKey( pair.Key, pair.Value );
		}
		
		// list all tricks
		__tricksKeyCodes.Clear();
		foreach( KeyValuePair<string, KeyCode[]> pair in __keyCodeTricks )
		{
			for( int i = 0; i < 2; i++ )
			{
				if ( ! __tricksKeyCodes.Contains( pair.Value[i] ) )
					__tricksKeyCodes.Add( pair.Value[i] );
			}
		}
	}

	public void setTurnsKeys( Dictionary<string, string> _keys )
	{
		foreach( KeyValuePair<string, string> pair in _keys )
		{
			setTurnKey( pair.Key, pair.Value );
		}
	}
	
	// -- PROTECTED
	
	// initialization
	protected void initKeyConfig()
	{
		__keyCodeActions = new Dictionary<string, KeyCode>();
		__keyCodeTricks = new Dictionary<string, KeyCode[]>();
		__keyCodeTurns = new Dictionary<string, KeyCode[]>();
		__tricksKeyCodes = new List<KeyCode>();
		__currentSequence = new KeyCode[2];
		resetKeySequence();
		initDefaultActions();
}
	
	protected void resetKeySequence()
	{
		__tempoKey = 0.0f;
		__currentSequence[0] = KEY_NULL;
		__currentSequence[1] = KEY_NULL;
	}
	
	// find a trick from a sequence
	protected string findTrickFromSequence( KeyCode[] _sequence )
	{
		foreach( KeyValuePair<string, KeyCode[]> pair in __keyCodeTricks )
		{
			if ( pair.Value[0] == _sequence[0] && 
				 pair.Value[1] == _sequence[1] )
			{
				return pair.Key;
			}
		}
		return YRGameInputMgr.TRICK_NONE;
	}
	
	// sources
	public override string isTrickPressed( float _dt )
	{
		KeyCode keyPressed = KEY_NULL;
		KeyCode previousKey = __currentSequence[1];
		string trickName = YRGameInputMgr.TRICK_NONE;
		bool newKeyPressed = false;
		
		// get last key down state
		foreach( KeyCode key in __tricksKeyCodes )
		{
			// If several trick keys go down in one frame, the first one found is kept unless it
			// equals the previous key, in which case a later one replaces it. Every new press
			// restarts the timer.
			if ( Input.GetKeyDown( key ) )
			{
				// a trick key down has been pressed
				if ( keyPressed == KEY_NULL || keyPressed == previousKey )
				{
					// a trick key down has been pressed
					keyPressed = key;
					__tempoKey = 0.0f;
					newKeyPressed = true;
				}
			}
		}
		
		// if no key down, get one in a short time since the previous key down
		if ( ! newKeyPressed )
		{
			// empty if too late
			keyPressed = previousKey;
			// With no new press, the previous key stays current until the accumulated time reaches
			// 1.5 s. It then becomes KEY_NULL, so the next shift empties its slot.
			__tempoKey += _dt;
			if ( __tempoKey >= MAX_TEMPO_KEY )
			{
				keyPressed = KEY_NULL;
				__tempoKey = 0.0f; 
			}
		}
		
		// get a new key?
		if ( previousKey != keyPressed || keyPressed == KEY_NULL )
		{
			// yes, try to find a trick from the sequence of previous and current key
			__currentSequence[0] = __currentSequence[1];
			__currentSequence[1] = keyPressed;
			
			// try to find a trick
			if ( __currentSequence[0] != KEY_NULL || __currentSequence[1] != KEY_NULL )
			{
				// Example with a trick AB. Pressing A gives [KEY_NULL, A], which matches nothing.
				// Pressing B within 1.5 s gives [A, B], so the trick is returned and the sequence
				// reset. If B comes after 1.6 s, the timeout has already shifted the sequence to
				// [A, KEY_NULL], so B gives [KEY_NULL, B] and no match.
				trickName = findTrickFromSequence( __currentSequence );
				if ( trickName != YRGameInputMgr.TRICK_NONE )
					resetKeySequence();
			}
		}
		
		return trickName;
	}
	
	public override bool isTurnKeyPressed( bool _goingLeft )
	{
		// Index 1, the part after the underscore, is used when going left, and index 0 otherwise.
		// A held key of any turn counts, and which turn matched is not reported.
		int way = _goingLeft ? 1 : 0;
		foreach( KeyValuePair<string, KeyCode[]> pair in __keyCodeTurns )
		{
			if ( Input.GetKey( pair.Value[way] ) )
				return true;
		}
		return false;
	}
	
	public override bool isTakeoffKeyPressed( ref int _direction, ref int _type )
	{
		bool ret = true;
		// Left is checked first and wins if both keys are held. Type is 1 only while the bottom
		// key is also held. On false, _direction and _type are left unchanged.
		if ( isActionKeyPressed( YRGameInputMgr.ACTION_KEY_TAKEOFF_LEFT ) )
			_direction = -1;
		else if ( isActionKeyPressed( YRGameInputMgr.ACTION_KEY_TAKEOFF_RIGHT ) )	
			_direction = 1;
		else
		{
			ret = false;
		}
		
		if ( ret )
		{
			if ( isActionKeyPressed( YRGameInputMgr.ACTION_KEY_TAKEOFF_BOTTOM ) )
				_type = 1;
			else
				_type = 0;
		}
		return ret;
	}
	
	public override bool isUpKeyPressed()
	{
		return isActionKeyPressed( YRGameInputMgr.ACTION_KEY_UP );
	}
	
	public override bool isDownKeyPressed()
	{
		return isActionKeyPressed( YRGameInputMgr.ACTION_KEY_DOWN );
	}
	
	public override bool isStallKeyPressed()
	{
		return isActionKeyPressed( YRGameInputMgr.ACTION_KEY_STALL );
	}
	
	public override bool isClaimKeyPressed()
	{
		return isActionKeyPressed( YRGameInputMgr.ACTION_KEY_CLAIM );
	}
	
	public override bool isExitKeyPressed()
	{
		return isActionKeyPressed( YRGameInputMgr.ACTION_KEY_EXIT );
	}
	
	public override bool isCameraKeyPressed()
	{
		return isActionKeyPressed( YRGameInputMgr.ACTION_KEY_CAMERA );
	}
	
	// from actions keys dictionary
	protected bool isActionKeyPressed( string _action )
	{
		if ( __keyCodeActions.ContainsKey( _action ) )
			return Input.GetKey( __keyCodeActions[ _action ] );
		else
			return false;
	}	
	
	// set initial keys
	protected void initDefaultActions()
	{
		// default keys
		__keyCodeActions.Add( YRGameInputMgr.ACTION_KEY_UP, KeyCode.UpArrow );
		__keyCodeActions.Add( YRGameInputMgr.ACTION_KEY_DOWN, KeyCode.DownArrow );
		__keyCodeActions.Add( YRGameInputMgr.ACTION_KEY_STALL, KeyCode.S );
		__keyCodeActions.Add( YRGameInputMgr.ACTION_KEY_CLAIM, KeyCode.Q );
		__keyCodeActions.Add( YRGameInputMgr.ACTION_KEY_EXIT, KeyCode.Y );
		__keyCodeActions.Add( YRGameInputMgr.ACTION_KEY_CAMERA, KeyCode.P ); // P
		__keyCodeActions.Add( YRGameInputMgr.ACTION_KEY_TAKEOFF_RIGHT, KeyCode.LeftArrow );
		__keyCodeActions.Add( YRGameInputMgr.ACTION_KEY_TAKEOFF_LEFT, KeyCode.RightArrow );
		__keyCodeActions.Add( YRGameInputMgr.ACTION_KEY_TAKEOFF_BOTTOM, KeyCode.LeftShift );
	}
	
	protected void setActionKey( string _action, string _key )
	{
		// Only actions already in the table, the nine defaults, can be remapped; other names are
		// ignored.
		if ( __keyCodeActions.ContainsKey( _action ) )
		{
			KeyCode key = ISString.ToKeyCode( _key );
			__keyCodeActions[ _action ] = key;
		}
	}
	
	protected void setTrickKey( string _trickName, string _keys )
	{
		// Each character is converted on its own, giving the sequence [first, second]. Strings of
		// any other length are skipped.
		if ( _keys.Length == 2 )
		{
			KeyCode[] keys = new KeyCode[2];
			keys[0] = ISString.ToKeyCode( _keys.Substring(0, 1) );
			keys[1] = ISString.ToKeyCode( _keys.Substring(1, 1) );

			if ( __keyCodeTricks.ContainsKey( _trickName ) )
				__keyCodeTricks[ _trickName ] = keys;
			else
				__keyCodeTricks.Add( _trickName, keys );
		}
	}
	
	protected void setTurnKey( string _turnName, string _keys )
	{
		// Expects two key names joined by one underscore; any other number of parts skips the
		// entry.
		string[] parts = _keys.Split( '_' );
		if ( parts.Length == 2 )
		{
			KeyCode[] keys = new KeyCode[2];
			keys[0] = ISString.ToKeyCode( parts[0] );
			keys[1] = ISString.ToKeyCode( parts[1] );
			
			if ( __keyCodeTurns.ContainsKey( _turnName ) )
				__keyCodeTurns[ _turnName ] = keys;
			else
				__keyCodeTurns.Add( _turnName, keys );
		}
	}
	
}
