using UnityEngine;

//! Gives the user his regenerated lives: once started, it checks every second (the journey plug-in counts the time).
public class LifeManager : Singleton<LifeManager>
{
	public const float CHECK_PERIOD = 1.0f;

	public void startCheck()
	{
		if (!IsInvoking("checkLives"))
			InvokeRepeating("checkLives", CHECK_PERIOD, CHECK_PERIOD);
	}

	protected void checkLives()
	{
		YRJourneyApp.Instance.checkToGiveNewLivesToUser();
	}
}
