/*
 * Shop list entry for a bundle. After the shared base setup, each preview mesh slot is filled from
 * the bundle product at the same index, or hidden when that product is null. Every frame the slots
 * spin around their Y axis.
 */
using UnityEngine;
using UnityEngine.UI;

public class YRShopListItemBundle : YRShopListItemAbstract
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    // Inspector
    public YRShopItemMesh[] m_itemMeshs;
    public float m_meshRotationSpeed = 50.0f;

    //----------------------------------------------------------
    // YRShopListItemAbstract IMPLEMENTATION
    //----------------------------------------------------------
    // Initialize references
    public override void setItem(ISShopItem _item, ISPermissionItem _unlockInfos = null, bool _equipped = false)
    {
        base.setItem(_item, _unlockInfos, _equipped);

        // Precondition: _item must be an ISShopItem_Bundle, because the as-cast gives null for any
        // other type and the loop below calls into it.
        ISShopItem_Bundle item = _item as ISShopItem_Bundle;
        for (int i = 0; i < m_itemMeshs.Length; i++)
        {
            ISShopItem_Quiver proto = item.getProductAt(i);
            if (proto != null)
            {
                string type = proto.getType();
                string subType = proto.getSubType();
                string textureName = proto.getTexture();

                m_itemMeshs[i].init(type, subType, textureName);
                m_itemMeshs[i].gameObject.SetActive(true); 
            }
            else
            {
                m_itemMeshs[i].gameObject.SetActive(false);
            }
        }
    }

    //----------------------------------------------------------
    // GAME LOOP
    //----------------------------------------------------------
    public void Update()
    {
        for(int i = 0; i < m_itemMeshs.Length; i++)
        {
            if(m_itemMeshs[i] != null)
            {
                // The angle is negative and scaled by Time.deltaTime, so the default speed of 50
                // turns each mesh 50 degrees per second at any frame rate.
                m_itemMeshs[i].transform.Rotate(0, -m_meshRotationSpeed * Time.deltaTime, 0);
            }
        } 

    }
}
