/*
 * Loads assets through Unity Resources with an optional cache keyed by path, places prefab
 * instances under a parent, and builds dotted-line materials cached by type and code. The
 * constructor publishes itself as the static Instance, so the most recently constructed factory is
 * the one reached through it.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRMaterialFactory
{
	// ==============================================================
	// STATIC PROPERTIES
	// ==============================================================

	public const string MATERIAL_TYPE_REGION_DOT_LINE = "region_dot_line";

	public const string GAMEOBJECT_TABLE_DELIMITER = "Shop Delimiter";
	public const string GAMEOBJECT_TABLE_TRICK_ITEM = "Trick Item Prefab";
	public const string GAMEOBJECT_TABLE_SHOP_ITEM = "Shop Item Prefab";

	public const string PATH_TRICK_IMG = "Textures/Tricks";

	public const string PATH_SHOP_IMG = "Shop/Textures";
	public const string PATH_SHOP_BRAND_IMG = "Shop/brands";
	public const string PATH_SHOP_PREFAB = "Shop/Prefabs";

	public static YRMaterialFactory Instance;

	// ==============================================================
	// PUBLIC METHODS
	// ==============================================================

	public YRMaterialFactory()
	{
		Instance = this;
		__materials = new Dictionary<string, Material>();
		__resources = new Dictionary<string, Object>();
	}

	public Object getResource(string _path, bool _saveForFutureUse = false)
	{
		// A cached entry is returned even when _saveForFutureUse is false. Otherwise the asset is
		// cached only if it was found and caching was asked for, so a missing path is loaded again
		// on every call.
		if (__resources.ContainsKey(_path))
			return __resources[_path];
		
		Object go = Resources.Load(_path);
		if (go != null && _saveForFutureUse)
		{
			__resources.Add(_path, go);
		}

		return go;
	}

	public UIAtlas findAtlas(string _name)
	{
		// Forces a full garbage collection before loading. The loaded object is cached, and null
		// is returned if it is missing or is not a GameObject.
		System.GC.Collect();
		Object go = getResource(_name, true) as GameObject;
		if (go != null)
			return (go as GameObject).GetComponent<UIAtlas>();

		return null;
	}

	public GameObject getGameObject(string _code, bool _saveForFutureUse = false)
	{
		return getResource(_code, _saveForFutureUse) as GameObject;
	}

	public GameObject createGameObjectAndAdd(string _code, GameObject _parent, bool _saveForFutureUse = false, bool _useOriginPosition = false, bool _useOriginScale = false, bool _useOriginRot = false)
	{
		GameObject go = null;
		GameObject prefab = getGameObject(_code, _saveForFutureUse);
		if (prefab != null)
		{
			go = Object.Instantiate(prefab) as GameObject;
			if (go != null && _parent != null)
			{
				// The instance's local transform is saved before it is moved under the parent,
				// then reset to identity. Each _useOrigin flag restores one saved value
				// afterwards. With a null parent, the instance keeps its own transform and has no
				// parent.
				Vector3 localPosition = go.transform.localPosition, localScale = go.transform.localScale;
				Quaternion localRotation = go.transform.localRotation;

				Transform goTransform = go.transform;
                goTransform.parent = _parent.transform;
                goTransform.localPosition = Vector3.zero;
                goTransform.localRotation = Quaternion.identity;
                goTransform.localScale = Vector3.one;
                
				ISUnityUtils.SetLayer(go, _parent.layer, true);

				if (_useOriginPosition)
                    goTransform.localPosition = localPosition;
				if (_useOriginScale)
                    goTransform.localScale = localScale;
				if (_useOriginRot)
                    goTransform.localRotation = localRotation;
            }
		}
		else
		{
			Debug.LogError("[createGameObjectAndAdd] Can't find prefab: " + _code);
		}
		return go;
	}
	
	public Texture getTexture(string _path, string _name)
    {
        string path = _path + '/' + _name;
        // Resources paths carry no file extension, so ".jpg" and ".png" are removed wherever they
        // appear. For example, ("Textures/Tricks", "a.png") loads "Textures/Tricks/a".
        path = path.Replace(".jpg", string.Empty);
        path = path.Replace(".png", string.Empty);
        return Resources.Load(path, typeof(Texture2D)) as Texture;
    }

	public Material getMaterial(string _type, string _code, string _param1 = "", string _param2 = "")
	{
		// Cached by type and code only, so a later call with the same code but a different _param1
		// returns the first material. Only the region dot line type is built, and int.Parse throws
		// on non-numeric _param1. Other types return null and are not cached.
		string uniqCode = createCode(_type, _code);
		Material mat = findMaterial(uniqCode);
		if (mat == null)
		{
			switch (_type)
			{
				case MATERIAL_TYPE_REGION_DOT_LINE: mat = createMaterial_RegionDotLine(int.Parse(_param1)); break;
			}
			if (mat != null)
			{
				__materials.Add(uniqCode, mat);
			}
		}
		return mat;
	}

	public static string PathToShopPrefab(string _type, string _subType)
	{
		return PATH_SHOP_PREFAB + '/' + _type + '/' + _subType;
	}

	// ==============================================================
	// PROTECTED METHODS
	// ==============================================================

	protected Material createMaterial_RegionDotLine(int _nbDots)
	{
		Material refMat = getResource("Interface/DashedLine/DotLineMat") as Material;
		Texture2D refDot = getResource("Interface/DashedLine/Dot") as Texture2D;

		Material newMat = new Material(refMat);
		newMat.name = refMat.name + _nbDots.ToString();
		newMat.mainTexture = refDot;
		newMat.mainTextureScale = new Vector2((float)_nbDots, 1.0f);

		return newMat;
	}

	protected Material findMaterial(string _uniqCode)
	{
		if (__materials.ContainsKey(_uniqCode))
			return __materials[_uniqCode];

		return null;
	}

	protected string createCode(string _type, string _code)
	{
		// For example, type "region_dot_line" and code "a" give "region_dot_line_a".
		return _type + '_' + _code;
	}

	// ==============================================================
	// PROTECTED VARS
	// ==============================================================

	protected Dictionary<string, Material> __materials;
	protected Dictionary<string, Object> __resources;

}
