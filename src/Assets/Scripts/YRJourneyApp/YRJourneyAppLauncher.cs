using UnityEngine;

//! The main scene's driver: creates the Journey app and starts it, goes on once Facebook is ready,
//! then keeps the user's changes syncing.
public class YRJourneyAppLauncher : MonoBehaviour
{
	protected YRJourneyApp __app;

	void Start()
	{
		__app = new YRJourneyApp();
		__app.start();
	}

	void Update()
	{
		if (__app.waitForFB())
		{
			if (__app.isFBInit()) __app.initNext();
		}
		else
		{
			__app.tryToSyncChanges();
		}
	}
}
