/*
 * Drives the shop screen, keeping a preview copy of the rider's configuration apart from the one
 * the app stores. Opening or switching category rebuilds the item list in three groups: special
 * offers, buyable items, then owned items. A second list of unlock entries stays aligned with it
 * by index. The view receives both lists and the first item is selected. Selecting an item applies
 * it to the preview and sets the action buttons from ownership and use. Equip, buy and take-off
 * call the app, then rebuild the preview from the stored configuration and reselect the item.
 * setView must run before open, since every path uses the view.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/*
 * Controller for the Shop screen
 */
public class YRShopController
{
    protected YRJourneyApp __app;
    protected YRUIController __uiCtrl;
    protected YRShopView __view;

    protected string __currentCategory = string.Empty;
    protected string __currentItem = string.Empty;

    /// <summary>
    /// Preview only: resetCustomization overwrites it from the app's stored configuration,
    /// discarding any item tried on since.
    /// </summary>
    protected YRRiderConfiguration __customization;

    public YRShopController(YRJourneyApp _app, YRUIController _uiCtrl)
    {
        __app = _app;
        __uiCtrl = _uiCtrl;
        __customization = new YRRiderConfiguration();
    }

    public void setView(YRShopView _view)
    {
        __view = _view;
        // Hands the view a back reference so its events can reach the on* handlers.
        __view.init(this);
    }

    /*
     * Open the screen and show the first category
     */
    public void open(String _category = "")
    {
        __view.showScreen();

        //reset __customization
        resetCustomization();

        // An empty argument reuses the last category, or falls back to "bodyboard" on first open;
        // e.g. open() after browsing "tshirt" reopens "tshirt".
        if (_category == string.Empty)
        {
            if (__currentCategory != string.Empty)
            {
                _category = __currentCategory;
            }
            else
            {
                _category = "bodyboard";
            }
        }

        selectCategory(_category);

        manageTutorial();
        updateSpecial();
    }

    #region Events
    protected void updateSpecial()
    {
        updateSpecialCategory("bodyboard");
        updateSpecialCategory("wetsuit");
        updateSpecialCategory("bodyboard_fins");
        updateSpecialCategory("tshirt");
    }

    /// <summary>
    /// Computed per category so the view can flag each category separately from the one currently
    /// shown.
    /// </summary>
    protected void updateSpecialCategory(string _category)
    {
        List<string> categories = __app.getShopItemsCodeFromCategory(_category);
        bool special = __app.isSpecialOnShopItems(categories);

        __view.showSpecial(_category, special);
    }

    #endregion

    #region Customization
    protected void resetCustomization()
    {
        __customization.copy(__app.getRiderConfiguration());
        updateCustomization();
    }
    #endregion

    /*
     * Display the list of items for this category
     */
    public void selectCategory(string _category)
    {
        __currentCategory = _category;
        AnalyticsManager.Instance.NavQuiverType(_category);
        List<ISShopItem> items = __app.getShopItemsFromCategory(__currentCategory, true);
        List<ISShopItem> specialItems = new List<ISShopItem>();
        List<ISShopItem> availableItems = new List<ISShopItem>();
        List<ISShopItem> ownedItems = new List<ISShopItem>();
        // Each unlock list is index-aligned with its item list; owned items get a null entry so
        // the merged lists still line up.
        List<ISPermissionItem> itemSpecialUnlocks = new List<ISPermissionItem>();
        List<ISPermissionItem> itemAvailableUnlocks = new List<ISPermissionItem>();
        List<ISPermissionItem> itemOwnedUnlocks = new List<ISPermissionItem>();
        DateTime currentDateTime = GameConfig.Now();
        for (int i = 0; i < items.Count; i++)
        {
            string code = items[i].getCode();
            bool owns = __app.isUserOwnsItem("shopitem", code);
            if (owns)
            {//Owned
                ownedItems.Add(items[i]);
                itemOwnedUnlocks.Add(null);
            }
            else
            {
                ISPermissionItem unlockInfos = __app.findItemUnlockInfos("shopitem", code);
                // A non-owned item with no unlock entry, or one the user cannot access, is left
                // out of every list and never shown.
                if (unlockInfos != null)
                {
                    bool canShow = false;

                    canShow =__app.userCanAccessItem(unlockInfos);

                    if (canShow)
                    {
                        // Evaluated at the time taken once before the loop, so all items are
                        // judged against the same moment.
                        if (unlockInfos.getSpecial(currentDateTime) != 0)//In special event
                        {//Special
                            specialItems.Add(items[i]);
                            itemSpecialUnlocks.Add(unlockInfos as ISPermissionItem);
                        }
                        else
                        {//Available for buying
                            availableItems.Add(items[i]);
                            itemAvailableUnlocks.Add(unlockInfos as ISPermissionItem);
                        }
                    }
                }
            }
        }
        // Final order is special, available, owned; e.g. 2 special, 3 available and 1 owned give 6
        // entries with the owned item at index 5 and a null unlock entry there.
        int nbItemsGlobalCount = specialItems.Count + availableItems.Count + ownedItems.Count;
        List<ISShopItem> sortedItems = new List<ISShopItem>(nbItemsGlobalCount);
        List<ISPermissionItem> sortedItemUnlockInfosItems = new List<ISPermissionItem>(nbItemsGlobalCount);
        sortedItems.AddRange(specialItems);
        sortedItemUnlockInfosItems.AddRange(itemSpecialUnlocks);
        sortedItems.AddRange(availableItems);
        sortedItemUnlockInfosItems.AddRange(itemAvailableUnlocks);
        sortedItems.AddRange(ownedItems);
        sortedItemUnlockInfosItems.AddRange(itemOwnedUnlocks);

        //updates view infos
        __view.setCategory(__currentCategory, nbItemsGlobalCount);

        // Read from the app's stored configuration, not the preview, so the marker shows what is
        // actually worn.
        string equippedItem = GetEquippedItemForCategory(__currentCategory, __app.getRiderConfiguration());

        __view.updateList(sortedItems, sortedItemUnlockInfosItems, equippedItem);

        // select first item
        resetCustomization();
        // With an empty category nothing is selected and __currentItem keeps its previous value.
        if (sortedItems.Count > 0)
        {
            string code2 = sortedItems[0].getCode();
            selectItem(code2);
        }
    }

    /// <summary>
    /// Returns the code of what is worn for a category, or empty when nothing is worn or the
    /// category is not matched. For "wetsuit" a wetsuit takes priority, then a boardshort.
    /// </summary>
    protected static string GetEquippedItemForCategory(string _category, YRRiderConfiguration _config)
    {
        switch (_category)
        {
            case "bodyboard":
                return _config.GetBoardTex();

            case "bodyboard_fins":
                return _config.GetFinsTex();

            case "tshirt":
                return _config.IsTShirtEquipped()
                    ? _config.GetTShirtTex()
                    : string.Empty;

            case "wetsuit":
                return _config.IsWetsuitEquipped()
                    ? _config.GetBodyTex()
                    : _config.IsBoardshortEquipped()
                        ? _config.GetBoardshortTex()
                        : string.Empty;

            default:
                return string.Empty;
        }
    }

    /*
     * Display information for this item
     */
    protected void selectItem(string _itemId)
    {
        AnalyticsManager.Instance.NavQuiverItem(_itemId);
        ISShopItem item = __app.getShopItem(_itemId);
        // An unknown id returns before any state changes, leaving the previous item selected.
        if (item == null) return;
        
        __currentItem = _itemId;
        __view.selectInList(__currentItem);

        // Changes only the preview; nothing is saved until equip.
        __customization.SetProductIDForProductType(item.getType(), item.getSubType(), __currentItem);
        updateCustomization();

        //manage buttons
        bool owns = false;
        bool used = false;
        bool canBeRemoved = false;

        // Each flag depends on the one before: used is checked only for owned items, and removal
        // only for used ones.
        owns = __app.isUserOwnsItem("shopitem", __currentItem);
        if (owns)
        {
            used = __app.isShopItemUsed(__currentItem);

            if (used)
            {
                canBeRemoved = CanTakeoffItemOfCategory(__currentCategory);
            }
        }

        // Kept for onGetIt; the "get it" action is offered only when the URL is non-empty.
        __itemURL = item.getURL();
        bool canGetIt = !string.IsNullOrEmpty(__itemURL);
        __view.setActions(owns, used, canBeRemoved, canGetIt);
    }

    /// <summary>
    /// Only "tshirt" items can be taken off; every other category returns false.
    /// </summary>
    public static bool CanTakeoffItemOfCategory(string _category)
    {
        switch (_category)
        {
            case "tshirt":
                return true;
            default:
                return false;
        }
    }

    #region View
    public void updateCustomization()
    {
        __view.updateCustomization(__customization);
    }
    #endregion

    #region Tut
    protected void manageTutorial()
    {
        TutorialManager.StartTutorialSequence("shop_welcome");
    }
    #endregion

    public void hide()
    {
        __view.hideScreen();
    }

    #region Events
    public void onItemSelected(string _itemId)
    {
        SoundManager.Instance.Play(SoundManager.Instance.SimpleButtonDefaultSound);
        selectItem(_itemId);
    }

    public void onCategoryClick(string _category)
    {
        SoundManager.Instance.Play(SoundManager.Instance.SimpleButtonDefaultSound);
        selectCategory(_category);
    }

    protected string __itemURL = string.Empty;
    public void onGetIt()
    {
        if (!string.IsNullOrEmpty(__itemURL))
        {
            ISUtils.OpenUrl(__itemURL);
            AnalyticsManager.Instance.ShopGetItClicked(__currentItem);
        }
    }

    public void onEquip()
    {
        // After the app changes the stored configuration, the preview is rebuilt from it and
        // selectItem recomputes the buttons for the new state.
        __app.equipShopItem(__currentItem);
        //update infos
        resetCustomization();
        //refresh display
        selectItem(__currentItem);
        
        __view.setEquippedItem(__currentItem);
    }

    public void onBuy()
    {
        __view.startLoading();
        // The buy button stays disabled while the purchase is pending and is re-enabled only on
        // failure.
        __view.activateBtnBuy(false);
        __app.buyShopItem(__currentItem, onBuy_callback);
    }

    public void onBuy_callback(int _ret = 0)
    {
        __view.stopLoading();
        // Zero means success and the item is equipped at once; any other value is a failure.
        if (_ret == 0)
        {
            //purchase success
            onEquip();
        }
        else
        {
            __view.activateBtnBuy(true);
        }
    }

    public void onTakeoff()
    {
        __app.takeoffShopItem(__currentItem);
        //update infos
        resetCustomization();
        //refresh display
        selectItem(__currentItem);

        // Nothing in this category is marked as worn after removal.
        __view.setEquippedItem(string.Empty);
    }

    public void onClose()
    {
        __uiCtrl.clickOnCloseShop();
    }
    #endregion
}
