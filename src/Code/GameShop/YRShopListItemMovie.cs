/*
 * A shop row for a movie that puts a poster texture, looked up by item code, on a spinning mesh.
 * It offers two actions: opening the movie's link and playing its trailer.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRShopListItemMovie : YRShopListItemAbstract
{
	#region --- Members ---

	public GameObject m_itemMesh;
    public MeshRenderer m_mesh;
    public float m_meshRotationSpeed = 50f;

    protected string __itemCode;
    protected string __url;
    protected string __trailerCode;

	#endregion // Members.

	#region --- Public ---

	// -----------------------------------------------
    // setItem
    // -----------------------------------------------
	public override void setItem(ISShopItem _item, ISPermissionItem _unlockInfos = null, bool _equipped = false)
	{
		base.setItem(_item, _unlockInfos, _equipped);

		// item infos
		ISShopItem_Movie item = _item as ISShopItem_Movie;
        // setItem relies on a movie item. The link, code and trailer code are stored for the two
        // button handlers.
        __itemCode = item.getCode();
        __url = item.getLinkURL();
        __trailerCode = item.getTrailerCode();

		// set texture
		m_mesh.material.mainTexture = YRMaterialFactory.Instance.getTexture("Shop/04_movies", item.getCode());
	}

    // -----------------------------------------------
    // Update
    // -----------------------------------------------
    public void Update()
    {
        // Rotation runs whenever the mesh container is assigned, independent of setItem.
        if (m_itemMesh != null)
        {
            m_itemMesh.transform.Rotate(0.0f, -m_meshRotationSpeed * Time.deltaTime, 0.0f);
        }
    }

    // -----------------------------------------------
    // onWatch
    // -----------------------------------------------
    public void onWatch()
    {
    	// Uses the link and code stored by setItem; both are null if setItem has not run.
    	YRJourneyApp.Instance.openShopURL(__url, __itemCode);
    }

    // -----------------------------------------------
    // onTrailer
    // -----------------------------------------------
    public void onTrailer()
    {
	    // Plays the trailer through the UI controller using the trailer code stored by setItem.
	    YRUIController.Instance.openYouTubeVideo(__trailerCode);
    }
    
    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
