/*
 * Base row for player lists. setPlayer stores the player infos and redraws the flag, name, level
 * and selection colors from them, and null gives an empty row. setSelected highlights the row
 * whose id matches, and onClick hands the stored infos to the callback set by setCallback.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRPlayerListItem
/* > user line for player list
/******************************************************************/
public class YRPlayerListItem : YRListItem 
{
	/***** COMPONENTS ******/
	public YRImgCountryWidget m_flag;
	public Text m_name;
	public Text m_score;
	
	protected ISPlayerInfos __infos;
	protected System.Action<ISPlayerInfos> __callback;
	
	/***** PUBLIC PROPERTIES *****/
	public bool m_manageSelected = true;
	
	/***** FUNCTIONS *****/
	public void reset()
	{ setPlayer( null, false ); }
	
	public virtual void setPlayer( ISPlayerInfos _infos, bool _isPlayer=false )
	{
		__infos = _infos;
		refreshCountry();
        refreshName();
        refreshLevel();
		setSelected( string.Empty, _isPlayer );
	}
	
	protected void refreshCountry()
	{ 
		if( __infos == null )
		{ m_flag.gameObject.SetActive( false ); }
		else
		{ 
            string _code = __infos.getCountryCode();
            // An empty code falls back to the generic flag "aa".
            if( _code == string.Empty ){ _code = "aa"; } // a generic flag
            m_flag.setCountry( _code ); 
            m_flag.gameObject.SetActive( true );
        }
	}
	
	protected void refreshName()
	{
		string _name = "-";
		if( __infos != null )
		{ 
			_name = __infos.getName();
			// A missing name falls back to one generated from the player's id.
			if( string.IsNullOrEmpty( _name ) )
			{ _name = YRJourneyUserMgr.CreateUsernameFromID( __infos.getYRID() ); }
		}
		m_name.text = _name;
	}

	protected void refreshLevel()
	{
        // Rows without a score text skip the level.
        if( m_score == null ){ return; }
        
		string _level = "-";
		if( __infos != null )
		{ 
            int _levelCategory = ISJourney.LevelCategoryFromLevelId( __infos.getLevelId() );
		    _level = Localization.Localize( "common_var_level_category_"+_levelCategory );
        }
		m_score.text = _level;
	}
	
	public void setCallback( System.Action<ISPlayerInfos> _select )
	{ __callback = _select; }

    public void setSelected( string _yrIdToSelect, bool _isPlayer )
	{
		if( !m_manageSelected ){ return; }
		
		// getYRID returns string.Empty for an empty row, so a call with an empty id, as setPlayer
		// makes, selects such rows.
		bool _selected = _yrIdToSelect == getYRID();
		
		// Order of precedence: a selected row gets dark text on blue; otherwise the player's own
		// row gets the sport color; all other rows get medium gray text on white.
		Color _textColor = GameConfig.COLOR_GRAY_MEDIUM;
		Color _bgColor = Color.white;
		if( _selected )
		{
			_textColor = GameConfig.COLOR_GRAY_DARK;
			_bgColor = GameConfig.COLOR_BLUE;
		}
		else if( _isPlayer )
		{
			_textColor = GameConfig.COLOR_SPORT_MEDIUM;
		}

		m_name.color = _textColor;
		if( m_score != null )
		{ m_score.color = _textColor; }
		if (m_bgOdd != null)
		{
            m_bgOdd.GetComponent<Image>().color = _bgColor;
            // A selected row shows its background even at an index where the stripe would be
            // hidden.
            m_bgOdd.SetActive( _selected || !ISUtils.IsOdd( m_indexInList ) );
		}
	}

    public string getYRID()
    { return __infos != null ? __infos.getYRID() : string.Empty; }

    /// <summary>
    /// Nothing is sent for empty rows or before setCallback has been called.
    /// </summary>
    public void onClick()
    { if( __callback != null && __infos != null ){ __callback( __infos ); } }
}
