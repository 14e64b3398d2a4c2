/*
 * Per-user data for the shop plugin, which keeps none: reset, loadDefault, load and export do
 * nothing, and every conflicting field keeps its remote value.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class ISShopUser : ISPluginUserInterface
{
    public ISShopUser(ISPluginInterface _plugin)
        : base(_plugin)
    {
    }

    public override void reset()
    {
    }

    public override void loadDefault()
    {
    }

    public override void load(Dictionary<string, string> _data)
    {
    }

    public override void export(ref Dictionary<string, string> _data)
    {
    }

    public override string mergeConflict(string _keySuffix, string _remoteValue)
    {
        return _remoteValue;
    }
}
