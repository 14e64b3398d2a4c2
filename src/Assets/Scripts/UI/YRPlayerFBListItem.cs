/*
 * Player row that adds a Facebook name and picture to the base row's flag, name and level.
 * setPlayer fills the base fields first, then the two Facebook fields from the same infos.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRPlayerFBListItem
/* > player list with fb item
/******************************************************************/
public class YRPlayerFBListItem : YRPlayerListItem 
{
    /***** PUBLIC PROPERTIES *****/
	public ISFacebookImg m_fbPic;
    public Text m_fbName;
    
	/***** FUNCTIONS *****/
	public override void setPlayer(ISPlayerInfos _infos, bool _isPlayer=false )
	{ 
		base.setPlayer( _infos, _isPlayer ); 

        refreshFBName();
        refreshFBPic();
	}
    
    protected void refreshFBName()
    {  
        // Empty rows show "-".
        string _fbName = "-";
        if( __infos != null )
        { _fbName = __infos.getFbName(); }

        m_fbName.text = _fbName;
    }
    
    protected void refreshFBPic()
    {  
        string _fbId = string.Empty;
        if( __infos != null )
        { _fbId = __infos.getFbId(); }

        // The picture is hidden for empty rows and for players without a Facebook id.
        if( !string.IsNullOrEmpty( _fbId ) )
        {  
            m_fbPic.gameObject.SetActive( true );
            m_fbPic.setFbUserId( _fbId );
        }
        else
        {  
            m_fbPic.gameObject.SetActive( false );
        }
    }
}
