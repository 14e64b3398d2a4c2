/*
 * Fills four buy buttons with the controller's package ids and a shared icon, and sends the
 * pressed button's package back to the controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRPopupLivesBuyView : YRPopupViewInterface 
{
	public Text m_title;
	public YRBtnBuyLives m_btn1;
	public YRBtnBuyLives m_btn2;
	public YRBtnBuyLives m_btn3;
	public YRBtnBuyLives m_btn4;
	public GameObject m_watchAd;


	protected YRPopupLivesBuyController __ctrl = null;

	public override void init(YRCanvasControllerInterface _ctrl)
	{
        __ctrl = _ctrl as YRPopupLivesBuyController;
	}

	public void setInfos(string _trTitle, string _pack1, string _pack2, string _pack3, string _pack4, Sprite _icon, bool _videoAdsAvailabe)
	{
		// The title arrives as a localization key and is localized here. The package ids go to the
		// buttons unchanged.
		m_title.text=Localization.Localize(_trTitle);
		m_btn1.init (_pack1, _icon);
		m_btn2.init (_pack2, _icon);
		m_btn3.init (_pack3, _icon);
		m_btn4.init (_pack4, _icon);
		// The watch-ad button appears only when open found a video ad for the reward id.
		m_watchAd.SetActive (_videoAdsAvailabe);
	}

    public void onBuyPackage1()
    {
        // Each handler sends the package its button received in setInfos, so buttons 1 to 4 match
        // pack_1 to pack_4.
        __ctrl.onBuy(m_btn1.getPackage());
    }
    public void onBuyPackage2()
    {
        __ctrl.onBuy(m_btn2.getPackage());
    }
    public void onBuyPackage3()
    {
        __ctrl.onBuy(m_btn3.getPackage());
    }
    public void onBuyPackage4()
    {
        __ctrl.onBuy(m_btn4.getPackage());
    }

	public void onWatchAd()
	{
		__ctrl.onWatchAd ();
	}

    public override void onClose()
    {
        __ctrl.onClose();
    }
}
