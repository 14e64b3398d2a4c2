using UnityEngine;

/******************************************************************
/* class YRImgCountryWidget
/* > widget for country flag
/******************************************************************/
public class YRImgCountryWidget : YRImgTileWidget
{
	/***** PUBLIC FUNCTIONS *****/
    /* set flag from code FIFA */
	public void setCountry( string _code )
	{
        ISImgTilesItem _icon = YRJourneyApp.Instance.getImgTile( "flags", _code );
        if( _icon == null ){ _icon = YRJourneyApp.Instance.getImgTile( "flags", "aa" ); }

        setImage( _icon, "icons/flags" );
	}
}
