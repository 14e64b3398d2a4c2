/*
 * A shop row for a single quiver-type item that builds a 3D model of the item and spins it.
 * setItem runs the shared row setup first, then sets the brand logo, replaces any previous model
 * under m_itemMesh, and textures the new one. Update turns the container about its vertical axis
 * once a model exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRShopListItem : YRShopListItemAbstract
{
	#region --- Members ---

	public YRImgTileWidget m_brandLogo;
    public GameObject m_itemMesh;
    public float m_meshRotationSpeed = 50f;

    protected GameObject __realMeshPrefab;

    #endregion // Members.
    
    #region --- Public ---

    // -----------------------------------------------
    // setItem
    // -----------------------------------------------
    public override void setItem(ISShopItem _item, ISPermissionItem _unlockInfos = null, bool _equipped = false)
	{
		base.setItem(_item, _unlockInfos, _equipped);

		// item infos
		ISShopItem_Quiver item = _item as ISShopItem_Quiver;

        // board if needed
        if (m_brandLogo != null)
        {
            // getBrand relies on setItem having received a quiver item, because the cast above
            // gives null for any other item type.
            ISImgTilesItem brandImage = YRJourneyApp.Instance.getImgTile("brands", item.getBrand());
            m_brandLogo.setImage(brandImage, "Shop/brands");
        }

        // remove item if equiped
        __canTakeoff = YRRiderConfiguration.CanTakeoffItemOfSubType(item.getSubType());
        __canEquip = true;

        // get mesh info
        string type = item.getType();
        string subType = item.getSubType();
        string textureCode = item.getTexture();
        // The prefab path depends on type and subtype. The row's previous children are destroyed
        // next, so a reused row does not stack models from earlier items.
        string prefabPath = YRMaterialFactory.PathToShopPrefab(type, subType);

        // clean 1st
        ISUnityUtils.DestroyChildren(m_itemMesh);

        // set mesh
        __realMeshPrefab = YRMaterialFactory.Instance.createGameObjectAndAdd(prefabPath, m_itemMesh, false, true, true, true);

        // set texture
        Texture texture = null;
        // The texture code with a _package suffix is tried first, and the plain code is the
        // fallback when that lookup returns null.
        texture = YRMaterialFactory.Instance.getTexture("Shop/Textures", textureCode + "_package");
        if(texture == null)
        {
            texture = YRMaterialFactory.Instance.getTexture("Shop/Textures", textureCode);
        }
         
        ISUnityUtils.SetTextureOnMesh(__realMeshPrefab, texture);
    }

    // -----------------------------------------------
    // Update
    // -----------------------------------------------
    public void Update()
    {
        // Rotation waits until setItem has created a model.
        if (__realMeshPrefab != null)
        {
            m_itemMesh.transform.Rotate(0.0f, -m_meshRotationSpeed * Time.deltaTime, 0.0f);
        }
    }

    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
