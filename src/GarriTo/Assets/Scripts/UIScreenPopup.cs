using UnityEngine;
using System;

//! The popup over the screens: an information (OK) or a confirmation (No / Yes); a button closes it, then calls its callback.
public class UIScreenPopup : UIScreen
{
    public UILocalize m_title = null;
    public UILocalize m_content = null;
    public SimpleButton m_btnOk = null;
    public SimpleButton m_btnNo = null;
    public SimpleButton m_btnYes = null;

    //____________________________________________________________________________________________________
    public static void ShowPopupInformation(string _titleKey, string _contentKey, string _okKey, Action _ok = null)
    {
        UIController.Instance.m_Popup.show(_titleKey, _contentKey, null, null, _okKey, _ok);
    }

    //____________________________________________________________________________________________________
    public static void ShowPopupConfirmation(string _titleKey, string _contentKey, string _noKey, Action _no, string _yesKey, Action _yes)
    {
        UIController.Instance.m_Popup.show(_titleKey, _contentKey, _noKey, _no, _yesKey, _yes);
    }

    //____________________________________________________________________________________________________
    //! No key: an information, with the OK button.
    protected void show(string _titleKey, string _contentKey, string _noKey, Action _no, string _yesKey, Action _yes)
    {
        bool confirmation = _noKey != null;

        setText(m_title, _titleKey);
        setText(m_content, _contentKey);

        m_btnOk.gameObject.SetActive(!confirmation);
        m_btnNo.gameObject.SetActive(confirmation);
        m_btnYes.gameObject.SetActive(confirmation);

        setButton(confirmation ? m_btnYes : m_btnOk, _yesKey, _yes);
        if (confirmation)
            setButton(m_btnNo, _noKey, _no);

        PushScreen();
    }

    //____________________________________________________________________________________________________
    protected void setButton(SimpleButton _btn, string _key, Action _callback)
    {
        setText(_btn.GetComponentInChildren<UILocalize>(), _key);
        _btn.setCallback(() =>
        {
            PopScreen();
            if (_callback != null)
                _callback();
        });
    }

    //____________________________________________________________________________________________________
    protected void setText(UILocalize _text, string _key)
    {
        _text.key = _key;
        _text.Localize();
    }

    //____________________________________________________________________________________________________
    public override bool IsPopUp()
    {
        return true;
    }
}
