using UnityEngine;
using System.Collections.Generic;

public class YRCamerasController : YRScreenControllerInterface
{
    protected string __selectedItem = string.Empty;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="_app">Journey App reference.</param>
    /// <param name="_uiCtrl">Journey UI Controller reference.</param>
    public YRCamerasController(YRJourneyApp _app, YRUIController _uiCtrl) : base(_app, _uiCtrl)
    {

    }





    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    /// <summary>
    /// Get a typed view reference.
    /// </summary>
    /// <returns>Typed view reference.</returns>
    protected YRCamerasView getView()
    {
        return __view as YRCamerasView;
    }

    //----------------------------------------------------------
    // YRIScreenController IMPLEMENTATION
    //----------------------------------------------------------
    /// <summary>
    /// Get the screen name.
    /// </summary>
    /// <returns></returns>
    public override string getScreenName()
    {
        return "cameras";
    }

    /// <summary>
    /// Open the specified screen and optionally provide parameters.
    /// </summary>
    /// <param name="_params">Parameters for initializing the screen. Pass <c>null</c> if you don't need it.</param>
    public override void open(Dictionary<string, object> _params = null)
    {
        string item = (_params == null || !_params.ContainsKey("item")) ? string.Empty : _params["item"] as string;

        // Populate list with camera
        show();
        string firstCode = initList();

        if (item == string.Empty)
        {
            // Check is last selected item...
            if (__selectedItem != string.Empty)
            {
                item = __selectedItem;
            }
            else
            {
                // ... or select first item of list
                item = firstCode;
            }
        }

        // Select item
        selectItem(item);

        __app.uiScreenOpen("cameras", -1);
    }

    /// <summary>
    /// Populate list
    /// </summary>
    /// <returns> First item of list</returns>
    protected string initList()
    {
        // Get camera pck items
        List<ISSurfEngineCamera> cameraPck = __app.getCamerasList();
        // Get status item (locked, unlocked, current)
        List<bool> cameraPckStatus = __app.getCamerasListStatus(cameraPck);

        // Populate list
        getView().initList(cameraPck, cameraPckStatus);

        return cameraPck[0].getCode();
    }

    /// <summary>
    /// Set informations about the specified item and update UI accordingly.
    /// </summary>
    /// <param name="_code">Unique identifier of the item.</param>
    protected void selectItem(string _code)
    {
        string subTitle = string.Empty;
        ISSurfEngineCamera itemCamera = __app.getCamera(_code);

        if (itemCamera != null)
        {
            __selectedItem = _code;

            // Update list item selection status
            getView().selectInList(__selectedItem);

            // Change displayed item
            ISImgTilesItem item = __app.getImgTile("cameras", itemCamera.getImage());
            getView().setItemInfos(item, "Cameras"); 

            // Show status to unlocked/locked + price
            bool isUnlocked = __app.isCameraUnlocked(__selectedItem);
            int price = __app.getCameraPrice(__selectedItem);
            getView().setItemUnlock(isUnlocked, price);
        }

        // Change top bar sub title
        __uiCtrl.setTopBarSubTitle(subTitle);
    }

    //----------------------------------------------------------
    // YRCameras METHODS
    //----------------------------------------------------------
    /// <summary>
    /// The user select an item in the list
    /// </summary>
    /// <param name="_code">Item selected.</param>
    public void onItemSelected(string _code)
    {
        if (_code != __selectedItem)
        {
            __uiCtrl.sound_menu_click();

            selectItem(_code);
        }
    }

    /// <summary>
    /// The user unlock an item
    /// </summary>
    public void onBuy()
    {
        __uiCtrl.sound_menu_selection2();

        // Buy item
        int retCode = __app.buyCamera(__selectedItem);
        if (retCode == 0)
        {
            // Update list items infos
            initList();

            // Update item infos
            selectItem(__selectedItem);
        }
    }
}
