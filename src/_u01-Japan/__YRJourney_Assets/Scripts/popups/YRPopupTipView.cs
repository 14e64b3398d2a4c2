/*
 * Shows a rider's name, picture tile and tip text, and forwards the four social button presses to
 * YRPopupTipController.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRPopupTipView : YRPopupViewInterface 
{
    public Text m_tipContent;
    public Text m_riderName;
	public YRImgTileWidget m_riderPicture;
    public Button m_socialInstagram;
    public Button m_socialTwitter;
    public Button m_socialFacebook;
    public Button m_socialWeb;


    protected YRPopupTipController __ctrl = null;

	public override void init(YRCanvasControllerInterface _ctrl)
	{
        __ctrl = _ctrl as YRPopupTipController;
	}

    public void setRiderInfos(ISSurfAtlasRider _rider, ISImgTilesItem _image)
    {
        m_riderName.text = _rider.getFullName();
		m_riderPicture.setImage (_image, "Riders");
        // Each social button is clickable only when the rider has a non-empty link for it.
        m_socialInstagram.interactable = !string.IsNullOrEmpty(_rider.getSocialInstagram());
        m_socialTwitter.interactable = !string.IsNullOrEmpty(_rider.getSocialTwitter());
        m_socialFacebook.interactable = !string.IsNullOrEmpty(_rider.getSocialFacebook());
        m_socialWeb.interactable = !string.IsNullOrEmpty(_rider.getSocialWeb());
    }

    public void setContent(string _tipKey)
    {
        // _tipKey is a localization key; the controller passes the "tip" parameter unchanged.
        m_tipContent.text = Localization.Localize(_tipKey);
    }

	public override void onClose()
	{
        __ctrl.onClose();
	}

    public void onInstagram()
    {
        __ctrl.onInstagram();
    }
    public void onTwitter()
    {
        __ctrl.onTwitter();
    }
    public void onFacebook()
    {
        __ctrl.onFacebook();
    }
    public void onWeb()
    {
        __ctrl.onWeb();
    }
}
