/*
 * Reports connectivity two ways: IsOnline returns a static flag that starts true, while
 * IsOnlineNow asks Unity's reachability on every call.
 */
using UnityEngine;

public class ConnexionState : MonoBehaviour {

	public ConnexionState()
	{
	}

	private static bool m_IsOnline = true;
	public static bool IsOnline
	{
		get { return m_IsOnline; }
	}

	public static bool IsOnlineNow()
	{
		bool isOnline = false;
		if (Application.internetReachability != NetworkReachability.NotReachable)
			isOnline = true;
		return isOnline;
	}
}
