/*
 * Row for one recorded run in practice. It shows the spot name, location and the run's total
 * score, marks itself selected when given its run id, and shows the user's progress against that
 * total. A click passes the run id to the callback given to init.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRPracticePlayByPlayListItem
/******************************************************************/
public class YRPracticePlayByPlayListItem : YRListItem 
{
	public GameObject m_selectedBg;
    public GameObject m_iconSuccess;
	public Text m_name;
    public Text m_region;
	public Text m_score;
	public Text m_pourcent;
	
	protected string __pbpId;
    protected int __totalScore;
    
    protected System.Action<string> __callback;

	/***** PUBLIC FUNCTIONS *****/
	public void init( YREngineRunPlayByPlay _pbp, ISSurfAtlasSpot _spot, int _userScore, System.Action<string> _callback )
	{
		__pbpId = _pbp.getId();
        __totalScore = _pbp.getTotalScore();
		__callback = _callback;
		m_name.text = _spot.getName();
        m_region.text = _spot.getLocation();
        m_score.text = __totalScore.ToString();
		
		updateScore( __pbpId, _userScore );
	}

	/// <summary>
	/// Returns whether this row is the selected one.
	/// </summary>
	public bool setSelected( string _pbpId )
	{ 
		bool _selected = ( _pbpId == __pbpId );
		m_selectedBg.SetActive( _selected );
        m_name.color = _selected ? Color.white : GameConfig.COLOR_GRAY_DARK;
		m_region.color = _selected ? Color.white : GameConfig.COLOR_GRAY_MEDIUM;
		m_score.color = _selected ? Color.white : GameConfig.COLOR_GRAY_DARK;
        return _selected;
	}
	
	public void updateScore( string _pbpId, int _userScore )
	{ 
        // Rows with a different run id ignore the update.
        if( _pbpId == __pbpId )
        { 
            // Reaching the total shows the success icon; below it, a rounded percentage is shown,
            // so 450 of 600 gives 75%.
            m_iconSuccess.SetActive( _userScore >= __totalScore );
            m_pourcent.gameObject.SetActive( _userScore < __totalScore );
            m_pourcent.text = Mathf.RoundToInt((float)_userScore / (float)__totalScore * 100f ).ToString()+"%";
        }
    }
    
    public void onClick()
    { if( __callback != null ){ __callback( __pbpId ); } }
}
