/*
 * Shows one tileset tile as this Image's sprite, fetched from YRMaterialFactory by path, tile name
 * and index. A private copy of any assigned material carries the tile's channel and is destroyed
 * with the widget.
 */
using UnityEngine;
using UnityEngine.UI;

/******************************************************************
/* class YRImgTileWidget
/* > widget for tileset image
/******************************************************************/
public class YRImgTileWidget : Image
{
	private Material m_ownMaterial;

	/***** PUBLIC FUNCTIONS *****/
    /* set image from tile */
	public void setImage( ISImgTilesItem _image, string _path="" )
	{ 
        // A null tile leaves the current sprite and material unchanged.
        if( _image != null )
        { 
            sprite = YRMaterialFactory.Instance.getSpriteFromTileset( _path, _image.getTileName(), _image.getTileIndex() ); 
            if( material !=null )
            {
                // The copy is made once and reused, so SetInt changes only this widget rather than
                // a material other images may share.
                if( m_ownMaterial == null ) { m_ownMaterial = new Material( material ); material = m_ownMaterial; }
                material.SetInt( "_Channel", _image.getChannel() );
            }
        }
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if( m_ownMaterial != null ) { Destroy( m_ownMaterial ); }
	}
	
}
