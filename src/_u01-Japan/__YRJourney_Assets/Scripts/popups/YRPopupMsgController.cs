/*
 * Shows a generic message popup in one of two forms: information with a single centered button, or
 * confirmation with two buttons. The callbacks for the true and false buttons are kept in fields
 * until a button is pressed. Each press closes the popup before running its callback.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class YRPopupMsgController : YRPopupControllerInterface
{
    public const int TYPE_INFORMATION = 0;
    public const int TYPE_CONFIRMATION = 1;

    /// <summary>
    /// Replaced on every show, so opening the popup again drops the callbacks from the previous
    /// show.
    /// </summary>
    protected Action __callbackTrue;
    protected Action __callbackFalse;

    public YRPopupMsgController(YRJourneyApp _app, YRUIController _uiCtrl)
        : base(_app, _uiCtrl)
    {
    }

    protected YRPopupMsgView getView()
    {
        return __view as YRPopupMsgView;
    }

    public override string getScreenName()
    {
        return "popup_msg";
    }

    public override void open(Dictionary<string, object> _params = null)
    {
        // "type" must be a boxed int. Any value other than TYPE_INFORMATION, not only
        // TYPE_CONFIRMATION, opens the two-button form.
        int type = (int)_params["type"];
        string title = _params["title"] as string;
        string content = _params["content"] as string;
        Action callbackTrue = _params.ContainsKey("callback_true") ? _params["callback_true"] as Action : null;
        Action callbackFalse = _params.ContainsKey("callback_false") ? _params["callback_false"] as Action : null;
        if(type == TYPE_INFORMATION)
        {
            this.showInformation(title, content, callbackTrue);
        }
        else
        {
            this.showConfirmation(title, content, callbackTrue, callbackFalse);
        }
    }

    public void showInformation(string _trCodeTitle, string _trCodeContent, Action _callback = null)
    {
        __callbackTrue = _callback;
        // Cleared so that closing an information popup, which the view routes through onBtnFalse,
        // runs no callback.
        __callbackFalse = null;
        // The false label is still set, although the left button stays hidden in this form.
        getView().setText(_trCodeTitle, _trCodeContent, "common_main_btn_ok", "common_main_btn_no");
        getView().showScreen(true);
    }

    public void showConfirmation(string _trCodeTitle, string _trCodeContent, Action _callbackTrue = null, Action _callbackFalse = null)
    {
        __callbackTrue = _callbackTrue;
        __callbackFalse = _callbackFalse;

        getView().setText(_trCodeTitle, _trCodeContent, "common_main_btn_yes", "common_main_btn_no");
        getView().showScreen(false);
    }

    public void onBtnFalse()
    {
        this.onClose();
        if (__callbackFalse != null)
            __callbackFalse();
    }

    public void onBtnTrue()
    {
        this.onClose();
        if (__callbackTrue != null)
            __callbackTrue();
    }
}
