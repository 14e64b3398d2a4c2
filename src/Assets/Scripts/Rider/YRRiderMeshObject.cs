using System.Collections.Generic;
using UnityEngine;

public class YRRiderMeshObject : MonoBehaviour
{
    public string m_type; 
    public string m_subType;

    protected List<MeshRenderer> __meshs;

    private void Awake() 
    {
        // Init item list
        __meshs = new List<MeshRenderer>();
        
        // Get all sub meshs if any
        foreach (Transform child in transform) 
        {
            MeshRenderer childMesh = child.GetComponent<MeshRenderer>();
            if (childMesh != null)
            {
                __meshs.Add(childMesh);
            }
        }
    }

    public void init(YRRiderConfiguration _outfit)
    {
        if (null == _outfit) return;

        bool keepItem = _outfit.isSubtypeObjectSelected(m_type, m_subType);

        // Disable if not selected
        gameObject.SetActive(keepItem);
        
        // Change texture if selected
        if (keepItem)
        {
            string selectedTex = _outfit.getSelectedTextureForObject(m_type);
            Texture2D newTex = (Texture2D)YRLauncher.GetRiderTexture(selectedTex);
            for (int i = 0; i < __meshs.Count; ++i)
            {
                __meshs[i].material.mainTexture = newTex;
            }
        }
    }

    //! the shop's item: kept when it is of that type and sub type, with that texture
    public void init(string _type, string _subType, string _textureName)
    {
        YRRiderConfiguration item = new YRRiderConfiguration();
        item.SetProductIDForProductType(_type, _subType, _textureName);
        init(item);
    }
}
