/*
 * Loads textures from Resources for the skybox and the rider's parts and keeps one cached texture
 * per slot id. getSkyboxTexture and getRiderTexture build a path from the base paths given to the
 * constructor and pass it to loadTexture. loadTexture reuses a cached texture only when that
 * slot's stored path is unchanged; otherwise it loads the texture and overwrites the slot.
 * deleteCache empties both dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRTextureMgr 
{
	/// <summary>
	/// Slot ids used as cache keys; each slot holds one texture at a time.
	/// </summary>
	public const string	EMPLACEMENT_SKY					= "ingame_skybox";
	
	public const string	EMPLACEMENT_RIDER_SKIN			= "rider_body_skin";
	public const string	EMPLACEMENT_RIDER_EYES_WHITE	= "rider_body_eyes_white";
	public const string	EMPLACEMENT_RIDER_EYES_COLOR	= "rider_body_eyes_color";
	public const string	EMPLACEMENT_RIDER_FACIAL_HAIR	= "rider_body_facial_hair";
	public const string	EMPLACEMENT_RIDER_SUNSCREEN		= "rider_body_sunscreen";
	public const string	EMPLACEMENT_RIDER_HAIR			= "rider_body_hair";
	public const string	EMPLACEMENT_RIDER_BOOTIES		= "rider_body_booties";
	public const string	EMPLACEMENT_RIDER_WETSUIT		= "rider_body_wetsuit";
	public const string	EMPLACEMENT_RIDER_BOARD			= "rider_board";
	public const string	EMPLACEMENT_RIDER_FINS			= "rider_fins";
	public const string	EMPLACEMENT_RIDER_TSHIRT		= "rider_tshirt";
	public const string	EMPLACEMENT_RIDER_BOARDSHORT	= "rider_boardshort";
	
	public const string	DEFAULT_SKY						= "sunrise_sunny_01";
	
	
	/// <summary>
	/// Both dictionaries are keyed by slot id: __texturesCodes holds the path last loaded into each
	/// slot and __textures holds the texture, and addTexture always updates both.
	/// </summary>
	protected Dictionary<string, string>	__texturesCodes;
	protected Dictionary<string, Texture>	__textures;
	
	protected string	__skyPath = string.Empty;
	protected string	__riderPath = string.Empty;
	
	
	public YRTextureMgr(string _riderPath, string _skyPath)
	{
		__riderPath = _riderPath;
		__skyPath = _skyPath;		
	
		__texturesCodes = new Dictionary<string, string>();
		__textures = new Dictionary<string, Texture>();
	}
	
	public void deleteCache()
	{
		__textures.Clear();
		__texturesCodes.Clear();
	}
	
	protected Texture findTexture(string _id, string _textureCode)
	{
		// A hit needs the same slot and the same path, so requesting a different path for a slot
		// is a miss and replaces the cached entry.
		if (__texturesCodes.ContainsKey(_id) && __texturesCodes[_id] == _textureCode)
		{
			return __textures[_id];			
		}
		
		return null;
	}
	
	protected void addTexture(string _id, string _textureCode, Texture _texture)
	{
		if (!__texturesCodes.ContainsKey(_id))
		{
			__texturesCodes.Add(_id, _textureCode);
			__textures.Add(_id, _texture);
		}
		else
		{
			__texturesCodes[_id] = _textureCode;
			__textures[_id] = _texture;
		}
	}
	
	protected Texture loadTexture(string _path, string _id = "")
	{
		if (string.IsNullOrEmpty(_path))
		{
			return null;
		}
		
		// Try in cache
		Texture tx = null;
		
		// With no slot id, the texture is loaded on every call and is never cached.
		if (!string.IsNullOrEmpty(_id))
		{		
			tx = findTexture(_id, _path);		
			if (tx != null)
				return tx;
		}
		
		// Load		
		tx =  Resources.Load<Texture>(_path);		
		// A failed load is still cached as null, and findTexture treats null as a miss, so the
		// next request tries Resources again.
		if (tx == null)
		{
			Debug.LogWarning("[YRTextureMgr] Can't find texture at '" + _path + "' for emplacement '" + _id + "'!");
		}		
		
		// Save in cache
		if (!string.IsNullOrEmpty(_id))
		{
			addTexture(_id, _path, tx);
		}
		
		return tx;		
	}


	public Texture getSkyboxTexture(string _skybox)
	{		
		// The lowercased name is appended directly to __skyPath, so the base path has to end with
		// its own separator.
		string path = __skyPath + _skybox.ToLower();
		
		return loadTexture(path, EMPLACEMENT_SKY);
	}
	
	public Texture2D getRiderTexture(string _textureName, string _type = "", string _emplacementId = "")
	{
		if (string.IsNullOrEmpty(_textureName))
			return null;
		
		// Use lowercase name for textures
		string textureName = _textureName.ToLower();
		// File extensions are stripped because Resources.Load takes paths without them; for
		// example, "Board_Red.PNG" becomes "board_red".
		textureName = textureName.Replace(".jpg", string.Empty);
		textureName = textureName.Replace(".png", string.Empty);
		 
		string sub = string.Empty; 
		// A non-empty _type adds a subfolder; for example, type "fins" gives the rider path +
		// "fins/" + the texture name.
		if (_type != string.Empty)
		{
			sub = _type + "/";
		}
		
		string path = __riderPath + sub + textureName;		
		// The as cast yields null when the loaded resource is not a Texture2D, and that case also
		// logs the error below.
		Texture2D tx = loadTexture(path, _emplacementId) as Texture2D;
		
		if (tx == null)
		{
			Debug.LogError("can't load texture:" + path + " - " + _emplacementId);
		}
				
		return tx;
	}
}
