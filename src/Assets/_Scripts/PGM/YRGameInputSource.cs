/*
 * Sets the contract for input sources: polled queries that the manager makes each frame, plus
 * onInput, which forwards pushed actions to the YRGameInputMgr given to setInputMgr. setInputMgr
 * must therefore be called before onInput.
 */
using UnityEngine;

public abstract class YRGameInputSource 
{
	protected YRGameInputMgr 				__inputMgr;

	public abstract string isTrickPressed( float _dt );
	public abstract bool isTurnKeyPressed( bool _goingLeft );
	public abstract bool isTakeoffKeyPressed( ref int _direction, ref int _type );
	public abstract bool isUpKeyPressed();
	public abstract bool isDownKeyPressed();
	public abstract bool isStallKeyPressed();
	public abstract bool isClaimKeyPressed();
	public abstract bool isExitKeyPressed();
	public abstract bool isCameraKeyPressed();
	
	public void setInputMgr( YRGameInputMgr _inputMgr )
	{
		__inputMgr = _inputMgr;
	}
	
	public void onInput( string _action, string _param1 = "", string _param2 = "", string _param3 = "" )
	{
		__inputMgr.onInput( _action, _param1, _param2, _param3 );
	}
}
