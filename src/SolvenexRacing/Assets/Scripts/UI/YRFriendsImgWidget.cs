/*
 * Shows up to three friends' profile images, putting the first id in the center, the second on the
 * left and the third on the right.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YRFriendsImgWidget: MonoBehaviour
{
    public ISFacebookImg m_imgLeft;
    public ISFacebookImg m_imgCenter;
    public ISFacebookImg m_imgRight;

    public YRFriendsImgWidget()
    {
        
    }

	public void displayFriends(List<string> _fbIds)
	{
        string fbIdCenter = string.Empty;
		string fbIdLeft = string.Empty;
        string fbIdRight = string.Empty;

		// A null or short list leaves the unused slots with an empty id, and ids after the third
		// are ignored; for example, two ids fill center and left and clear right.
		if(_fbIds != null) {
            if(_fbIds.Count > 0) fbIdCenter = _fbIds[0];
            if(_fbIds.Count > 1) fbIdLeft = _fbIds[1];
            if(_fbIds.Count > 2) fbIdRight = _fbIds[2];
		}

		displayFriends(fbIdCenter, fbIdLeft, fbIdRight);
	}

    public void displayFriends(string _fbIdCenter, string _fbIdLeft, string _fbIdRight)
    {
		m_imgCenter.setFbUserId(_fbIdCenter);
		m_imgLeft.setFbUserId(_fbIdLeft);
        m_imgRight.setFbUserId(_fbIdRight);
    }
}
