/*
 * Player row for a heat preview that shows "-" in place of a level, can later take a numeric
 * score, and can draw a strike line across the row.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRHeatPreviewPlayerLine
/* > user line with strike feature
/******************************************************************/
public class YRHeatPreviewPlayerLine : YRPlayerListItem 
{
	/***** PUBLIC PROPERTIES ******/
	public GameObject m_strikeLine;
	
	/***** PUBLIC FUNCTIONS *****/
	public override void setPlayer(ISPlayerInfos _infos, bool _isPlayer = false)
	{
		__infos = _infos;
		refreshCountry();
        refreshName();
		// init score text
		if( m_score != null )
		{ m_score.text = "-"; }
		setSelected( string.Empty, _isPlayer );
		setStrike(false);

		// These colors are set after setSelected, so they replace its choice: dark gray for the
		// current user's row and the sport color for every other row.
		Color _color = GameConfig.COLOR_SPORT_MEDIUM;
		if(_infos != null 	&& _infos.getYRID() == YRJourneyApp.Instance.getUserId() )
		{
			_color = GameConfig.COLOR_GRAY_DARK;
		}
		m_name.color = _color;
		m_score.color = _color;
    }
	
	public void setScore( int _score )
	{ if( m_score != null ){ m_score.text = _score.ToString(); } }
	
	public void setStrike( bool _strike )
	{ 
		// A row with no player never shows the strike line.
		if( __infos == null )
		{ _strike = false; }
		m_strikeLine.SetActive( _strike ); 
	}
}
