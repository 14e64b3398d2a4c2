/*
 * Marks each reward widget by its position relative to the selected day, and on collect sends the
 * selected widget's type and count to the controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRPopupDailyRewardView : YRPopupViewInterface 
{
	public YRDailyRewardWidget[] m_rewards;

	protected YRPopupDailyRewardController __ctrl = null;

    /// <summary>
    /// Selected day, 1-based. It stays -1 until setSelectedReward runs, and in that state onCollect
    /// sends an empty type and a count of 0.
    /// </summary>
    protected int __selectedReward = -1;
    
	public override void init(YRCanvasControllerInterface _ctrl)
	{
        __ctrl = _ctrl as YRPopupDailyRewardController;
	}

	public void setSelectedReward(int _dayIndex)
	{
        if (_dayIndex < 1 || _dayIndex > m_rewards.Length)
            _dayIndex = 1;

        __selectedReward = _dayIndex;
        
        for (int i = 0; i < m_rewards.Length; i++)
        {
            // Days before the selected one get status 2, the selected one gets 1 and later ones
            // get 3. For example, day 3 with 5 widgets gives 2, 2, 1, 3, 3.
            int status = 3;
            if(((i + 1) < _dayIndex))
            {
                status = 2;
            }
            else if((i+1) == _dayIndex)
            {
                status = 1;
            }

            m_rewards[i].setStatus(status, (i+1));
        }
	}

	public void onCollect()
	{
        string type = string.Empty;
        int count = 0;
        // Converts the 1-based day to an array index, guarded so an unset or out-of-range
        // selection sends nothing.
        if (__selectedReward > 0 && __selectedReward <= m_rewards.Length)
        {
            type = m_rewards[__selectedReward - 1].m_type;
            count = m_rewards[__selectedReward - 1].m_count;
        }

        if (__ctrl != null)
            __ctrl.onCollect(type, count);
	}

	public override void onClose()
	{
        if (__ctrl != null)
            __ctrl.onClose();
	}
}
