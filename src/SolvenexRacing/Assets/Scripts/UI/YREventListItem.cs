/*
 * List row for one virtual tour event, showing its name, its date and an "on" marker. It
 * highlights itself when its event code is selected and hands its event to the registered callback
 * on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class YREventListItem: YRListItem
{
	// PUBLIC MEMBERS

    public GameObject m_selectedBg;
    public GameObject m_eventOn;
	public Text m_name;
	public Text m_date;
   
	// PROTECTED MEMBERS
    
	protected ISYRLVirtualTourEvent __event;
	protected System.Action<ISYRLVirtualTourEvent> __callback;

	// BUILT-IN

	public YREventListItem()
	{
	}

	public void setItem(ISYRLVirtualTourEvent _event)
	{
		__event = _event;

		m_name.text = _event.getName();
		m_date.text = _event.getDateStr();
        // m_eventOn mirrors the event's isOn flag.
        m_eventOn.SetActive(_event.isOn());
	}

	public void setCallback(System.Action<ISYRLVirtualTourEvent> _callback)
	{
		__callback = _callback;
	}

	public void setSelected(string _code)
	{
		// setItem must run first, since the comparison reads the stored event's code.
		bool selected = _code == __event.getCode();
        m_selectedBg.SetActive(selected);
        m_name.color = !selected ? GameConfig.COLOR_GRAY_DARK : Color.white;
        m_date.color = !selected ? GameConfig.COLOR_GRAY_MEDIUM : Color.white;
	}

    public void onClick()
    {
        // Clicks that arrive before setCallback are ignored.
        if(__callback != null) __callback(__event);
    }

}
