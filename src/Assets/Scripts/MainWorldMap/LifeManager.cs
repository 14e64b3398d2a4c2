using UnityEngine;

//! Gives the user his regenerated lives: it checks every second from the start, the user signed in (the journey plug-in counts the time).
public class LifeManager : Singleton<LifeManager>
{
	public const float CHECK_PERIOD = 1.0f;

	void Start()
	{
		startCheck();
	}

	public void startCheck()
	{
		if (!IsInvoking("checkLives"))
			InvokeRepeating("checkLives", CHECK_PERIOD, CHECK_PERIOD);
	}

	protected void checkLives()
	{
		if (YRJourneyApp.Instance.isUserSignedIn())
			YRJourneyApp.Instance.checkToGiveNewLivesToUser();
	}
}
