/*
 * Shows a tutorial popup: a message chosen by a caller-supplied key, next to a fixed rider image,
 * with optional flags for its side and its OK button.
 */
using UnityEngine;
using System.Collections.Generic;
using ISL.Universe;

public class YRTutorialController : YRPopupControllerInterface {

	/* PUBLIC METHODS */
	public YRTutorialController (YRJourneyApp _app, YRUIController _uiCtrl) : base (_app, _uiCtrl) {}
	
	protected YRTutorialView getView () { return __view as YRTutorialView; }

	public override void open (Dictionary < string, object > _params = null)
	{
		show ();
		// _params must be non-null and hold "key", since the indexer has no default.
		string key = _params ["key"] as string;
		// If "left" is missing it counts as false, but if "btn_ok" is missing the OK button still
		// shows.
		bool left = _params.ContainsKey ("left") && (bool)_params ["left"];
		bool ok = !_params.ContainsKey ("btn_ok") || (bool)_params ["btn_ok"];

		ISImgTilesItem img = __app.getImgTile ("rider", "alex_martin");
		getView ().showMessage (img, key, left, ok);
	}

	public override void onClose ()
	{
	}
}
