/*
 * Row for one spot and wave in practice. It shows the name, location and score plus an icon for
 * the multiplayer type, and it is identified by the spot id and wave id pair for selection, score
 * updates and the click callback.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRPracticeSpotListItem
/******************************************************************/
public class YRPracticeSpotListItem : YRListItem 
{
	public GameObject m_selectedBg;
    public GameObject m_iconChallenges;
    public GameObject m_iconVirtualTour;
    public GameObject m_iconWorldTour;
	public Text m_name;
    public Text m_region;
	public Text m_score;
	
	protected int __idSpot;
	protected int __idWave;
    
    protected System.Action<int,int> __callback;

	/***** PUBLIC FUNCTIONS *****/
	public void init( ISSurfAtlasSpot _spot, int _idWave, int _score, string _multiType, System.Action<int,int> _callback )
	{
		__idSpot = _spot.getId();
        __idWave = _idWave;
		__callback = _callback;
		m_name.text = _spot.getName();
		m_region.text = _spot.getLocation();
        m_score.text = _score.ToString();
        // Only the exact strings challenges, virtualtour and worldtour show an icon; any other
        // value shows none.
        m_iconChallenges.SetActive( _multiType == "challenges" );
        m_iconVirtualTour.SetActive( _multiType == "virtualtour" );
        m_iconWorldTour.SetActive( _multiType == "worldtour" );
	}

	public bool setSelected( int _idSpot, int _idWave )
	{ 
		// Both ids must match, so two waves of one spot are separate rows.
		bool _selected = ( _idSpot == __idSpot && _idWave == __idWave );
		m_selectedBg.SetActive( _selected );
        m_name.color = _selected ? Color.white : GameConfig.COLOR_GRAY_DARK;
		m_region.color = _selected ? Color.white : GameConfig.COLOR_GRAY_MEDIUM;
		m_score.color = _selected ? Color.white : GameConfig.COLOR_GRAY_DARK;
        return _selected;
	}
	
	public void updateScore( int _idSpot, int _idWave, int _score )
	{ 
		// Rows with other ids ignore the update.
		if( _idSpot == __idSpot && _idWave == __idWave )
		{ m_score.text = _score.ToString(); }	
	}
    
    public void onClick()
    { if( __callback != null ){ __callback( __idSpot, __idWave ); } }
}
