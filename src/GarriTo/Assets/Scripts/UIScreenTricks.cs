using UnityEngine;
using System;
using System.Collections.Generic;

//! The tricks screen: the list of the tricks (TrickItem), and the selected one's name, picture and control, or the region that unlocks it.
public class UIScreenTricks : UIScreen
{
    public SimpleButton m_btnClose = null;
    public UIDraggablePanel m_tableContainer = null;
    public UITable m_table = null;
    //____________________________________________________________________________________________________
    public UILabel m_trickName = null;
    public UITexture m_trickImg = null;
    public GameObject m_control = null;
    public UILocalize m_controlType = null;
    public UILabel m_controlSwipe = null;
    public GameObject m_locked = null;
    public UILabel m_lockedRegion = null;

    protected List<TrickItem> __items = new List<TrickItem>();
    protected Action<string> __onSelect;

    //____________________________________________________________________________________________________
    public void setCallbacks(Action<string> _trickSelected, Action _close)
    {
        __onSelect = _trickSelected;
        m_btnClose.setCallback(_close);
    }

    //____________________________________________________________________________________________________
    public void show()
    {
        gameObject.SetActive(true);
        PushScreen();
    }

    //____________________________________________________________________________________________________
    public void hide()
    {
        gameObject.SetActive(false);
        PopScreen();
    }

    //____________________________________________________________________________________________________
    public void emptyTrickList()
    {
        __items.Clear();
        foreach (Transform child in m_table.transform)
        {
            Destroy(child.gameObject);
        }
    }

    //____________________________________________________________________________________________________
    public void addDelimiter()
    {
        YRMaterialFactory.Instance.createGameObjectAndAdd(YRMaterialFactory.GAMEOBJECT_TABLE_DELIMITER, m_table.gameObject);
    }

    //____________________________________________________________________________________________________
    public void addTrick(ISSurfEngineTrick _trick, bool _unlocked)
    {
        GameObject go = YRMaterialFactory.Instance.createGameObjectAndAdd(YRMaterialFactory.GAMEOBJECT_TABLE_TRICK_ITEM, m_table.gameObject);
        if (go == null) return;

        UIDragPanelContents panelContent = go.GetComponent<UIDragPanelContents>();
        if (panelContent != null)
        {
            panelContent.draggablePanel = m_tableContainer;
        }

        TrickItem item = go.GetComponent<TrickItem>();
        item.setTrick(_trick, _unlocked);
        item.setCallback(__onSelect);
        __items.Add(item);
    }

    //____________________________________________________________________________________________________
    public void repositionTable()
    {
        m_table.Reposition();
        m_tableContainer.ResetPosition();
    }

    //____________________________________________________________________________________________________
    public void selectInList(string _code)
    {
        foreach (TrickItem item in __items)
        {
            item.setSelected(_code);
        }
    }

    //____________________________________________________________________________________________________
    public void setTrickInfos(string _name, string _image)
    {
        m_trickName.text = _name;
        m_trickImg.mainTexture = YRMaterialFactory.Instance.getTexture(YRMaterialFactory.PATH_TRICK_IMG, _image);
    }

    //____________________________________________________________________________________________________
    //! An unlocked trick: its type (air, flat, turn) and its swipe.
    public void setTrickControl(string _type, string _control)
    {
        m_locked.SetActive(false);
        m_control.SetActive(true);
        m_controlType.key = "tricks_type_" + _type;
        m_controlType.Localize();
        m_controlSwipe.text = _control;
    }

    //____________________________________________________________________________________________________
    //! A locked trick: the region where it is unlocked.
    public void setTrickUnlockedGoal(string _regionName)
    {
        m_control.SetActive(false);
        m_locked.SetActive(true);
        m_lockedRegion.text = _regionName;
    }
}
