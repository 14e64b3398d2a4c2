/*
 * Localizes the title, body and button labels, then shows either the middle button alone or the
 * left and right pair.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRPopupMsgView : YRPopupViewInterface
{
    public YRBtnLocalize m_BtnLeft;
    public YRBtnLocalize m_BtnRight;
    public YRBtnLocalize m_BtnMiddle;


    public Text m_TxtTitle;
    public Text m_TxtContent;

    protected YRPopupMsgController __ctrl = null;


    public override void init(YRCanvasControllerInterface _ctrl)
    {
        __ctrl = _ctrl as YRPopupMsgController;
    }

    public void setText(string _trCodeTitle, string _trCodeContent, string _trCodeTrue = "common_main_btn_yes", string _trCodeFalse = "common_main_btn_no")
    {
        m_TxtTitle.text = Localization.Localize(_trCodeTitle);
        m_TxtContent.text = Localization.Localize(_trCodeContent); 
        this.m_BtnLeft.setTextFromTrCode(_trCodeFalse);
        this.m_BtnRight.setTextFromTrCode(_trCodeTrue);
        // The middle and right buttons share the true label, since only one of them is visible at
        // a time.
        this.m_BtnMiddle.setTextFromTrCode(_trCodeTrue);

    }

    public void showScreen(bool _onlyCenter)
    {
        showScreen();
        m_BtnLeft.gameObject.SetActive(!_onlyCenter);
        m_BtnRight.gameObject.SetActive(!_onlyCenter);
        // Passing true shows only the middle button (information). Passing false shows only the
        // left and right buttons (confirmation).
        m_BtnMiddle.gameObject.SetActive(_onlyCenter);
    }

    public void onBtnFalse()
    {
        __ctrl.onBtnFalse();
    }

    public void onBtnTrue()
    {
        __ctrl.onBtnTrue();
    }
    /// <summary>
    /// Closing counts as pressing the false button, so a confirmation's false callback also runs
    /// when the popup is dismissed.
    /// </summary>
    public override void onClose()
    {
        this.onBtnFalse();
    }
}
