/*
 * Game-wide constants and lookups: colors, the regions shipped, lives and currency packs, social
 * links, boss wave prices, the store name and platform checks. Pack and link lookups return 0 or
 * an empty string for an unknown id instead of throwing. The store name reads "editor" until Init
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//! Game-wide settings: platform, prices, links, colors
public static class GameConfig
{
	/// <summary>
	/// The hex strings go through ISUnityUtils.HexToColor. GetColorFromName finds these fields by
	/// name, so renaming one breaks that lookup.
	/// </summary>
	public static readonly Color COLOR_BLUE			= ISUnityUtils.HexToColor("1EA0DC");
	public static readonly Color COLOR_RED			= ISUnityUtils.HexToColor("E6323C");
	public static readonly Color COLOR_ORANGE		= ISUnityUtils.HexToColor("F5961E");
	public static readonly Color COLOR_GREEN_LIGHT	= ISUnityUtils.HexToColor("B4E678");
	public static readonly Color COLOR_GREEN_MEDIUM	= ISUnityUtils.HexToColor("64BE3C");
	public static readonly Color COLOR_GREEN_BRIGHT	= ISUnityUtils.HexToColor("3CDC28");
	public static readonly Color COLOR_GRAY_MEDIUM	= ISUnityUtils.HexToColor("A0A0A0");
	public static readonly Color COLOR_GRAY_DARK	= ISUnityUtils.HexToColor("505050");
	public static readonly Color COLOR_SPORT_MEDIUM	= ISUnityUtils.HexToColor("2D5A8C");
	public static readonly Color COLOR_SPORT_DARK	= ISUnityUtils.HexToColor("142841");

	//! the regions this version of the app ships (others need an update)
	static readonly string[] REGIONS_AVAILABLE = { "r01_usa_eastcoast", "r02_caribbean", "r03_usa_norcal", "r05_mexico", "r07_peru", "r09_brazil", "r012_atlantic_islands", "r015_uk" };

	//! lives packs: { nb lives, price in YRC }
	static readonly Dictionary<string, int[]> LIVES_PACKS = new Dictionary<string, int[]>
	{
		{ "lives_1", new int[] { 1, 20 } }, { "lives_10", new int[] { 10, 150 } }, { "lives_25", new int[] { 25, 300 } }, { "lives_100", new int[] { 100, 1000 } }
	};

	//! YRC packs bought with real money: { YRC, bonus lives }
	static readonly Dictionary<string, int[]> IAP_PACKS = new Dictionary<string, int[]>
	{
		{ "yrc_pack_1", new int[] { 100, 0 } }, { "yrc_pack_2", new int[] { 300, 1 } }, { "yrc_pack_3", new int[] { 700, 3 } }, { "yrc_pack_4", new int[] { 1500, 5 } }
	};

	static readonly Dictionary<string, string> SOCIAL_MEDIA = new Dictionary<string, string>
	{
		{ "instagram", "https://www.instagram.com/youriding" }, { "facebook", "https://www.facebook.com/youriding" },
		{ "twitter", "https://twitter.com/youriding" }, { "youtube", "https://www.youtube.com/user/youriding" }
	};

	static string __storeName = "editor";

	public static bool IsIOS() { return Application.platform == RuntimePlatform.IPhonePlayer; }
	public static bool IsAndroid() { return Application.platform == RuntimePlatform.Android; }
	public static bool IsEditor() { return Application.isEditor; }
	/// <summary>
	/// Any reachability other than NotReachable counts as online, whatever the network type.
	/// </summary>
	public static bool IsOnline() { return Application.internetReachability != NetworkReachability.NotReachable; }
	//! the device's clock: the time at the start, gone on with the engine's real time
	static readonly DateTime START = DateTime.Now;
	/// <summary>
	/// Now is START plus the engine's real-time seconds, so later changes to the device clock don't
	/// move it; 90 s of realtimeSinceStartup gives START plus a minute and a half.
	/// </summary>
	public static DateTime Now() { return START.AddSeconds(Time.realtimeSinceStartup); }

	//! the device id (kept in the keychain on iOS)
	public static void InitThirdPartyTools()
	{
		Debug.Log("[GameConfig] device id=" + ISUnityUtils.GetDeviceID());
	}

	//! the store the app was installed from
	public static void Init()
	{
		// Any platform other than the two mobile ones maps to "editor".
		__storeName = IsIOS() ? "apple" : (IsAndroid() ? "google" : "editor");
	}

	public static string GetRealStoreName() { return __storeName; }

	//! DynamoDB end point: YR_AWS_ENDPOINT, dynalite on this machine by default
	public static string GetAWSEndPoint()
	{
		// The environment variable wins when set; when it is unset it gives null, and the ?? falls
		// back to the default endpoint.
		return Environment.GetEnvironmentVariable("YR_AWS_ENDPOINT") ?? "http://localhost:4567";
	}

	/// <summary>
	/// An exact, case-sensitive match against the shipped list; any other region is unavailable.
	/// </summary>
	public static bool IsRegionAvailable(string _regionId) { return Array.IndexOf(REGIONS_AVAILABLE, _regionId) >= 0; }

	/// <summary>
	/// Index 0 holds the lives and index 1 the price, so "lives_10" gives 10 lives for 150.
	/// </summary>
	public static int LivesGetNbLives(string _packId) { return LIVES_PACKS.ContainsKey(_packId) ? LIVES_PACKS[_packId][0] : 0; }
	public static int LivesGetPrice(string _packId) { return LIVES_PACKS.ContainsKey(_packId) ? LIVES_PACKS[_packId][1] : 0; }
	/// <summary>
	/// Index 0 holds the currency reward and index 1 the bonus lives, so "yrc_pack_3" gives 700 and
	/// 3.
	/// </summary>
	public static int IAPGetReward(string _productId) { return IAP_PACKS.ContainsKey(_productId) ? IAP_PACKS[_productId][0] : 0; }
	public static int IAPGetLiveBonus(string _productId) { return IAP_PACKS.ContainsKey(_productId) ? IAP_PACKS[_productId][1] : 0; }
	/// <summary>
	/// Fixed prices, not read from the pack tables.
	/// </summary>
	public static int GetPriceBossExtraWave() { return 50; }
	public static int GetPriceBossSkipWave() { return 100; }

	public static string GetSocialMediaLink(string _media) { return SOCIAL_MEDIA.ContainsKey(_media) ? SOCIAL_MEDIA[_media] : string.Empty; }

	public static string GetAppUrl()
	{
		// Every platform other than iOS, the editor included, gets the Android store link built
		// from the application identifier.
		return IsIOS() ? "https://itunes.apple.com/app/" + Application.identifier : "https://play.google.com/store/apps/details?id=" + Application.identifier;
	}

	//! culture of the device language, for dates
	public static string GetTRCode()
	{
		// Only four languages get their own culture; every other system language falls back to
		// en-US.
		switch (Application.systemLanguage)
		{
			case SystemLanguage.French: return "fr-FR";
			case SystemLanguage.German: return "de-DE";
			case SystemLanguage.Spanish: return "es-ES";
			case SystemLanguage.Japanese: return "ja-JP";
			default: return "en-US";
		}
	}

	public static string GetVersionNumber() { return Application.version; }

	//! the legacy user file
	public static string GetUserXMLPath() { return Application.persistentDataPath + "/user.xml"; }

	//! "sport_dark" -> COLOR_SPORT_DARK
	public static Color GetColorFromName(string _name)
	{
		// The name is upper-cased and prefixed, so "green_light" finds COLOR_GREEN_LIGHT.
		// GetField's default lookup sees only public fields, and an unknown name gives white.
		System.Reflection.FieldInfo f = typeof(GameConfig).GetField("COLOR_" + _name.ToUpper());
		return f != null ? (Color)f.GetValue(null) : Color.white;
	}
}
