/*
 * A shop row for a bundle that places one 3D model per bundled product in a fixed set of slots and
 * spins every slot. setItem runs the shared row setup, then asks the bundle for the product at
 * each slot index. It builds and textures that product's model when one exists, and hides the slot
 * when the result is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRShopListItemBundle_old : YRShopListItemAbstract
{
	#region --- Members ---

    public GameObject[] m_itemMeshs;
    public float m_meshRotationSpeed = 50f;
	
	#endregion // Members.
	
	#region --- Public ---

    // -----------------------------------------------
    // setItem
    // -----------------------------------------------
    public override void setItem(ISShopItem _item, ISPermissionItem _unlockInfos = null, bool _equipped = false)
	{
		base.setItem(_item, _unlockInfos, _equipped);

		// item infos
		ISShopItem_Bundle item = _item as ISShopItem_Bundle;

        // loop products
		for (int i = 0; i < m_itemMeshs.Length; ++i)
		{
            // The number of slots bounds the loop, so a bundle can show at most m_itemMeshs.Length
            // products.
            ISShopItem_Quiver product = item.getProductAt(i);
            if (product != null)
            {
                // get mesh info
                string type = product.getType();
                string subType = product.getSubType();
                string textureCode = product.getTexture();
                string prefabPath = YRMaterialFactory.PathToShopPrefab(type, subType);

                // set mesh
                GameObject realMeshPrefab = YRMaterialFactory.Instance.createGameObjectAndAdd(prefabPath, m_itemMeshs[i], false, true, true, true);

                // set texture
                Texture texture = null;
                // As for single items, the _package texture is tried before the plain texture
                // code.
                texture = YRMaterialFactory.Instance.getTexture("Shop/Textures", textureCode + "_package");
                if(texture == null)
                {
                    texture = YRMaterialFactory.Instance.getTexture("Shop/Textures", textureCode);
                }
                ISUnityUtils.SetTextureOnMesh(realMeshPrefab, texture);

                // go turn
                m_itemMeshs[i].SetActive(true);
            }
            else
            {
                m_itemMeshs[i].SetActive(false);
            }
        }
    }

    // -----------------------------------------------
    // Update
    // -----------------------------------------------
    public void Update()
    {
        // Hidden slots are rotated as well; only null entries are skipped.
        for (int i = 0; i < m_itemMeshs.Length; ++i)
		{
            if (m_itemMeshs[i] != null)
            {
                m_itemMeshs[i].transform.Rotate(0.0f, -m_meshRotationSpeed * Time.deltaTime, 0.0f);
            }
        }
    }
    
    #endregion // Public.

    #region --- Private ---

    #endregion // Private.
}
