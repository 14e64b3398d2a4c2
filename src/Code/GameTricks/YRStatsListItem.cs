/*
 * A stats list row that shows one localized statistic and its formatted value. It can forward a
 * ranking request for that statistic together with an optional trick code.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRStatsListItem : YRListItem
{
    #region --- Members ---

    public Text m_title;
    public Text m_value;
    public GameObject m_btnRanking;

    protected ISSurfEngineUserStatsField __field;
    protected System.Action<ISSurfEngineUserStatsField, string> __callbackRanking;

    protected string __trickCode = string.Empty;

    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // init
    // -----------------------------------------------
    public void init(ISSurfEngineUserStatsField _field, int _value, string _trickName = "", string _trickCode = "")
    {
        __field = _field;
        __trickCode = _trickCode;

        // The localized label may contain a [trick] placeholder, which is replaced by the trick
        // name when one is given; with no name the placeholder stays in the text.
        string statStr = Localization.Localize("stats_field_" + _field.getCode());
        if(!string.IsNullOrEmpty(_trickName))
        {
            statStr = statStr.Replace("[trick]", _trickName);
        }
        m_title.text = statStr;
        m_value.text = _field.formatValueToString(_value);

        // init always hides the ranking button.
        bool showBtnRanking = false;
        m_btnRanking.SetActive(showBtnRanking);
    }

    // -----------------------------------------------
    // setCallback
    // -----------------------------------------------
    public void setCallback(System.Action<ISSurfEngineUserStatsField, string> _callback)
    {
        __callbackRanking = _callback;
    }

    // -----------------------------------------------
    // onRankingClicked
    // -----------------------------------------------
    public void onRankingClicked()
    {
        // Requires both a callback and a field set by init; the trick code stays empty unless init
        // received one.
        if(__callbackRanking != null && __field != null)
        {
            __callbackRanking(__field, __trickCode);
        }
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
