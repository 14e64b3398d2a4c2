/*
 * Applies a rider configuration to the rider model. Equip reads the body, board, fins, T-shirt and
 * boardshort choices and passes each to a Select method. Those methods swap textures on material
 * lists assigned in the inspector, swap meshes on the board and fin filters, and toggle the
 * clothing objects. Textures are fetched by name from YRLauncher.GetRiderTexture, and meshes come
 * from the YRTempMeshNameMapper singleton, with assigned defaults for unknown types. The body and
 * boardshort methods change each other's state, so the order of calls decides the final look.
 */
using UnityEngine;
using System.Collections.Generic;
/*========================================================================================*/
public class YRRiderOutfitHandler : MonoBehaviour
{
    public GameObject tshirtGO;
    public GameObject boardshortGO;

    public MeshFilter   boardMeshFilter;
    public Mesh         boardDefaultMesh;
    public MeshFilter   leftFinsMeshFilter;
    public Mesh         leftFinsDefaultMesh;
    public MeshFilter   rightFinsMeshFilter;
    public Mesh         rightFinsDefaultMesh;

    public List<Material> bodyMats;
    public List<Material> hairMats;
    public List<Material> boardMats;
    public List<Material> finsMats;
    public List<Material> tshirtMats;
    public List<Material> boardshortMats;

    public Texture2D defaultBodyTex;

    private Dictionary<string, Mesh> meshes;

    /*========================================================================================*/
    ///////////////
    /// Unity public
    private void Awake()
    {
        // Lists left unassigned in the inspector become empty, so the Select loops do nothing
        // instead of failing.
        if (bodyMats == null)
        {
            bodyMats = new List<Material>();
        }
        if (hairMats == null)
        {
            hairMats = new List<Material>();
        }
        if (boardMats == null)
        {
            boardMats = new List<Material>();
        }
        if (finsMats == null)
        {
            finsMats = new List<Material>();
        }
        if (tshirtMats == null)
        {
            tshirtMats = new List<Material>();
        }
        if (boardshortMats == null)
        {
            boardshortMats = new List<Material>();
        }

        if (meshes == null)
        {
            meshes = new Dictionary<string, Mesh>();
        }
    }

    public void Equip(YRRiderConfiguration _outfit)
    {
        if (null == _outfit)
            return;

        // Body
        SelectBody(_outfit.GetBodyTex());
        
        // Board & fins
        SelectBoard(_outfit.GetBoardType(), _outfit.GetBoardTex());
        SelectFins(_outfit.GetFinsType(), _outfit.GetFinsTex());
        if (_outfit.IsTShirtEquipped())
        {
            SelectShirt(_outfit.GetTShirtTex());
            ShowShirt();
        }
        else
        {
            HideShirt();
        }

        // SelectBody has already hidden the boardshort, so it stays hidden unless equipped here;
        // when it is equipped, SelectBoardshort resets the body materials to defaultBodyTex,
        // replacing the outfit's body texture.
        if (_outfit.IsBoardshortEquipped())
        {
            SelectBoardshort(_outfit.GetBoardshortTex());
            ShowBoardshort();
        }
        else
        {
            HideBoardshort();
        }
    }

    /*========================================================================================*/
    public void SelectBody(string bodyTex)
    {
        foreach (Material mat in bodyMats)
        {
            mat.mainTexture = YRLauncher.GetRiderTexture(bodyTex);
        }
        // Selecting a body hides the boardshort, so a boardshort chosen before this call ends up
        // hidden.
        HideBoardshort();
    }

    public void ShowDefaultBody()
    {
        foreach (Material mat in bodyMats)
        {
            mat.mainTexture = defaultBodyTex;
        }
    }

    public void SelectShirt(string shirtTex)
    {
        ShowShirt();
        foreach (Material mat in tshirtMats)
        {
            mat.mainTexture = YRLauncher.GetRiderTexture(shirtTex);
        }
    }

    public void ShowShirt()
    {
        tshirtGO.SetActive(true);
    }

    public void HideShirt()
    {
        tshirtGO.SetActive(false);
    }

    public void SelectBoardshort(string boardshortTex)
    {
        // Resets the body texture first, so a body texture chosen earlier is lost once a
        // boardshort is selected.
        ShowDefaultBody();
        ShowBoardshort();
        foreach (Material mat in boardshortMats)
        {
            mat.mainTexture = YRLauncher.GetRiderTexture(boardshortTex);
        }
    }

    public void ShowBoardshort()
    {
        boardshortGO.SetActive(true);
    }

    public void HideBoardshort()
    {
        boardshortGO.SetActive(false);
    }

    public void SelectBoard(string boardType, string boardTex)
    {
        // A type unknown to the mapper, or mapped to an unassigned mesh, comes back null and falls
        // back to boardDefaultMesh.
        Mesh boardMesh = YRTempMeshNameMapper.Instance.GetMesh(boardType);
        if (boardMesh != null)
        {
            boardMeshFilter.mesh = boardMesh;
        }
        else
        {
            boardMeshFilter.mesh = boardDefaultMesh;
        }
        

        foreach (Material mat in boardMats)
        {
            mat.mainTexture = YRLauncher.GetRiderTexture(boardTex);
        }
        
    }

    public void SelectFins(string finsType, string finsTex)
    {
        // Fin meshes are keyed per side: type "delta_shape" looks up "delta_shape_L" here and
        // "delta_shape_R" below, and each side falls back to its own default mesh.
        Mesh finsMesh = YRTempMeshNameMapper.Instance.GetMesh(finsType + "_L"); 
        if (finsMesh != null)
        {
            leftFinsMeshFilter.mesh = finsMesh;
        }
        else
        {
            leftFinsMeshFilter.mesh = leftFinsDefaultMesh;
        }
        

        finsMesh = YRTempMeshNameMapper.Instance.GetMesh(finsType + "_R"); 
        if (finsMesh != null)
        {
            rightFinsMeshFilter.mesh = finsMesh;
        }
        else
        {
            rightFinsMeshFilter.mesh = rightFinsDefaultMesh;
        }
        
        // The same texture is applied to the fin materials of both sides.
        foreach (Material mat in finsMats)
        {
            mat.mainTexture = YRLauncher.GetRiderTexture(finsTex);
        }
    }
}
