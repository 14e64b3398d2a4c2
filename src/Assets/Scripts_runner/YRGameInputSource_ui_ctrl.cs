/*
 * Connects on-screen HUD buttons and a direction slider to the same action names that the joystick
 * input source uses. For a query, findButtonForAction refills a shared list with the buttons for
 * one action, and isActionKeyDown or isActionKeyPressed reports true if any of them is down or
 * pressed. setActiveActions sets each control's active and interactive state from the current
 * action lists and then reapplies the stored hide flag. hideHUD makes controls transparent, except
 * that the exit and camera buttons stay visible while a side takeoff button is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRGameInputSource_ui_ctrl : MonoBehaviour
{
	public ISButton	m_btnTakeoffLeft;
	public ISButton	m_btnTakeoffRight;	
	public ISButton	m_btnTakeoffLeftBottom;
	public ISButton	m_btnTakeoffRightBottom;
	
	public ISButton	m_btnExit;
	public ISButton m_btnCameraReset;
	public ISButton m_btnCameraPrevious;
	public ISButton m_btnCameraNext;	
	
	public ISButton	m_btnUp;
	public ISButton m_btnDown;
	public ISButton m_btnClaim;
	public ISButton m_btnStall;	
	public ISButton m_btnManeuverExtra;
	public ISButton	m_btnManeuverTop;
	public ISButton m_btnManeuverRight;
	public ISButton m_btnManeuverBottom;
	public ISButton m_btnManeuverLeft;
	
	public ISDirectionSlider	m_sliderDirection;
	
	
	/// <summary>
	/// Scratch list that findButtonForAction refills on every query, so it carries nothing between
	/// calls; an unknown action leaves it empty and the query answers false.
	/// </summary>
	protected List<ISButton>	__btnToTest = new List<ISButton>();
	
	/// <summary>
	/// Last value passed to hideHUD. setActiveActions reuses it, and setTrickExtra checks it.
	/// </summary>
	protected bool				__hideHUD;
	
	
	public float getDirectionSliderValue()
	{
		if (m_sliderDirection != null)
		{
			return m_sliderDirection.getValue();
		}
		
		return 0.0f;
	}
	
	public void reset()
	{
		if (m_sliderDirection != null)
		{
			m_sliderDirection.reset();
		}
	}
	
	public void hideHUD(bool _hide = true)
	{
		__hideHUD = _hide;
		
		// While either side takeoff button is active, the exit and camera buttons are forced
		// visible whatever _hide says; otherwise they follow the flag.
		bool showTakeOffs = m_btnTakeoffLeft.gameObject.activeSelf || m_btnTakeoffRight.gameObject.activeSelf;
		if (!showTakeOffs)
		{
			ISUnityUtils.SetObjectTransparent(m_btnExit.gameObject, __hideHUD);
			ISUnityUtils.SetObjectTransparent(m_btnCameraReset.gameObject, __hideHUD);
			ISUnityUtils.SetObjectTransparent(m_btnCameraPrevious.gameObject, __hideHUD);
			ISUnityUtils.SetObjectTransparent(m_btnCameraNext.gameObject, __hideHUD);
		}
		else
		{
			ISUnityUtils.SetObjectTransparent(m_btnExit.gameObject, false);
			ISUnityUtils.SetObjectTransparent(m_btnCameraReset.gameObject, false);
			ISUnityUtils.SetObjectTransparent(m_btnCameraPrevious.gameObject, false);
			ISUnityUtils.SetObjectTransparent(m_btnCameraNext.gameObject, false);		
		}
		
		// The movement, claim, stall and maneuver buttons always follow the hide flag.
		ISUnityUtils.SetObjectTransparent(m_btnUp.gameObject, __hideHUD);
		ISUnityUtils.SetObjectTransparent(m_btnDown.gameObject, __hideHUD);		
				
		ISUnityUtils.SetObjectTransparent(m_btnClaim.gameObject, __hideHUD);
		ISUnityUtils.SetObjectTransparent(m_btnStall.gameObject, __hideHUD);
		ISUnityUtils.SetObjectTransparent(m_btnManeuverExtra.gameObject, __hideHUD);
		ISUnityUtils.SetObjectTransparent(m_btnManeuverTop.gameObject, __hideHUD);
		ISUnityUtils.SetObjectTransparent(m_btnManeuverRight.gameObject, __hideHUD);
		ISUnityUtils.SetObjectTransparent(m_btnManeuverBottom.gameObject, __hideHUD);
		ISUnityUtils.SetObjectTransparent(m_btnManeuverLeft.gameObject, __hideHUD);
		
		// The slider is checked for null here because it is treated as optional throughout this
		// class.
		if (m_sliderDirection != null)
		{
			ISUnityUtils.SetObjectTransparent(m_sliderDirection.gameObject, __hideHUD);
		}
	}

	//================================================================================
	// PUBLIC												
	//--------------------------------------------------------------------------------
	
	public bool isActionKeyDown(string _action)
	{		
		// Both query methods rely on this call clearing and refilling the shared list before the
		// loop reads it.
		findButtonForAction(_action);
				
		for(int i = 0; i < __btnToTest.Count; i++)
		{
			// Null entries are skipped, so an unassigned button counts as not down. For
			// "takeoff_left", both the left and left-bottom buttons are tested, and the action
			// counts as down if either one is.
			if (__btnToTest[i] != null && __btnToTest[i].isDown())
			{
				return true;
			}				
		}
		
		return false;
	}
	
	
	public bool isActionKeyPressed(string _action)
	{
		findButtonForAction(_action);
		
		for(int i = 0; i < __btnToTest.Count; i++)
		{
			if (__btnToTest[i] != null && __btnToTest[i].isPressed())
			{
				return true;
			}				
		}
		
		return false;
	}


	protected void findButtonForAction(string _action)
	{
		__btnToTest.Clear();
		 
		// Several actions share buttons: takeoff_bottom tests both bottom buttons, and each bottom
		// button also counts toward its own side's takeoff. An action with no branch adds nothing
		// to the list.
		if (_action == "takeoff_left")
		{
			__btnToTest.Add(m_btnTakeoffLeft);
			__btnToTest.Add(m_btnTakeoffLeftBottom);
		}
		else if (_action =="takeoff_right")
		{
			__btnToTest.Add(m_btnTakeoffRight);
			__btnToTest.Add(m_btnTakeoffRightBottom);
		}
		else if (_action =="takeoff_bottom")
		{
			__btnToTest.Add(m_btnTakeoffLeftBottom);
			__btnToTest.Add(m_btnTakeoffRightBottom);
		}
		else if (_action =="camera_reset")
		{
			__btnToTest.Add(m_btnCameraReset);
		}
		else if (_action =="camera_previous")
		{
			__btnToTest.Add(m_btnCameraPrevious);
		}
		else if (_action =="camera_next")
		{
			__btnToTest.Add(m_btnCameraNext);
		}
		else if (_action =="exit")
		{
			__btnToTest.Add(m_btnExit);
		}
		else if (_action =="up")
		{
			__btnToTest.Add(m_btnUp);
		}		
		else if (_action =="down")
		{
			__btnToTest.Add(m_btnDown);
		}
		else if (_action =="claim")
		{
			__btnToTest.Add(m_btnClaim);
		}		
		else if (_action =="stall")
		{
			__btnToTest.Add(m_btnStall);
		}	
		else if (_action =="maneuver_top")
		{
			__btnToTest.Add(m_btnManeuverTop);
		}
		else if (_action =="maneuver_right")
		{
			__btnToTest.Add(m_btnManeuverRight);
		}	
		else if (_action =="maneuver_bottom")
		{
			__btnToTest.Add(m_btnManeuverBottom);
		}
		else if (_action =="maneuver_left")
		{
			__btnToTest.Add(m_btnManeuverLeft);
		}
		else if (_action =="maneuver_extra")
		{
			__btnToTest.Add(m_btnManeuverExtra);
		}
	}

	protected void setActionActive(string _action, ISActionButton _btn, List<string> _actions, List<string> _availableActions = null, string _action2 = "")
	{
		// A control is active only if _action, and also _action2 when one is given, both appear in
		// _actions. For example, the left-bottom button needs both "takeoff_left" and
		// "takeoff_bottom" in the list.
		bool active = _actions.Contains(_action);
		if (active && !string.IsNullOrEmpty(_action2))
			active = _actions.Contains(_action2);
		
		bool interactive = true;
		// A null or empty available list makes every control interactive; otherwise the same
		// both-names rule is applied to _availableActions.
		if (_availableActions != null && _availableActions.Count > 0)
		{
			interactive = _availableActions.Contains(_action);
			if (interactive && !string.IsNullOrEmpty(_action2))
				interactive = _availableActions.Contains(_action2);
		}
		
		if (_btn != null)
		{
			_btn.setActive(active, interactive);
		}
	}
	

	//================================================================================
	// PUBLIC												
	//--------------------------------------------------------------------------------
	
	public void setActiveActions(List<string> _actions, List<string> _availableActions = null)
	{
		setActionActive("takeoff_left", m_btnTakeoffLeft, _actions, _availableActions);
		setActionActive("takeoff_right", m_btnTakeoffRight, _actions, _availableActions);
		// The bottom takeoff buttons pass takeoff_bottom as a second action, so each one needs
		// both its side takeoff and the bottom takeoff to be listed.
		setActionActive("takeoff_left", m_btnTakeoffLeftBottom, _actions, _availableActions, "takeoff_bottom");
		setActionActive("takeoff_right", m_btnTakeoffRightBottom, _actions, _availableActions, "takeoff_bottom");
		
		
		setActionActive("exit", m_btnExit, _actions, _availableActions);
		
		setActionActive("camera_reset", m_btnCameraReset, _actions, _availableActions);
		setActionActive("camera_previous", m_btnCameraPrevious, _actions, _availableActions);
		setActionActive("camera_next", m_btnCameraNext, _actions, _availableActions);
		
		setActionActive("up", m_btnUp, _actions, _availableActions);
		setActionActive("down", m_btnDown, _actions, _availableActions);
		// The direction slider is tied to the "up" action, so it gets the same active and
		// interactive state as the up button.
		setActionActive("up", m_sliderDirection, _actions, _availableActions);
		setActionActive("stall", m_btnStall, _actions, _availableActions);
		setActionActive("claim", m_btnClaim, _actions, _availableActions);
		
		setActionActive("maneuver_top", m_btnManeuverTop, _actions, _availableActions);
		setActionActive("maneuver_right", m_btnManeuverRight, _actions, _availableActions);
		setActionActive("maneuver_bottom", m_btnManeuverBottom, _actions, _availableActions);
		setActionActive("maneuver_left", m_btnManeuverLeft, _actions, _availableActions);		
		setActionActive("maneuver_extra", m_btnManeuverExtra, _actions, _availableActions);
		
		// Reapplies the stored hide flag after the controls' states have changed, because the exit
		// and camera rule in hideHUD depends on the takeoff buttons.
		hideHUD(__hideHUD);
	}
	
	
	public void setTrickExtra(bool _active, Color _color)
	{
		// While the HUD is hidden, the trick highlight is left unchanged, so it keeps whatever
		// state it already had.
		if (__hideHUD)
			return;
		
		m_btnManeuverTop.setExtra(_active, _color, false);
		m_btnManeuverRight.setExtra(_active, _color, false);		
		m_btnManeuverBottom.setExtra(_active, _color, false);
		m_btnManeuverLeft.setExtra(_active, _color, false);	
		
		m_btnManeuverExtra.setExtra(_active, _color, false);
	}
}
