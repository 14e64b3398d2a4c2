/*
 * Adds the settings a full screen exposes to the canvas controller, reading them from fields of
 * its view, plus an abstract open entry point that takes an optional parameter dictionary. The
 * getters cast the stored view to YRScreenViewInterface on every call. They therefore need a view
 * of that type to be attached first, or the cast yields null and reading a field throws.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// YR Screen controller interface.
/// </summary>
public abstract class YRScreenControllerInterface : YRCanvasControllerInterface
{
	//--------------------------------------------------------------------------
	// PROPERTIES
	//--------------------------------------------------------------------------

	//--------------------------------------------------------------------------
	// GET / SET
	//--------------------------------------------------------------------------

	protected YRScreenViewInterface getViewScreen()
	{
		return __view as YRScreenViewInterface;
	}
	
	public bool useTopbar()
	{
		return getViewScreen().m_topBar;
	}	
	
	public string getTopbarTitle()
	{
		return getViewScreen().m_screenTitle;
	}
	
	public string getTopbarSubtitle()
	{
		return getViewScreen().m_screenSubTitle;
	}
	
	public Sprite getTopbarIcon()
	{
		return getViewScreen().m_screenIcon;
	}
	
	public bool getIsHistory()
	{
		return getViewScreen().m_isHistory;
	}
	
	public bool useLivesInTopbar()
	{
		return getViewScreen().m_topBarLives;
	}
	
	public bool usePracticeInTopbar()
	{
		return getViewScreen().m_topBarPractice;
	}
	
	public bool usePlayByPlayInTopbar()
	{
		return getViewScreen().m_topBarPlayByPlay;
	}
	
	public bool useMusicAmbiantMap()
	{
		return getViewScreen().m_useMusicAmbiantMap;
	}
	
	//--------------------------------------------------------------------------
	// GENERIC METHODS
	//--------------------------------------------------------------------------
	
	public YRScreenControllerInterface(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl)
	{

	}
	
	/// <summary>
	/// Subclasses fill the screen here, and the parameters may be null.
	/// </summary>
	public abstract void open(Dictionary<string, object> _params = null);
	
	//--------------------------------------------------------------------------
	// PUBLIC METHODS
	//--------------------------------------------------------------------------
	
	public virtual void showAfterPopupClose()
	{
		
	}
}
