/*
 * Thin MonoBehaviour layer between YRTricksController and a UIScreenTricks widget. It passes list
 * and detail updates down to the widget and routes the widget's trick-selected and close callbacks
 * back to the controller set by init.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRTricksView : MonoBehaviour {

	public UIScreenTricks		m_tricks;

    protected YRTricksController   __ctrl;

    void Awake()
    {
        m_tricks.setCallbacks(onTrickSelected, onClose);
    }

	/////////////////////////////////////////////////////
	// API /////
	
    public void                 init(YRTricksController _ctrl)
    {
        __ctrl = _ctrl;
    }

    public void                 hideScreen()
    {
        gameObject.SetActive(false);
		m_tricks.hide ();
    }
    
    public void                 showScreen()
    {
        gameObject.SetActive(true);
		m_tricks.show ();
    }

    public void     initTrickList(List<ISSurfEngineTrick> _tricks, List<bool> _status)
    {
        // _status is read at the same index as _tricks. Each trick is followed by a delimiter,
        // with one more before the first, and the table is repositioned once at the end.
        m_tricks.emptyTrickList();
        
        m_tricks.addDelimiter();

        for (int i = 0; i < _tricks.Count; ++i)
        {
            m_tricks.addTrick(_tricks[i], _status[i]);
            m_tricks.addDelimiter();
        }

        m_tricks.repositionTable();
    }

    public void     selectInList(string _trick)
    {
        m_tricks.selectInList(_trick);
    }

    public void     setTrickInfos(string _name, string _image)
    {
        m_tricks.setTrickInfos(_name, _image);
    }

    public void     setTrickControl(string _type, string _control)
    {
        m_tricks.setTrickControl(_type, _control);
    }

    public void     setTrickUnlockedGoal(string _regionName)
    {
        m_tricks.setTrickUnlockedGoal(_regionName);
    }

	public void onClose()
	{
		__ctrl.onClose();
	}

	public void onTrickSelected(string _code)
	{
        __ctrl.onTrickSelected(_code);
	}
}
