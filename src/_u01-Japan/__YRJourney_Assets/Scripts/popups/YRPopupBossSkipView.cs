/*
 * Forwards the popup's button presses to YRPopupBossSkipController, which init must set before any
 * press.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRPopupBossSkipView : YRPopupViewInterface 
{
	public GameObject m_watchAd;

	protected YRPopupBossSkipController __ctrl = null;

	public override void init(YRCanvasControllerInterface _ctrl)
	{
        __ctrl = _ctrl as YRPopupBossSkipController;
	}

	public void showScreen(bool _videoAdsAvailabe)
	{
		showScreen ();
		// Hidden when no video ad is available, leaving only the buy path.
		m_watchAd.SetActive (_videoAdsAvailabe);
	}

	public void onWatchAd()
	{
		__ctrl.onWatchAd ();
	}
	public void onBuy()
	{
		__ctrl.onBuy ();
	}
    public override void onClose()
    {
        __ctrl.onClose();
    }

}
