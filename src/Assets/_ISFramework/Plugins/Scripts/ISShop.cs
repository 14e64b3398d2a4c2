/*
 * Shop plugin registered under the names "shop" and "sp". It creates an ISShopModel that holds the
 * catalog and an ISShopUser that keeps no data, and its public queries pass straight through to
 * the model.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class ISShop : ISPluginInterface 
{
    public const string PLUGIN_NAME = "shop";
    public const string PLUGIN_SHORT_NAME = "sp";

	// Init
	public ISShop():base()
	{
        UnityEngine.Debug.Log("[ISShop] creation");
	}

    protected ISShopModel getModel()
    {
        // The as cast yields null if the model is not an ISShopModel, and the forwarding methods
        // below would then throw.
        return (__model as ISShopModel);
    }

    // inherited protected methods
    public override string getName() { return PLUGIN_NAME; }
    public override string getShortName() { return PLUGIN_SHORT_NAME; }
    protected override void createModel() { __model = new ISShopModel(); }
    protected override void createUser() { __user = new ISShopUser(this); }

    /// <summary>
    /// Items come back in the model's dictionary order unless _sort is true.
    /// </summary>
    public List<ISShopItem> getItemsFromCategory(string _category, bool _sort = false)
    {
        return getModel().getItemsFromCategory(_category, _sort);
    }

    public List<string> getItemsCodeFromCategory(string _category)
    {
        return getModel().getItemsCodeFromCategory(_category);
    }

    public ISShopItem getShopItem(string _itemId)
    {
        return getModel().getShopItem(_itemId);
    }
}
