/*
 * The static helpers route to the single popup held by UIController. show chooses information or
 * confirmation by whether a No key is given, sets the texts, toggles the buttons, wires their
 * callbacks and pushes the screen. Each button pops the screen before running its action.
 */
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
    public UILocalize m_txtOk = null;
    public UILocalize m_txtNo = null;
    public UILocalize m_txtYes = null;

    public static void ShowPopupInformation(string _titleKey, string _contentKey, string _okKey, Action _ok = null)
    {
        // An information passes null for the No key; its OK key and callback travel in the yes
        // parameters.
        UIController.Instance.m_Popup.show(_titleKey, _contentKey, null, null, _okKey, _ok);
    }

    public static void ShowPopupConfirmation(string _titleKey, string _contentKey, string _noKey, Action _no, string _yesKey, Action _yes)
    {
        UIController.Instance.m_Popup.show(_titleKey, _contentKey, _noKey, _no, _yesKey, _yes);
    }

    //! Without a No key: an information, with the OK button.
    protected void show(string _titleKey, string _contentKey, string _noKey, Action _no, string _yesKey, Action _yes)
    {
        // Only a null key makes an information; an empty string still gives a confirmation.
        bool confirmation = _noKey != null;

        setText(m_title, _titleKey);
        setText(m_content, _contentKey);

        m_btnOk.gameObject.SetActive(!confirmation);
        m_btnNo.gameObject.SetActive(confirmation);
        m_btnYes.gameObject.SetActive(confirmation);

        if (confirmation)
        {
            setButton(m_btnYes, m_txtYes, _yesKey, _yes);
            setButton(m_btnNo, m_txtNo, _noKey, _no);
        }
        else
            setButton(m_btnOk, m_txtOk, _yesKey, _yes);

        PushScreen();
    }

    protected void setButton(SimpleButton _btn, UILocalize _text, string _key, Action _callback)
    {
        setText(_text, _key);
        // Rewiring on each show replaces the earlier callbacks, so a reused popup never runs the
        // actions of a previous popup.
        _btn.setCallback(() =>
        {
            PopScreen();
            // A null callback just closes the popup.
            if (_callback != null)
                _callback();
        });
    }

    protected void setText(UILocalize _text, string _key)
    {
        _text.key = _key;
        _text.Localize();
    }

    public override bool IsPopUp()
    {
        // Marks this screen as a popup for UIScreen's handling.
        return true;
    }
}
