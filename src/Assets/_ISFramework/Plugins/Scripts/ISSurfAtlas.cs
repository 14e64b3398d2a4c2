/*
 * Surf atlas plugin registered under the names "surfatlas" and "sa". It creates an
 * ISSurfAtlasModel holding spots and riders, plus an ISSurfAtlasUser, and its public queries pass
 * straight through to the model.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class ISSurfAtlas : ISPluginInterface 
{
    public const string PLUGIN_NAME = "surfatlas";
    public const string PLUGIN_SHORT_NAME = "sa";

	// Init
    public ISSurfAtlas()
        : base()
	{
        UnityEngine.Debug.Log("[ISSurfAtlas] creation");
	}

    protected ISSurfAtlasModel getModel()
    {
        // The as cast yields null if the model is of another type, and the forwarding calls below
        // would then throw.
        return (__model as ISSurfAtlasModel);
    }

    // inherited protected methods
    public override string getName() { return PLUGIN_NAME; }
    public override string getShortName() { return PLUGIN_SHORT_NAME; }
    protected override void createModel() { __model = new ISSurfAtlasModel(); }
    protected override void createUser() { __user = new ISSurfAtlasUser(this); }

    public ISSurfAtlasSpot getSpot(int _spotId)
    {
        return getModel().getSpot(_spotId);
    }

    public ISSurfAtlasRider getRider(string _riderId)
    {
        return getModel().getRider(_riderId);
    }

    /// <summary>
    /// _now is passed in rather than read inside, so the caller chooses the moment being tested.
    /// </summary>
    public List<int> getSpotsWithEvent(DateTime _now)
    {
        return getModel().getSpotsWithEvent(_now);
    }
}
