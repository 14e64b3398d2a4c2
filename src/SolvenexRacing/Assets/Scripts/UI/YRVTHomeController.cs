/*
 * Drives the virtual tour home screen: a list of events for one year at a time, with year
 * navigation that wraps at both ends, and a detail panel for the selected event. open picks the
 * year, either the one holding the event named by "code" or the last entry of the year list.
 * updateListForYear then rebuilds the list and selects an event. The selection kept in
 * __selectedEvent is the event that onPlay opens.
 */
using System.Collections.Generic;
using UnityEngine;

public class YRVTHomeController: YRScreenControllerInterface
{
    // PROTECTED MEMBERS

    // Current event
    protected ISYRLVirtualTourEvent __selectedEvent;
    
    protected List<int> __years;
    /// <summary>
    /// Index into __years; it is -1 until a year is shown.
    /// </summary>
    protected int __currentYearIndex = -1;

    // BUILT-IN

    public YRVTHomeController(YRJourneyApp _app, YRUIController _uiCtrl): base(_app, _uiCtrl)
    {

    }

    // VIEW

    protected YRVTHomeView getView()
	{
		return __view as YRVTHomeView;
	}

    // IMPLEMENT YRScreenControllerInterface

    public override string getScreenName()
	{
		return "yrl_vt_home";
	}

	public override void open(Dictionary<string, object> _params=null)
	{
		// A null parameter dictionary is accepted here and gives an empty code.
		string code = (_params == null || !_params.ContainsKey("code")) ? string.Empty : _params["code"] as string;

        show();

        if(__years == null) {
            // The year list is fetched on the first open only and reused afterward.
            __years = __app.getYRLVirtualTourYears();
        }

        // The default is the last year in the list; it is kept when the code is empty or unknown,
        // or when its year is not listed.
        int yearIndex = __years.Count-1;
        if(code != string.Empty) {
            __selectedEvent = __app.findYRLVirtualTourEvent(code);
            if(__selectedEvent != null) {
                int eventYear = __selectedEvent.getYear();
                for(int i=0; i<__years.Count; i++) {
                    if(__years[i] == eventYear) {
                        yearIndex = i;
                        break;
                    }
                }
            }
        }

        // With an empty code, __selectedEvent still holds any event chosen earlier, and it is
        // passed on as the event to select.
        updateListForYear(yearIndex, __selectedEvent);

        __app.uiScreenOpen(getScreenName(), -1);  
    }	

    protected void updateListForYear(int _index, ISYRLVirtualTourEvent _eventToSelect=null)
    {
        __currentYearIndex = _index;
        int year = __years[__currentYearIndex];

        List<ISYRLVirtualTourEvent> events = __app.getYRLVirtualTourEvents(year);
        getView().initList(events);
        getView().setCurrentYear(year);

        if(_eventToSelect == null) {
            // Select first ON by default
            for(int i=0; i<events.Count; i++) {
                if(events[i].isOn()) {
                    _eventToSelect = events[i];
                    break;
                }
            }

            if(_eventToSelect == null) {
                _eventToSelect = events[0];
            }
        }

        onItemSelected(_eventToSelect);
    }

    // PUBLIC METHODS
    
    public void onPlay()
    {
        __uiCtrl.showScreen_vtEvent(__selectedEvent.getCode());
    }

	public void onItemSelected(ISYRLVirtualTourEvent _event)
	{
        // Before the view is initialized, the selection is not stored either.
        if(!isViewInit()) return;

        __selectedEvent = _event;
        getView().selectInList(_event.getCode());
        getView().setEvent(_event);
	}	

	public void onRulesClicked()
	{

	}

	public void onYearPreviousClicked()
	{
		__currentYearIndex--;
		// Wraps around: with 3 years, going back from index 0 gives index 2.
		if(__currentYearIndex < 0) __currentYearIndex = __years.Count-1;
		updateListForYear(__currentYearIndex);
	}

	public void onYearNextClicked()
	{
		__currentYearIndex++;
		// Going forward from the last index returns to 0.
		if(__currentYearIndex >= __years.Count) __currentYearIndex = 0;
		updateListForYear(__currentYearIndex);
	}
}
