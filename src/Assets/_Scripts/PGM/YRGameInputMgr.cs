/*
 * Turns player input into calls on a rider controller. It merges commands that a UI pushes through
 * onInput with keys polled from sources registered on a YRGameInputSourceMgr. Both paths set the
 * same pending flags, for takeoff, riding direction, claim, stall, turn and trick. manageKeys runs
 * on each update with the frame time: it reads the controller's current state number and runs only
 * the handlers that state allows, and those handlers turn the flags into controller calls. Exit
 * and camera requests are not tied to a state: callers poll mustExit and mustChangeCam, which
 * report each UI request or key press once.
 */
using UnityEngine;

public class YRGameInputMgr 
{
	// -- CONST
	public const string TRICK_NONE				= "none";
	public const string ACTION_KEY_UP			= "up";
	public const string ACTION_KEY_DOWN			= "down";
	public const string ACTION_KEY_STALL		= "stall";
	public const string ACTION_KEY_CLAIM		= "claim";
	public const string ACTION_KEY_EXIT			= "exit";
	public const string ACTION_KEY_CAMERA		= "camera";
	public const string ACTION_KEY_TAKEOFF_RIGHT= "takeoff_right";
	public const string ACTION_KEY_TAKEOFF_LEFT	= "takeoff_left";
	public const string ACTION_KEY_TAKEOFF_BOTTOM= "takeoff_bottom";
	
	public const string INPUT_TAKEOFF			= "takeoff";
	public const string INPUT_RIDING_DIRECTION	= "riding_direction";
	public const string INPUT_CLAIM_START		= "claim_start";
	public const string INPUT_CLAIM_STOP		= "claim_stop";
	public const string INPUT_STALL_START		= "stall_start";
	public const string INPUT_STALL_STOP		= "stall_stop";
	public const string INPUT_CAMERA			= "camera";
	public const string INPUT_TURN_START		= "turn_start";
	public const string INPUT_TURN_STOP			= "turn_stop";
	public const string INPUT_EXIT				= "exit";
	public const string INPUT_DO_TRICK			= "do_trick";

	public const string TURN_DEFAULT			= "cutback";
	// -- VARS
	protected YRRiderCtrl 			__riderCtrl;	// character controller ref
	protected string 				__turnCode = string.Empty;
	protected string 				__trickName = string.Empty;
	protected YRGameInputSourceMgr 	__sourcesMgr;	// sources manager

	protected bool 		__acceptInputs = true;	// whether the manager accepts inputs
	protected bool 		__takeoffOn;	// if the taking of action is to do
	protected int 		__takeoffDirection;
	protected int 		__takeoffType;
	/// <summary>
	/// Each *FromUI flag records that the last start or stop of that action came from the UI. While
	/// the flag is set, the matching must* check skips key polling, so holding or releasing a key
	/// cannot override the UI.
	/// </summary>
	protected bool 		__ridingOnFromUI;
	protected bool 		__ridingOn;
	protected int 		__ridingDirection;	// accelerate (1), decelerate (-1)
	protected bool 		__claimingOn;	// lift the rider
	protected bool		__claimingOnFromUI;
	protected bool 		__stallOn;	// simulation of a fall
	protected bool		__stallOnFromUI;
	protected bool 		__changeCam;
	protected bool 		__changeCamFromUI;
	protected bool 		__turningOn;	// turning
	protected bool		__turningOnFromUI;
	protected bool 		__doExit;	// exit the game
	protected bool 		__doExitFromUI;	// exit the game from UI
	
	// -- CONSTRUCTOR
	public YRGameInputMgr ( YRRiderCtrl _riderCtrl )
	{
		__riderCtrl = _riderCtrl;
		__sourcesMgr = new YRGameInputSourceMgr( this );
	}
	
	// -- PUBLIC INTERFACE
	public void addSource( YRGameInputSource _source )
	{
		__sourcesMgr.addSource( _source );
	}
	
	/// <summary>
	/// Passing false makes onInput drop every UI action. Key polling in manageKeys and the
	/// mustExit/mustChangeCam checks ignore this flag.
	/// </summary>
	public void acceptInputs( bool _accept = true )
	{
		__acceptInputs = _accept;
	}
	
	// from UI
	public void onInput( string _action, string _param1 = "", string _param2 = "", string _param3 = "" )
	{
		if ( ! __acceptInputs )
			return;
		
		// UI actions are dropped in states 9 and 0. In any other state they are only stored, and
		// take effect when manageKeys reaches a state whose handlers read them.
		int state = __riderCtrl.getCurrentState();
		if ( state == 9 || state == 0 )
			return;

		switch( _action )
		{
			case INPUT_TAKEOFF:
				// _param1 must be an integer string, or int.Parse throws a FormatException. An
				// empty _param2 leaves the takeoff type at 0.
				int direction = int.Parse( _param1 );
				int type = 0;
				if ( _param2 != string.Empty )
					type = int.Parse( _param2 );
				doTakeoff( direction, type );
				break;
				
			case INPUT_RIDING_DIRECTION:
				if ( _param1 == string.Empty )
					stopRidingDirection();
				else
				{
					int speed = int.Parse( _param1 );
					doRidingDirection( speed, true );
				}
				break;
			
			case INPUT_DO_TRICK:
				doTrick( _param1 );
				break;
			
			case INPUT_CLAIM_START:
				startClaim( true );
				break;
				
			case INPUT_CLAIM_STOP:
				stopClaim( true );
				break;
			
			case INPUT_STALL_START:
				startStall( true );
				break;
				
			case INPUT_STALL_STOP:
				stopStall( true );
				break;
			
			case INPUT_TURN_START:
				startTurn( _param1, true );
				break;
				
			case INPUT_TURN_STOP:
				stopTurn( true );
				break;

			case INPUT_CAMERA:
				__changeCamFromUI = true;
				break;

			case INPUT_EXIT:
				__doExitFromUI = true;
				break;
		}
	}
	
	// in update
	public void manageKeys( float _dt )
	{
		// 1 runs takeoff; 3 runs riding, claim start, stall, turn start and tricks; 5 runs turn
		// stop; 4 runs claim stop and stall; 9 clears flags; any other state does nothing.
		int state = __riderCtrl.getCurrentState();
		switch( state )
		{
			case 1:
			{
				manageTakeoff();
				break;
			}
			case 3:
			{
				manageRidingDirection( _dt );
				manageClaimStart();
				manageStall( _dt );
				manageTurnStart();
				manageTrick(_dt);
				break;
			}
			case 5:
			{
				manageTurnStop();
				break;
			}
			case 4:
			{
				manageClaimStop();
				manageStall( _dt );
				break;
			}
			case 9:
			{
				reset();
				break;
			}
			default:
			{
				break;
			}
		}
	}

	/// <summary>
	/// Takeoff, riding direction, camera, turn code and pending trick are left untouched.
	/// </summary>
	protected void reset()
	{
		__doExit = false;
		__doExitFromUI = false;
		__claimingOn = false;
		__claimingOnFromUI = false;
		__stallOn = false;
		__stallOnFromUI = false;
		__turningOn = false;
		__turningOnFromUI = false;
	}
	
	/// <summary>
	/// The key path fires on the rising edge. With the key held from frame 1 to 3 and released at
	/// frame 4, it returns true at 1 and false at 2 and 3, then clears __doExit at 4 so the next
	/// press fires again.
	/// </summary>
	public bool mustExit()
	{
		if ( __doExitFromUI )
		{
			__doExitFromUI = false;
			return true;
		}
		
		bool keyDown = __sourcesMgr.isExitKeyPressed();
		if ( ! __doExit )
		{
			if ( keyDown )
			{
				__doExit = true;
				return true;
			}
		}
		else if ( ! keyDown )
		{
			__doExit = false;
		}
		return false;
	}
	
	public bool mustChangeCam()
	{
		if ( __changeCamFromUI )
		{
			__changeCamFromUI = false;
			return true;
		}
		
		bool keyDown = __sourcesMgr.isCameraKeyPressed();
		if ( ! __changeCam )
		{
			if ( keyDown )
			{
				__changeCam = true;
				return true;
			}
		}
		else if ( ! keyDown )
		{
			__changeCam = false;
		}
		return false;
	}
	
	// trick
	protected void manageTrick( float _dt )
	{
		// Keys are polled only when nothing is pending. A trick set by doTrick is launched on the
		// next state-3 update without reading the keys that frame.
		if ( __trickName == TRICK_NONE )
			__trickName = __sourcesMgr.isTrickPressed( _dt );
		
		if ( __trickName != TRICK_NONE )
		{
			__riderCtrl.launchTrick( __trickName );
			__trickName = TRICK_NONE;
		}
	}
	
	protected void doTrick( string _trick )
	{
		__trickName = _trick;
	}
	
	// turning
	protected void manageTurnStart()
	{
		bool mustStart = mustStartTurn();
		if ( mustStart )
			__riderCtrl.startTurning( __turnCode );
	}
	
	protected void manageTurnStop()
	{
		// mustStopTurn returns whether turning is still on, so stopTurning is called once it has
		// become false.
		bool mustStop = mustStopTurn();
		if ( ! mustStop )
			__riderCtrl.stopTurning( );
	}
	
	protected void startTurn( string _code, bool _fromUI = false )
	{
		__turningOnFromUI = _fromUI;
		__turningOn = true;
		__turnCode = _code;
	}
	
	protected void resetTurn( )
	{
		__turningOnFromUI = false;
		__turningOn = false;
		__turnCode = string.Empty;
	}

	protected void stopTurn( bool _fromUI = false )
	{
		// A UI stop passes true, which keeps key polling off until reset runs in state 9. Unlike
		// resetTurn, this keeps the turn code.
		__turningOnFromUI = _fromUI;
		__turningOn = false;
	}
	
	protected bool mustStartTurn()
	{
		// With no UI latch, a held turn key for the current heading starts TURN_DEFAULT, and
		// releasing every key leaves __turningOn unchanged here.
		if ( ! __turningOnFromUI )
		{
			bool goingLeft = __riderCtrl.isGoingLeft();
			if ( __sourcesMgr.isTurnKeyPressed( goingLeft ) )
				startTurn( TURN_DEFAULT, false );
		}
		return __turningOn;
	}
	
	protected bool mustStopTurn()
	{
		if ( ! __turningOnFromUI )
		{
			bool goingLeft = __riderCtrl.isGoingLeft();
			if ( ! __sourcesMgr.isTurnKeyPressed( goingLeft ) )
				resetTurn();
		}
		return __turningOn;
	}
	
	// stalling
	protected void manageStall( float _dt )
	{
		// The controller's own stalling state picks the check: while not stalling, a start is
		// looked for; while stalling, mustStopStall returning false ends the stall.
		bool isStall = __riderCtrl.isStalling();
		if ( ! isStall )
		{
			bool mustStart = mustStartStall();
			if ( mustStart )
				__riderCtrl.startStalling();
		}
		else
		{
			bool mustStop = mustStopStall();
			if ( ! mustStop )
				__riderCtrl.stopStalling();
		}			
	}
	
	protected void startStall( bool _fromUI = false )
	{
		__stallOnFromUI = _fromUI;
		__stallOn = true;
	}
	
	protected void stopStall( bool _fromUI = false )
	{
		__stallOnFromUI = _fromUI;
		__stallOn = false;
	}
	
	protected bool mustStartStall()
	{
		if ( ! __stallOnFromUI )
		{		
			if ( __sourcesMgr.isStallKeyPressed() )
				__stallOn = true;
		}
		return __stallOn;
	}
	
	protected bool mustStopStall()
	{
		if ( ! __stallOnFromUI )
		{		
			if ( ! __sourcesMgr.isStallKeyPressed() )
				__stallOn = false;
		}
		return __stallOn;
	}
	
	// claiming
	protected void manageClaimStart()
	{
		bool mustStart = mustStartClaim();
		if ( mustStart )
			__riderCtrl.startClaiming();
	}
	
	protected void manageClaimStop()
	{
		bool mustStop = mustStopClaim();
		if ( ! mustStop )
			__riderCtrl.stopClaiming();
	}
	
	protected void startClaim( bool _fromUI = false )
	{
		__claimingOnFromUI = _fromUI;
		__claimingOn = true;
	}
	
	protected void stopClaim( bool _fromUI = false )
	{
		__claimingOnFromUI = _fromUI;
		__claimingOn = false;
	}
	
	protected bool mustStartClaim()
	{
		if ( ! __claimingOnFromUI )
		{
			if ( __sourcesMgr.isClaimKeyPressed() )
				__claimingOn = true;
		}
		return __claimingOn;
	}
	
	protected bool mustStopClaim()
	{
		if ( ! __claimingOnFromUI )
		{
			if ( ! __sourcesMgr.isClaimKeyPressed() )
				__claimingOn = false;
		}
		return __claimingOn;
	}
	
	// riding direction
	protected void manageRidingDirection( float _dt )
	{
		bool mustDo = mustDoRidingDirection();
		if ( mustDo )
			__riderCtrl.changeRotation( __ridingDirection, _dt );
	}
	
	protected void doRidingDirection( int _direction, bool _fromUI = false )
	{
		__ridingDirection = _direction;
		__ridingOnFromUI = _fromUI;
		__ridingOn = true;
	}
	
	protected void stopRidingDirection()
	{
		__ridingOn = false;
		__ridingOnFromUI = false;
	}
		
	protected bool mustDoRidingDirection()
	{
		// Up wins over down, and with neither held the flag clears, so keys hold a direction only
		// while pressed. Under a UI latch, the stored direction is applied on every state-3 update
		// until the UI sends an empty speed.
		if ( ! __ridingOnFromUI )
		{
			if ( __sourcesMgr.isUpKeyPressed() )
				doRidingDirection( 1 );
			else if ( __sourcesMgr.isDownKeyPressed() )
				doRidingDirection( -1 );
			else
				stopRidingDirection();
		}
		return __ridingOn;
	}

	// takeoff
	protected void manageTakeoff()
	{
		bool mustDo = mustTakeOff();
		
		if ( mustDo )
		{
			// The queued takeoff is used once: after the controller call the flag clears, so the
			// next takeoff needs a new key press or UI command.
			__riderCtrl.doTakeoff( __takeoffDirection, __takeoffType );
			resetTakeoff();
		}
	}
	
	protected void doTakeoff( int _direction, int _type )
	{
		__takeoffDirection = _direction;
		__takeoffType = _type;
		__takeoffOn = true;
	}
	
	protected bool mustTakeOff()
	{
		// Keys are not read while a takeoff is queued, so a UI takeoff queued in another state
		// survives until state 1.
		if ( ! __takeoffOn )
		{
			int direction = 0;
			int type = 0;
			bool ret = __sourcesMgr.isTakeoffKeyPressed( ref direction, ref type );
			if ( ret )
			{
				doTakeoff( direction, type );
			}
		}
		return __takeoffOn;
	}

	protected void resetTakeoff()
	{
		__takeoffOn = false;		// for the next jump
	}
}
