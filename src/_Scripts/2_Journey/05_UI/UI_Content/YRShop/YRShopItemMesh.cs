/*
 * Sends one item description (type, sub-type, texture name) to every YRRiderMeshObject below this
 * object, inactive ones included. Those objects are gathered once in Awake, so init must come
 * after Awake.
 */
using UnityEngine;

public class YRShopItemMesh : MonoBehaviour
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    // References
    protected YRRiderMeshObject[] __objects;


    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    private void Awake()
    {
        __objects = GetComponentsInChildren<YRRiderMeshObject>(true);
    }

    public void init(string _type, string _subType, string _textureName)
    {
        for (int i = 0; i < __objects.Length; i++)
        {
            __objects[i].init(_type, _subType, _textureName);
        }
    }

}
