/*
 * Maps board and fin type names to meshes assigned on a ScriptableObject asset loaded from
 * Resources, with a fallback instance when the asset is absent. Every read of Instance rebuilds
 * the name table from the mesh fields. GetMesh answers lookups and returns null for unknown names.
 */
using UnityEngine;
using System.Collections.Generic;
/*========================================================================================*/
[System.Serializable]
public class YRTempMeshNameMapper : ScriptableObject
{
    public Dictionary<string, Mesh>     TypeMeshName;

    public Mesh bodyboard_crescent_tail;
    public Mesh bodyboard_bat_tail;

    public Mesh bodyboard_fins_delta_shape_left;
    public Mesh bodyboard_fins_msviper_shape_left;
    public Mesh bodyboard_fins_ally_shape_left;
    public Mesh bodyboard_fins_delta_shape_right;
    public Mesh bodyboard_fins_msviper_shape_right;
    public Mesh bodyboard_fins_ally_shape_right;
    
    /*========================================================================================*/
    ///////////////
    /// Singleton
    protected static YRTempMeshNameMapper instance = null;

    public static YRTempMeshNameMapper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = LoadMeshNameMapperFromAssets();
            }
            // The dictionary is rebuilt on every access; the Populate methods use Add, which
            // throws on a repeated key, so refilling without this fresh dictionary would fail.
            instance.InitMeshNameMapper();
            return instance;
        }
    }

    public static YRTempMeshNameMapper LoadMeshNameMapperFromAssets()
    {
        YRTempMeshNameMapper instance = Resources.Load("Shop/CustomMeshNameMapper") as YRTempMeshNameMapper;
        if (instance == null)
        {
            instance = new YRTempMeshNameMapper();
        }

        return instance;
    }
    /*========================================================================================*/
    ///////////////
    /// Unity publics
    public void InitMeshNameMapper()
    {
        TypeMeshName = new Dictionary<string, Mesh>();

        PopulateBoards();
        PopulateFins();
    }

    public void PopulateBoards()
    {
        TypeMeshName.Add("crescent_tail", bodyboard_crescent_tail);
        TypeMeshName.Add("bat_tail", bodyboard_bat_tail);        
    }

    public void PopulateFins()
    {
        // Fin keys end in _L and _R to match the names that YRRiderOutfitHandler.SelectFins
        // builds.
        TypeMeshName.Add("delta_shape_L", bodyboard_fins_delta_shape_left);
        TypeMeshName.Add("msviper_shape_L", bodyboard_fins_msviper_shape_left);
        TypeMeshName.Add("ally_shape_L", bodyboard_fins_ally_shape_left);

        TypeMeshName.Add("delta_shape_R", bodyboard_fins_delta_shape_right);
        TypeMeshName.Add("msviper_shape_R", bodyboard_fins_msviper_shape_right);
        TypeMeshName.Add("ally_shape_R", bodyboard_fins_ally_shape_right);        
    }

    /// <summary>
    /// Returns null both for unknown names and for names whose mesh field was never assigned;
    /// callers treat null as "use the default mesh".
    /// </summary>
    public Mesh GetMesh(string name)
    {
        if (TypeMeshName.ContainsKey(name))
        {
            return TypeMeshName[name];
        }
        return null;
    }
}
