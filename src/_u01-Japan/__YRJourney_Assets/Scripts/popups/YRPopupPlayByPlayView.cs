/*
 * Fills the play-by-play popup with a localized recap of total score and length, one list row per
 * action, and a buy section with its value label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YRPopupPlayByPlayView : YRPopupViewInterface
{
    public Text m_recap;
    public ISUIVerticalLayout m_itemList;
    public GameObject m_buy;
    public Text m_buyValue;

    protected YRPopupPlayByPlayController __ctrl;

    public override void onClose()
    {
        if (__ctrl != null)
            __ctrl.onClose();
    }

	public void onBuy()
	{
		__ctrl.onBuy ();
	}

    public override void init(YRCanvasControllerInterface _ctrl)
    {
        __ctrl = _ctrl as YRPopupPlayByPlayController;
    }

    public void setPlayByPlay(YREngineRunPlayByPlay _pbp)
    {
        int totalPoints = _pbp.getTotalScore();
        float totalLength = _pbp.getLength();
        string recap = Localization.Localize("popup_playbyplay_recap_text");
        // %s takes the total score and %l the length, in the localized recap text.
        recap = recap.Replace("%s", totalPoints.ToString());
        // "##.00" keeps two decimals and drops a zero integer part. For example, 12.345 gives
        // "12.35" and 0.5 gives ".50".
        recap = recap.Replace("%l", totalLength.ToString("##.00"));
        m_recap.text = recap;

        // The list is emptied first so that reopening the popup does not append to the previous
        // rows.
        m_itemList.emptyLayout(true);

        List<YREngineRunPlayByPlayAction> actions = _pbp.getActions();
        for (int i = 0; i < actions.Count; i++)
        {
            this.createActionItem(actions[i]);
        }

        
    }

    protected void createActionItem(YREngineRunPlayByPlayAction _action)
    {
        GameObject newItem = YRMaterialFactory.Instance.createGameObject("Prefabs/playbyplay_list_item", false);
        if (newItem != null)
        {
            YRPlayByPlayListItem itemScript = newItem.GetComponent<YRPlayByPlayListItem>();
            if (itemScript != null)
            {
                itemScript.setIndexInList(0);
                itemScript.setAction(_action);
            }
            // A row whose prefab lacks the list item script is still added to the layout, just
            // left unfilled.
            RectTransform newItemRT = newItem.GetComponent<RectTransform>();
            if (newItemRT != null)
            {
                m_itemList.addItem(newItemRT, true);
            }
        }
    }

    public void showBuy(bool _show, int _nbCredits)
    {
        m_buy.SetActive(_show);
        // The count is written as given, and the label updates even when the section is hidden.
        m_buyValue.text = _nbCredits.ToString();
    }
}
