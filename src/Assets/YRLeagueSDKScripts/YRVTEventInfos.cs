/*
 * Shows one virtual-tour event's flyer, location, date and sponsor logos, and turns button clicks
 * into partner links. setEvent stores the event that every click handler later reads, so it has to
 * run before any click. updateEventStatus picks which action button is visible. All links go
 * through YRJourneyApp.Instance.openPartnerLink tagged "eventinfos".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class YRVTEventInfos: MonoBehaviour
{
	public Image m_flyer;
	public Text m_infosLocation;
    public Text m_infosDate;
    public List<Image> m_sponsorsImg;
	public GameObject m_btnInfos;
	public GameObject m_btnLive;
	public GameObject m_btnResults;
	
	protected ISYRLVirtualTourEvent __event = null;
	
	public void setEvent(ISYRLVirtualTourEvent _event)
	{
		__event = _event;
		m_flyer.sprite = YRMaterialFactory.Instance.getSprite("YRLeague/virtual_tour/01_event_flyers", __event.getFlyerImage());
		
		m_infosLocation.text = __event.getLocation();
		m_infosDate.text = __event.getDateStr();
	    // The number of sponsor slots comes from the Image list, not the event. Slot i asks the
	    // event for image i, and a null or empty name hides that slot.
	    for(int i = 0; i < m_sponsorsImg.Count; i++)
        {
            string sponsorImage = __event.getSponsorImage(i);
            if(!string.IsNullOrEmpty(sponsorImage))
            {
                m_sponsorsImg[i].sprite = YRMaterialFactory.Instance.getSprite("YRLeague/virtual_tour/02_sponsors", sponsorImage);
                m_sponsorsImg[i].gameObject.SetActive(true);
            }
            else
            {
                m_sponsorsImg[i].gameObject.SetActive(false);
            }
        }
	}
	
	/// <summary>
	/// Statuses 0, 1 and 2 each show exactly one button; any other value hides all three.
	/// </summary>
	public void updateEventStatus(int _status)
	{
		// 0 = event infos
		// 1 = live on site
		// 2 = post results
		
		m_btnInfos.SetActive(_status == 0);
		m_btnLive.SetActive(_status == 1);
		m_btnResults.SetActive(_status == 2);
	}
	
	public void onMoreInfosClicked()
	{
		string url = __event.getMoreInfosUrl();
		openEventUrl(url);
	}
	
	public void onWatchLiveClicked()
	{
		string url = __event.getWatchLiveUrl();
		openEventUrl(url);
	}
	
	public void onResultsClicked()
	{
		string url = __event.getResultsUrl();
		openEventUrl(url);
	}

    /// <summary>
    /// Each handler passes a fixed index, which selects both the sponsor image and the URL from the
    /// event.
    /// </summary>
    public void onSponsor0Clicked() { openSponsorURL(0); }
    public void onSponsor1Clicked() { openSponsorURL(1); }
    public void onSponsor2Clicked() { openSponsorURL(2); }
    public void onSponsor3Clicked() { openSponsorURL(3); }
    protected void openSponsorURL(int _index)
    {
        string img = __event.getSponsorImage(_index);
        string url = __event.getSponsorUrl(_index);
        // The sponsor image name fills the first argument, where event links pass "apb".
        YRJourneyApp.Instance.openPartnerLink(img, "eventinfos", url);
    }
	
	protected void openEventUrl(string _url)
	{
		YRJourneyApp.Instance.openPartnerLink("apb", "eventinfos", _url);
	}
}
