/*
 * Unity helpers. Colours are built from hex text or from 0-255 channels: HexToColor parses each
 * channel pair and passes the values to ColorFromRGB, which scales each one to 0-1. The other
 * helpers read the device id and act on a GameObject and its children: they set the layer, destroy
 * the children, swap textures and instantiate a prefab under a parent.
 */
using UnityEngine;

public class ISUnityUtils
{
	//! "RRGGBB" or "RRGGBBAA", with or without '#'
	public static Color HexToColor(string _hex)
	{
		_hex = _hex.TrimStart('#');
		// Each pair is hex: "#FF8000" gives 255, 128, 0, and alpha is 255 when there are only six
		// digits. Fewer than six digits makes Substring throw.
		int a = _hex.Length >= 8 ? System.Convert.ToInt32(_hex.Substring(6, 2), 16) : 255;
		return ColorFromRGB(System.Convert.ToInt32(_hex.Substring(0, 2), 16), System.Convert.ToInt32(_hex.Substring(2, 2), 16), System.Convert.ToInt32(_hex.Substring(4, 2), 16), a);
	}

	public static Color ColorFromRGB(int _r, int _g, int _b, int _a = 255)
	{
		return new Color(_r / 255f, _g / 255f, _b / 255f, _a / 255f);
	}

	public static Color SetAlpha(Color _color, float _alpha)
	{
		_color.a = _alpha;
		return _color;
	}

	public static string GetDeviceID()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}

	public static void SetLayer(GameObject _go, int _layer, bool _recursive)
	{
		_go.layer = _layer;
		if (!_recursive) return;
		foreach (Transform child in _go.transform)
		{
			// Passing true keeps the recursion going, so the whole subtree is changed.
			SetLayer(child.gameObject, _layer, true);
		}
	}

	public static void DestroyChildren(GameObject _go)
	{
		foreach (Transform child in _go.transform)
		{
			// Unity's Object.Destroy acts at the end of the frame, so the children are still there
			// until then.
			Object.Destroy(child.gameObject);
		}
	}

	public static void SetTextureOnMesh(GameObject _go, Texture _texture)
	{
		if (_go == null) return;
		foreach (Renderer r in _go.GetComponentsInChildren<Renderer>(true))
		{
			// In Unity, r.material gives each renderer its own material instance, so the change
			// does not reach other objects that share the material. The true argument includes
			// inactive children.
			r.material.mainTexture = _texture;
		}
	}

	//! instantiates the prefab at the Resources path under the parent; null if there is none
	public static GameObject CreateGameObjectAndAdd(string _path, GameObject _parent)
	{
		GameObject prefab = Resources.Load(_path) as GameObject;
		if (prefab == null) return null;
		GameObject go = Object.Instantiate(prefab) as GameObject;
		// Setting parent keeps the world pose. _parent must not be null.
		go.transform.parent = _parent.transform;
		return go;
	}
}
