using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRImgTileWidget
/* > widget for tileset image
/******************************************************************/
public class YRImgTileWidget : Image
{
	/***** PUBLIC FUNCTIONS *****/
    /* set image from tile */
	public void setImage( ISImgTilesItem _image, string _path="" )
	{ 
        if( _image != null )
        { 
            sprite = YRMaterialFactory.Instance.getSpriteFromTileset( _path, _image.getTileName(), _image.getTileIndex() ); 
            if( material !=null )
            { material.SetInt( "_Channel", _image.getChannel() ); }
        }
	}
	
}
