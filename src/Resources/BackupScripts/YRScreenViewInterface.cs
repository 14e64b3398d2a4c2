/*
 * Per-screen settings kept in public fields that Unity serializes, so each screen can set them in
 * the editor. YRScreenControllerInterface reads them through its getters.
 */
using UnityEngine;

/// <summary>
/// YR Interface.
/// </summary>
public abstract class YRScreenViewInterface : YRCanvasViewInterface
{
	//------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------
	
	public string m_screenTitle;
	public string m_screenSubTitle;
	public Sprite m_screenIcon;
	
	/// <summary>
	/// The top bar is on unless a screen turns it off, and the other flags start false.
	/// </summary>
	public bool m_topBar = true;
	public bool m_topBarLives;
	public bool m_topBarPractice;
	public bool m_topBarPlayByPlay;
	
	public bool m_isHistory;
	
	public bool m_useMusicAmbiantMap;

		
	//--------------------------------------------------------------------------
	// GET / SET
	//--------------------------------------------------------------------------
	
	//--------------------------------------------------------------------------
	// GENERIC METHODS
	//--------------------------------------------------------------------------
	
	//--------------------------------------------------------------------------
	// PUBLIC METHODS
	//--------------------------------------------------------------------------
}
