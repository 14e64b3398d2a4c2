/*
 * A comparison row that shows one statistic for two sides. Both values are formatted by the field,
 * and two bars are scaled to the larger value.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRStatsVSListItem : YRListItem
{
    #region --- Members ---

    public Text m_title;
    public Text m_valueLeft;
    public Text m_valueRight;
    public Image m_progressLeft;
    public Image m_progressRight;

    #endregion // Members.

    #region --- Public ---

    // -----------------------------------------------
    // init
    // -----------------------------------------------
    public void init(ISSurfEngineUserStatsField _field, int _valueLeft, int _valueRight, string _trickName = "")
    {
        string statStr = Localization.Localize("stats_field_" + _field.getCode());
        if(!string.IsNullOrEmpty(_trickName))
        {
            statStr = statStr.Replace("[trick]", _trickName);
        }
        m_title.text = statStr;
        m_valueLeft.text = _field.formatValueToString(_valueLeft);
        m_valueRight.text = _field.formatValueToString(_valueRight);

        // progresss
        int max = System.Math.Max(_valueLeft, _valueRight);
        // Bars are relative to the larger value, so left 30 and right 60 give fills of 0.5 and
        // 1.0. A maximum of zero or below sets both fills to 0.
        m_progressLeft.fillAmount = max <= 0 ? 0f : (float)_valueLeft / max;
        m_progressRight.fillAmount = max <= 0 ? 0f : (float)_valueRight / max;

        // color
        m_progressLeft.color = _valueLeft != max ? GameConfig.COLOR_RED : GameConfig.COLOR_GREEN_MEDIUM;
        // The side holding the maximum is green and the other red; equal values make both sides
        // green.
        m_progressRight.color = _valueRight != max ? GameConfig.COLOR_RED : GameConfig.COLOR_GREEN_MEDIUM;
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
