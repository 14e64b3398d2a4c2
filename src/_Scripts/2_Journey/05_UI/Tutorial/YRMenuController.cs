using UnityEngine;

public class YRMenuController 
{
    //----------------------------------------------------------
    // MEMBERS
    //----------------------------------------------------------
    protected YRJourneyApp __app = null;
    protected YRUIController __uiCtrl = null;
    protected YRMenuView __view = null;

    //----------------------------------------------------------
    // METHODS
    //----------------------------------------------------------
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="_app">Journey application.</param>
    /// <param name="_uiCtrl">UI controller.</param>
    public YRMenuController(YRJourneyApp _app, YRUIController _uiCtrl)
    {
        __app = _app;
        __uiCtrl = _uiCtrl; 
    }

    /// <summary>
    /// Set View reference.
    /// </summary>
    /// <param name="_view">View generating events.</param>
    public void setView(YRMenuView _view)
    {
        __view = _view;
        __view.init(this);
    }

    /// <summary>
    /// Set/unset highlight state
    /// </summary>
    /// <param name="_objectPath">Optional path to reach highlight object instead of destination itself.</param>
    /// <param name="_highlight">Set to TRUE to highlight, FALSE instead.</param>
    public void highlight(string _objectPath, bool _highlight = true)
    {
        __view.highlight(_objectPath, _highlight);
    }
}
