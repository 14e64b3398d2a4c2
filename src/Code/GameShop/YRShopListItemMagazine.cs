/*
 * A shop row for a magazine that shows the brand logo, a country flag and a cover texture looked
 * up by item code on a spinning mesh. onRead opens the magazine's link.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRShopListItemMagazine : YRShopListItemAbstract
{
	#region --- Members ---

	public YRImgTileWidget m_brandLogo;
	public YRImgCountryWidget m_flag;
	public GameObject m_itemMesh;
    public MeshRenderer m_mesh;
    public float m_meshRotationSpeed = 50f;

	protected string __itemCode;
	protected string __url;
	
	#endregion // Members.

	#region --- Public ---

	// -----------------------------------------------
    // setItem
    // -----------------------------------------------
	public override void setItem(ISShopItem _item, ISPermissionItem _unlockInfos = null, bool _equipped = false)
	{
		base.setItem(_item, _unlockInfos, _equipped);

		// item infos
		ISShopItem_Magazine item = _item as ISShopItem_Magazine;
		// setItem relies on a magazine item; the code and link are kept for onRead.
		__itemCode = item.getCode();
		__url = item.getLinkURL();

		// board
		ISImgTilesItem brandImage = YRJourneyApp.Instance.getImgTile("brands", item.getBrand());
		m_brandLogo.setImage(brandImage, "Shop/brands");

		// country
		if (item.getCountry() == "-")
		{
			// A country value of "-" hides the flag; any other value is passed to the flag widget.
			m_flag.gameObject.SetActive(false);
		}
		else
		{
			m_flag.setCountry(item.getCountry());
			m_flag.gameObject.SetActive(true);
		}

		// set texture
		m_mesh.material.mainTexture = YRMaterialFactory.Instance.getTexture("Shop/03_magazines", item.getCode());
	}

    // -----------------------------------------------
    // Update
    // -----------------------------------------------
    public void Update()
    {
        // Rotation runs whenever the mesh container is assigned, even before setItem.
        if (m_itemMesh != null)
        {
            m_itemMesh.transform.Rotate(0.0f, -m_meshRotationSpeed * Time.deltaTime, 0.0f);
        }
    }

	// -----------------------------------------------
    // onRead
    // -----------------------------------------------
    public void onRead()
    {
    	// Uses the link and code stored by setItem; both are null if setItem has not run.
    	YRJourneyApp.Instance.openShopURL(__url, __itemCode);
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
