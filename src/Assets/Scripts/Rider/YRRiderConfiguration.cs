/*
 * Keeps one equipped product per product type, as a sub type and product id pair, and turns it to
 * and from a bracketed string for saving and syncing. merge folds a remote string in with local
 * entries winning, and the getters read the pairs to pick textures, boardshort and the other
 * wetsuit sub types sharing the one wetsuit slot.
 */
using System.Collections.Generic;

//! The rider's outfit: for each product type (bodyboard, bodyboard_fins, tshirt, wetsuit) the equipped sub type and product id (its texture)
public class YRRiderConfiguration
{
	public const string TYPE_BOARD		= "bodyboard";
	public const string TYPE_FINS		= "bodyboard_fins";
	public const string TYPE_TSHIRT		= "tshirt";
	public const string TYPE_WETSUIT	= "wetsuit";
	public const string SUBTYPE_TSHIRT		= "tshirt";
	public const string SUBTYPE_BOARDSHORT	= "boardshort";
	public const string DEFAULT_BODY_TEX	= "rider_body_skin";

	//! type -> { sub type, product id }
	protected Dictionary<string, List<string>> __products = new Dictionary<string, List<string>>();

	public void reset()
	{
		__products.Clear();
	}

	//! "type[subtype,id]type2[subtype2,id2]"
	public string export()
	{
		return ISString.Serialize(__products, ']', '[', ',');
	}

	public void import(string _data)
	{
		// Replaces the whole dictionary, so nothing held before the import remains.
		__products = ISString.DeserializeDictionaryOfList(_data, ']', '[', ',');
	}

	//! keeps the local products, takes the remote ones for the types not equipped here
	public string merge(string _remoteData)
	{
		foreach (KeyValuePair<string, List<string>> kv in ISString.DeserializeDictionaryOfList(_remoteData, ']', '[', ','))
		{
			// A type present locally is never overwritten, e.g. local {bodyboard} and remote
			// {bodyboard, tshirt} keeps the local board and adds the remote tshirt.
			if (!__products.ContainsKey(kv.Key)) __products.Add(kv.Key, kv.Value);
		}
		return export();
	}

	/// <summary>
	/// Rebuilds this configuration from the other's export string.
	/// </summary>
	public void copy(YRRiderConfiguration _other)
	{
		import(_other.export());
	}

	public void SetProductIDForProductType(string _type, string _subType, string _productId)
	{
		// Replaces any earlier product of that type, so a type holds one product at a time.
		__products[_type] = new List<string> { _subType, _productId };
	}

	public void TakeOffProduct(string _type, string _subType)
	{
		// Removes only when that sub type is the one worn, so taking off a boardshort leaves a
		// full wetsuit on.
		if (isSubtypeObjectSelected(_type, _subType)) __products.Remove(_type);
	}

	public bool IsProductEquipped(string _productId)
	{
		foreach (List<string> p in __products.Values)
		{
			// Index 1 is the product id, matched across every type.
			if (p[1] == _productId) return true;
		}
		return false;
	}

	public bool isSubtypeObjectSelected(string _type, string _subType)
	{
		return getSubType(_type) == _subType;
	}

	public string getSelectedTextureForObject(string _type)
	{
		return __products.ContainsKey(_type) ? __products[_type][1] : string.Empty;
	}

	protected string getSubType(string _type)
	{
		// Index 0 is the sub type; an absent type gives an empty string, as
		// getSelectedTextureForObject does.
		return __products.ContainsKey(_type) ? __products[_type][0] : string.Empty;
	}

	public string GetBoardType() { return getSubType(TYPE_BOARD); }
	public string GetBoardTex() { return getSelectedTextureForObject(TYPE_BOARD); }
	public string GetFinsType() { return getSubType(TYPE_FINS); }
	public string GetFinsTex() { return getSelectedTextureForObject(TYPE_FINS); }

	public bool IsTShirtEquipped() { return __products.ContainsKey(TYPE_TSHIRT); }
	public string GetTShirtTex() { return getSelectedTextureForObject(TYPE_TSHIRT); }

	public bool IsBoardshortEquipped() { return isSubtypeObjectSelected(TYPE_WETSUIT, SUBTYPE_BOARDSHORT); }
	public string GetBoardshortTex() { return IsBoardshortEquipped() ? getSelectedTextureForObject(TYPE_WETSUIT) : string.Empty; }

	//! any other wetsuit sub type (full suit, springsuit...) textures the body
	public bool IsWetsuitEquipped() { return __products.ContainsKey(TYPE_WETSUIT) && !IsBoardshortEquipped(); }
	/// <summary>
	/// Falls back to the bare skin texture when no wetsuit is on, including when a boardshort fills
	/// the wetsuit slot.
	/// </summary>
	public string GetBodyTex() { return IsWetsuitEquipped() ? getSelectedTextureForObject(TYPE_WETSUIT) : DEFAULT_BODY_TEX; }
}
