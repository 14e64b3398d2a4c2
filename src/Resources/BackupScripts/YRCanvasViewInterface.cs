/*
 * Base MonoBehaviour for a canvas screen whose open state is its GameObject's own active flag.
 * showScreen activates the object. hideScreen deactivates it and can first run the cleanUp hook.
 * highlight switches a YRTutorialHighlight child that it picks by path.
 */
using UnityEngine;

/// <summary>
/// YR Interface.
/// </summary>
public abstract class YRCanvasViewInterface : MonoBehaviour
{
	//------------------------------------------------------
	// PROPERTIES
	//------------------------------------------------------
	
	//--------------------------------------------------------------------------
	// GET / SET
	//--------------------------------------------------------------------------
	
	//--------------------------------------------------------------------------
	// GENERIC METHODS
	//--------------------------------------------------------------------------
	
	public abstract void init(YRCanvasControllerInterface _ctrl);

	public virtual void hideScreen(bool _doCleanup = false)
	{
		if(_doCleanup)
		{
			cleanUp();
		}
		gameObject.SetActive(false);
	}
	
	protected virtual void cleanUp()
	{
		
	}
	
	/// <summary>
	/// activeSelf reads only this object's own flag, so a screen under an inactive parent still
	/// counts as open.
	/// </summary>
	public bool isOpen()
	{
		return gameObject.activeSelf;
	}
	
	public virtual void showScreen()
	{
		gameObject.SetActive(true);
	}
	
	protected YRTutorialHighlight findHighlightWidget(string _path)
	{
		// Passing true includes inactive children. The first widget whose m_path exactly equals
		// the path is returned, or null if none matches.
		YRTutorialHighlight[] widgets = GetComponentsInChildren<YRTutorialHighlight>(true);
		for(int i = 0; i < widgets.Length; i++)
		{
			if((widgets[i].m_path == _path))
			{
				return widgets[i];
			}
		}
		
		return null;
	}
	
	public virtual void highlight(string _objectPath, bool _highlight = true)
	{
		YRTutorialHighlight widget = findHighlightWidget(_objectPath);
		if(widget != null)
		{
			widget.setActive(_highlight);
		}
	}
	
	public virtual void refreshAfterUserSync()
	{
		
	}
}
