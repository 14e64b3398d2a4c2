/*
 * Shows one day of a daily reward: the icon matching m_type, a "+count" label, a day label, and
 * either a checkmark or the count area, with a border color that depends on the status.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRDailyRewardWidget: MonoBehaviour
{
    public const int STATUS_TODAY = 1;
    public const int STATUS_DONE = 2;
    public const int STATUS_TODO = 3;

    public Image m_frameBorder;
    public Transform m_icons;
    public Text m_lblDay;
    public Text m_lblCount;
    public GameObject m_areaCount;
    public GameObject m_areaCheckmark;
    public string m_type;
    public int m_count;

    public YRDailyRewardWidget()
    {
        
    }

	public void setStatus(int _status, int _dayIndex)
	{
        initIcon();
        // For example, m_count 50 shows "+50".
        m_lblCount.text = "+" + m_count;
        if(_status == STATUS_TODAY) {
            m_lblDay.text = Localization.Localize("popup_dailyreward_reward_day_today");
        } else {
		    // Day labels come from a key built from the index, so day 3 uses the key ending in
		    // "_day_3".
		    m_lblDay.text = Localization.Localize("popup_dailyreward_reward_day_" + _dayIndex);
        }
		m_areaCheckmark.SetActive(_status == STATUS_DONE);
        m_areaCount.SetActive(!(_status == STATUS_DONE));

        m_frameBorder.color = _status == STATUS_TODAY ? GameConfig.COLOR_BLUE : (_status == STATUS_TODO ? GameConfig.COLOR_GRAY_MEDIUM : Color.white);
	}

	protected void initIcon()
	{
        for(int i=0; i<this.m_icons.childCount; i++) {
            // Only children whose name equals m_type stay active; with no match, every icon is
            // hidden.
            m_icons.GetChild(i).gameObject.SetActive(m_icons.GetChild(i).name == m_type);
        }
	}
}
