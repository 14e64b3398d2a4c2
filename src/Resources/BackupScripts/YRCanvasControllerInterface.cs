/*
 * Holds a controller's link to one canvas view and forwards show, hide, highlight and refresh
 * requests to it. A view is attached with setView, either from a GameObject carrying a
 * YRCanvasViewInterface component or directly, and the view receives this controller through init.
 * Until a view is attached, or after destroyView, every forwarding method does nothing and
 * isViewInit and isOpen return false.
 */
using UnityEngine;

/// <summary>
/// YR canvas controller interface.
/// </summary>
public class YRCanvasControllerInterface
{
	//--------------------------------------------------------------------------
	// PROPERTIES
	//--------------------------------------------------------------------------
	
	protected YRJourneyApp __app;
	
	protected YRUIController __uiCtrl;

	protected YRCanvasViewInterface __view;
	
	//--------------------------------------------------------------------------
	// GET / SET
	//--------------------------------------------------------------------------
	
	//--------------------------------------------------------------------------
	// GENERIC METHODS
	//--------------------------------------------------------------------------
	
	public YRCanvasControllerInterface(YRJourneyApp _app, YRUIController _uiCtrl)
	{
		__app = _app;
		__uiCtrl = _uiCtrl;
	}
	
	/// <summary>
	/// If the GameObject has no YRCanvasViewInterface component, the call is ignored and any
	/// earlier view stays attached.
	/// </summary>
	public virtual void setView(GameObject _view)
	{
		YRCanvasViewInterface view = _view.GetComponent<YRCanvasViewInterface>();
		if(view != null)
		{
			setView(view);
		}
	}

	public void destroyView()
	{
		if(__view != null)
		{
			// Destroys the view's whole GameObject, then clears the field so that later forwarding
			// calls do nothing.
			GameObject.Destroy(__view.gameObject);
			__view = null;
		}
	}
	
	public virtual void setView(YRCanvasViewInterface _view)
	{
		__view = _view;
		__view.init(this);
	}
	
	public bool isViewInit()
	{
		return __view != null;
	}
	
	public bool isOpen()
	{
		return __view != null && __view.isOpen();
	}
	
	public virtual void hide(bool _doCleanup = false)
	{
		if(__view != null)
		{
			__view.hideScreen(_doCleanup);
		}
	}
	
	public virtual void show()
	{
		if(__view != null)
		{
			__view.showScreen();
		}
	}
	
	public virtual void highlight(string _objectPath, bool _highlight = true)
	{
		if(__view != null)
		{
			__view.highlight(_objectPath, _highlight);
		}
	}
	
	public void refreshAfterUserSync()
	{
		if(__view != null)
		{
			__view.refreshAfterUserSync();
		}
	}
	
	public virtual string getScreenName()
	{
		return string.Empty;
	}
}
