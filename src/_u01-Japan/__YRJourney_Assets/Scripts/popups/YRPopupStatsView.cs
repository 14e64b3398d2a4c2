/*
 * Builds stat comparison rows, each pairing a left value for the other player with a right value
 * for the current user; trick rows also carry a trick name. Rows are appended in two passes. The
 * first pass takes every right-side entry with its left match or 0. The second adds left-only
 * entries with 0 on the right, so each general stat field on either side appears once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YRPopupStatsView : YRPopupViewInterface
{
    public Text m_riderNameLeft;
    public Text m_riderNameRight;
    public YRRiderView m_riderViewLeft;
    public YRRiderView m_riderViewRight;
    public ISUIVerticalLayout m_itemList;

    protected YRPopupStatsController __ctrl;

    /// <summary>
    /// Reused across setOtherPlayer calls, each of which imports the other player's customization
    /// string into it.
    /// </summary>
    protected YRRiderConfiguration __riderConfigTmp = new YRRiderConfiguration();


    public override void onClose()
    {
        if (__ctrl != null)
            __ctrl.onClose();
    }

    public override void init(YRCanvasControllerInterface _ctrl)
    {
        __ctrl = _ctrl as YRPopupStatsController;
    }

    public void setOtherPlayer(string _name, string _customization)
    {
        m_riderNameLeft.text = _name;

        // Only an exactly empty string hides the left rider view; any other value is imported and
        // shown.
        if (_customization != string.Empty)
        {
            __riderConfigTmp.import(_customization);

            m_riderViewLeft.updateCustomization(__riderConfigTmp, _name);
            m_riderViewLeft.gameObject.SetActive(true);
        }
        else
        {
            m_riderViewLeft.gameObject.SetActive(false);
        }
    }

    public void setOurPlayer(string _name, YRRiderConfiguration _customization)
    {
        m_riderNameRight.text = _name;
        m_riderViewRight.updateCustomization(_customization);
    }

    public void emptyList()
    {
        m_itemList.emptyLayout(true);
    }

    public void loadStats(Dictionary<ISSurfEngineUserStatsField, int> _leftStats, Dictionary<ISSurfEngineUserStatsField, int> _rightStats)
    {
        List<ISSurfEngineUserStatsField> displayedFields = new List<ISSurfEngineUserStatsField>();
        // Example: right {A:5, B:2} and left {B:7, C:1} give rows A 0/5 and B 7/2 here, then C 1/0
        // in the second pass.
        foreach (KeyValuePair<ISSurfEngineUserStatsField, int> pair in _rightStats)
        {
            int leftValue = 0;
            if (_leftStats.ContainsKey(pair.Key))
                leftValue = _leftStats[pair.Key];

            this.createStatItem(pair.Key, leftValue, pair.Value);
            displayedFields.Add(pair.Key);
        }

        // check if we have some other fields to display
        foreach (KeyValuePair<ISSurfEngineUserStatsField, int> pair in _leftStats)
        {
            // List.Contains is a linear search, so this pass makes up to left count times right
            // count comparisons.
            if (!displayedFields.Contains(pair.Key))
            {
                this.createStatItem(pair.Key, pair.Value, 0);
            }
        }
    }

    public void loadTricksStats(Dictionary<ISSurfEngineUserStatsField, Dictionary<string, int>> _leftStats, Dictionary<ISSurfEngineUserStatsField, Dictionary<string, int>> _rightStats)
    {
        // Each key is the field code followed by the trick code, so the same trick under two
        // fields is tracked separately.
        List<string> displayedFields = new List<string>();
        foreach (KeyValuePair<ISSurfEngineUserStatsField, Dictionary<string, int>> pair in _rightStats)
        {
            foreach (KeyValuePair<string, int> trickStat in pair.Value)
            {
                int leftValue = 0;
                // A trick missing on the left, whether its whole field or only the trick, shows 0
                // there.
                if (_leftStats.ContainsKey(pair.Key))
                {
                    Dictionary<string, int> stats = _leftStats[pair.Key];
                    if(stats.ContainsKey(trickStat.Key))
                        leftValue = stats[trickStat.Key];
                }

                string trickName = __ctrl.getTrickName(trickStat.Key);
                this.createStatItem(pair.Key, leftValue, trickStat.Value, trickName);
                displayedFields.Add(pair.Key.getCode()+trickStat.Key);
            }
        }

        // check if we have some other fields to display
        foreach (KeyValuePair<ISSurfEngineUserStatsField, Dictionary<string, int>> pair in _leftStats)
        {
            foreach (KeyValuePair<string, int> trickStat in pair.Value)
            {
                // Left-only tricks get a row with 0 on the right, using the same combined key as
                // the first pass.
                if (!displayedFields.Contains(pair.Key.getCode() + trickStat.Key))
                {
                    string trickName = __ctrl.getTrickName(trickStat.Key);
                    this.createStatItem(pair.Key,  trickStat.Value, 0, trickName);
                }
            }
        }
    }

    /// <summary>
    /// An empty _trickName marks a plain stat row, while the trick passes supply the name from the
    /// controller.
    /// </summary>
    protected void createStatItem(ISSurfEngineUserStatsField _field, int _leftValue, int _rightValue, string _trickName = "")
    {
        GameObject newItem = YRMaterialFactory.Instance.createGameObject("Prefabs/stats_vs_list_item", false);
        if (newItem != null)
        {
            YRStatsVSListItem itemScript = newItem.GetComponent<YRStatsVSListItem>();
            if (itemScript != null)
            {
                itemScript.init(_field, _leftValue, _rightValue, _trickName);
            }
            // A row without the list item script is still placed in the layout, just left
            // uninitialized.
            RectTransform newItemRT = newItem.GetComponent<RectTransform>();
            if (newItemRT != null)
            {
                m_itemList.addItem(newItemRT, true);
            }
        }
    }
}
