using System;
using System.Collections.Generic;
using Facebook.Unity;

/**
 *	Facebook for the application: init of the SDK, sign in / out of the user, his token and his graph fields
 */
public class ISFacebook
{
	public void init(Action _callback)
	{
		FB.Init(_callback);
	}

	//! _perms: "public_profile,email,..."
	public void signIn(string _perms, Action _callback)
	{
		FB.LogInWithReadPermissions(_perms.Split(','), _callback);
	}

	public void signOut()
	{
		FB.LogOut();
	}

	public bool isUserSignedIn()
	{
		return FB.IsLoggedIn;
	}

	public string getUserId()
	{
		return isUserSignedIn() ? AccessToken.CurrentAccessToken.UserId : string.Empty;
	}

	public AccessToken getUserToken()
	{
		return AccessToken.CurrentAccessToken;
	}

	//! _fields: "email,name,..." of the user, null in the callback if not signed in
	public void getGraphFields(string _fields, Action<Dictionary<string, object>> _callback)
	{
		FB.API("/me?fields=" + _fields, _callback);
	}
}
