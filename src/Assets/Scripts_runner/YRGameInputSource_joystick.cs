/*
 * Maps named game actions to Unity key codes and answers action queries by polling Unity's Input
 * for the mapped key. The constructor fills the default table, and setActionsKeys can later remap
 * entries from key-name strings. Both query methods return false for any action name that is not
 * in the table.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRGameInputSource_joystick : YRGameInputSource 
{
	protected Dictionary<string, KeyCode>	__keyCodeActions;
	
	public YRGameInputSource_joystick()
	{
		initDefaultActions();
	}
	
	protected void initDefaultActions()
	{
		// The table is rebuilt from scratch, so any remapping made through setActionsKeys before
		// this call would be lost.
		__keyCodeActions = new Dictionary<string, KeyCode>();
		
		__keyCodeActions.Add("up", KeyCode.UpArrow);
		__keyCodeActions.Add("down", KeyCode.DownArrow);
		
		__keyCodeActions.Add("stall", KeyCode.JoystickButton8);
		__keyCodeActions.Add("claim", KeyCode.JoystickButton7);
		
		__keyCodeActions.Add("exit", KeyCode.JoystickButton9);		
		__keyCodeActions.Add("camera_next", KeyCode.JoystickButton6);
		
		__keyCodeActions.Add("takeoff_right", KeyCode.LeftArrow);
		__keyCodeActions.Add("takeoff_left", KeyCode.RightArrow);
		__keyCodeActions.Add("takeoff_bottom", KeyCode.JoystickButton6);
		
		__keyCodeActions.Add("maneuver_top", KeyCode.JoystickButton4);
		__keyCodeActions.Add("maneuver_right", KeyCode.JoystickButton3);
		__keyCodeActions.Add("maneuver_bottom", KeyCode.JoystickButton2);
		__keyCodeActions.Add("maneuver_left", KeyCode.JoystickButton1);
	}
	
	protected void setActionKey(string _action, string _key)
	{
		// Only actions already in the default table can be remapped; unknown names are ignored
		// rather than added.
		if (__keyCodeActions.ContainsKey(_action))
		{
			KeyCode code = ISString.ToKeyCode(_key);			
			__keyCodeActions[_action] = code;
		}
	}


	//================================================================================
	// PUBLIC												
	//--------------------------------------------------------------------------------
	
	public override void reset()
	{
	}


	public override bool isActionKeyDown(string _action)
	{
		if (!__keyCodeActions.ContainsKey(_action))
			return false;
				
		// GetKeyDown is true only on the frame the key goes down, while isActionKeyPressed uses
		// GetKey, which stays true while the key is held.
		return Input.GetKeyDown(__keyCodeActions[_action]);	
	}


	public override bool isActionKeyPressed(string _action)
	{
		if (!__keyCodeActions.ContainsKey(_action))
			return false;
		
		return Input.GetKey(__keyCodeActions[_action]);	
	}


	public override void setActiveActions(List<string> _actions, List<string> _availableActions = null)
	{
	}


	public void setActionsKeys(Dictionary<string, string> _keys)
	{
		foreach(KeyValuePair<string, string> kv in _keys)
		{
			setActionKey(kv.Key, kv.Value);
		}
	}
}
