/*
 * Shows a short message with an icon and runs an optional callback once the view's close animation
 * has finished. The view calls closeEnd after its close tween, so the callback stored by open
 * fires only after the panel is hidden.
 */
using UnityEngine;

public class YRNotificationController : YRCanvasControllerInterface {
	/// <summary>
	/// These are indices into the view's sprite array, and the view clamps any out-of-range value
	/// to the nearest valid index.
	/// </summary>
	public const int ICON_DEFAULT = 0;
	public const int ICON_LIVES = 1;
	public const int ICON_YRC = 2;
	public const int ICON_MULTI_CHALLENGE = 3;
	public const int ICON_SHOP = 4;
	public const int ICON_JOURNEY = 5;
	public const int ICON_BOOSTS = 6;
	public const int ICON_PRACTICE = 7;
	public const int ICON_PLAYBYPLAY = 8;

	/* PRIVATE FIELDS */
	protected System.Action __callback = null;
	
	/* PUBLIC METHODS */
	public YRNotificationController (YRJourneyApp _app, YRUIController _uiCtrl) : base (_app, _uiCtrl) {}
	
	protected YRNotificationView getView () { return __view as YRNotificationView; }
	
	public override void show ()
	{
		__view.showScreen ();
	}
	
	public void open (string _message, int _icon = ICON_DEFAULT, System.Action _callback = null)
	{
		// Each open replaces the stored callback, and the view cancels pending invokes on open, so
		// a callback from an earlier notification is dropped.
		__callback = _callback;
		
		getView().setMessage (_message, _icon);
		getView().open ();
	}
	
	public void close ()
	{
		getView().close ();
	}
	
	public void closeEnd ()
	{
		// Close animation done, do whatever you had in store.
		if (__callback != null) {
			__callback();
		}
	}
}
