/*
 * Acts as the surf engine plugin. It creates its own model and user objects, sends trick and
 * calibration queries to the model, and sends gear queries to the user. It also builds fixed
 * trick, turn, key and swipe tables in code, and each of these getters returns a newly built
 * dictionary on every call, so a caller can change the result without affecting later calls. The
 * same trick code strings serve as keys in getTricks, getEngineTricksKeyConfig and
 * getEngineTricksSwipeConfig, so adding or renaming a trick means editing all three.
 */
using UnityEngine;
using System.Collections.Generic;

public class ISSurfEngine : ISPluginInterface 
{
	// --
	public const string PLUGIN_NAME = "surfengine";

	// --
	public const string PLUGIN_SHORT_NAME = "se";

	/// <summary>
	/// Constructor
	/// </summary>
	public ISSurfEngine()
	{
		Debug.Log("[ISSurfEngine] creation");
	}
	
	/// <summary>
	/// Return the API model
	/// </summary>
	/// <returns>The model as ISSurfEngineModel</returns>
	protected ISSurfEngineModel getModel()
	{
		// The as cast gives null instead of throwing when __model is not an ISSurfEngineModel, and
		// the forwarding methods below then fail with a null reference.
		return __model as ISSurfEngineModel;
	}

	/// <summary>
	/// Return the API user
	/// </summary>
	/// <returns>The user as ISSurfEngineUser</returns>
	protected ISSurfEngineUser getUser()
	{
		// Works like getModel: if __user is null or of another type, the gear methods below throw
		// a null reference.
		return __user as ISSurfEngineUser;
	}

	/// <summary>
	/// Return the plugin name
	/// </summary>
	/// <returns>The plugin name.</returns>
	public override string getName()
	{
		return PLUGIN_NAME;
	}
	
	
	/// <summary>
	/// Return the plugin shortname
	/// </summary>
	/// <returns>The plugin short name.</returns>
	public override string getShortName()
	{
		return PLUGIN_SHORT_NAME;
	}
	
	/// <summary>
	/// Create the model
	/// </summary>
	protected override void createModel()
	{
		// createModel and createUser override the base class and fill the base fields that
		// getModel and getUser cast back.
		__model = new ISSurfEngineModel();
	}

	/// <summary>
	/// Create the user
	/// </summary>
	protected override void createUser()
	{
		__user = new ISSurfEngineUser(this);
	}

	//--
	public ISSurfEngineTrick getTrick(string _code)
	{
		// Returns null for a null, empty or unknown code, following the model's lookup.
		return getModel().getTrick(_code);
	}

	public List<ISSurfEngineTrick> getTrickList()
	{
		// Rebuilt on each call from the model's table, in that table's enumeration order.
		return getModel().getTrickList();
	}
	
	//--
	public Dictionary<string, string> getCalibration()
	{
		// This is the model's own dictionary, not a copy, so edits made here change the model
		// until the next XML load replaces it.
		return getModel().getCalibration();
	}

	//--
	public Dictionary<string, YRTrick> getTricks()
	{
		// Each trick gets timing goals, a gain level and two animations. The addAnimation call
		// with true as its first argument is the one that names the crash clips.
		Dictionary<string, YRTrick> _trickConfiguration = new Dictionary<string, YRTrick>();

		// FORWARD SPIN Bodyboard
		_trickConfiguration["forward_spin_bodyboard"] = new YRTrick("forward_spin_bodyboard", false);
		// Forward spin is built with false as its second constructor argument, as are reverse spin
		// and none. Its animations have no landing clip (string.Empty) and end with false.
		_trickConfiguration["forward_spin_bodyboard"].setTimingGoals("rider_angle_horizontal", "rider_speed_fast", "rider_height_middle", "wave_breaking_curl", "wave_hollow_medium", 0);
		_trickConfiguration["forward_spin_bodyboard"].setGain("speed_balance_bad");
		// The float is the same in both animation calls of every trick, for example 0.8f here and
		// 1.8f for backflip, so changing it means editing both lines.
		_trickConfiguration["forward_spin_bodyboard"].addAnimation(false, "forward_spin_normal", 0.8f, "forward_spin", string.Empty, false);
		_trickConfiguration["forward_spin_bodyboard"].addAnimation(true, "forward_spin_normal", 0.8f, "forward_spin_crash", string.Empty, false);

		// EL ROLLO Bodyboard
		_trickConfiguration["el_rollo_bodyboard"] = new YRTrick("el_rollo_bodyboard", true);
		_trickConfiguration["el_rollo_bodyboard"].setTimingGoals("rider_angle_up", "rider_speed_fast", "rider_height_max", "wave_breaking_curl", "wave_hollow_medium", 0);
		_trickConfiguration["el_rollo_bodyboard"].setGain("speed_balance_normal");
		_trickConfiguration["el_rollo_bodyboard"].addAnimation(false, "el_rollo_normal", 0.8f, "rollo", "rollo_landing", false);
		// Each trick built with true has a landing clip in its normal animation and a separate
		// crash clip with a trailing true in its crash animation.
		_trickConfiguration["el_rollo_bodyboard"].addAnimation(true, "el_rollo_normal", 0.8f, "rollo", "rollo_crash", true);

		// BACKFLIP Bodyboard
		_trickConfiguration["backflip_bodyboard"] = new YRTrick("backflip_bodyboard", true);
		// The last timing-goal number differs by trick: 0 for the two spins and el rollo, 0.2f for
		// ars, 0.4f for the three airs, and 0.5f for backflip.
		_trickConfiguration["backflip_bodyboard"].setTimingGoals("rider_angle_max", "rider_speed_fast", "rider_height_max", "wave_breaking_barrel", "wave_hollow_medium", 0.5f);
		_trickConfiguration["backflip_bodyboard"].setGain("speed_balance_good");
		_trickConfiguration["backflip_bodyboard"].addAnimation(false, "backflip_normal", 1.8f, "backflip", "backflip_landing", false);
		_trickConfiguration["backflip_bodyboard"].addAnimation(true, "backflip_normal", 1.8f, "backflip", "backflip_crash", true);
	
		// ARS Bodyboard
		_trickConfiguration["ars_bodyboard"] = new YRTrick("ars_bodyboard", true);
		_trickConfiguration["ars_bodyboard"].setTimingGoals("rider_angle_up", "rider_speed_fast", "rider_height_max", "wave_breaking_curl", "wave_hollow_medium", 0.2f);
		_trickConfiguration["ars_bodyboard"].setGain("speed_balance_good");
		_trickConfiguration["ars_bodyboard"].addAnimation(false, "ars_normal", 1.125f, "ars", "ars_landing", false);
		_trickConfiguration["ars_bodyboard"].addAnimation(true, "ars_normal", 1.125f, "ars", "ars_crash", true);
		
		// REVERSE SPIN Bodyboard
		_trickConfiguration["reverse_spin_bodyboard"] = new YRTrick("reverse_spin_bodyboard", false);
		_trickConfiguration["reverse_spin_bodyboard"].setTimingGoals("rider_angle_up", "rider_speed_fast", "rider_height_middle", "wave_breaking_curl", "wave_hollow_normal", 0);
		_trickConfiguration["reverse_spin_bodyboard"].setGain("speed_balance_normal");
		_trickConfiguration["reverse_spin_bodyboard"].addAnimation(false, "reverse_spin_normal", 1, "reverse_spin", string.Empty, false);
		_trickConfiguration["reverse_spin_bodyboard"].addAnimation(true, "reverse_spin_normal", 1, "reverse_spin_crash", string.Empty, false);

		// INVERT AIR Bodyboard
		_trickConfiguration["invert_air_bodyboard"] = new YRTrick("invert_air_bodyboard", true);
		_trickConfiguration["invert_air_bodyboard"].setTimingGoals("rider_angle_up", "rider_speed_fast", "rider_height_max", "wave_breaking_curl", "wave_hollow_medium", 0.4f);
		_trickConfiguration["invert_air_bodyboard"].setGain("speed_balance_bad");
		_trickConfiguration["invert_air_bodyboard"].addAnimation(false, "invert_air_normal", 0.833f, "invert_air", "invert_air_landing", false);
		_trickConfiguration["invert_air_bodyboard"].addAnimation(true, "invert_air_normal", 0.833f, "invert_air", "invert_air_crash", true);
		
		// REVERSE AIR Bodyboard
		_trickConfiguration["reverse_air_bodyboard"] = new YRTrick("reverse_air_bodyboard", true);
		_trickConfiguration["reverse_air_bodyboard"].setTimingGoals("rider_angle_max", "rider_speed_fast", "rider_height_max", "wave_breaking_barrel", "wave_hollow_medium", 0.4f);
		_trickConfiguration["reverse_air_bodyboard"].setGain("speed_balance_normal");
		_trickConfiguration["reverse_air_bodyboard"].addAnimation(false, "reverse_air_normal", 1.25f, "air_reverse", "air_reverse_landing", false);
		_trickConfiguration["reverse_air_bodyboard"].addAnimation(true, "reverse_air_normal", 1.25f, "air_reverse", "air_reverse_crash", true);

		// FORWARD AIR Bodyboard
		_trickConfiguration["forward_air_bodyboard"] = new YRTrick("forward_air_bodyboard", true);
		// Forward air is the only trick that asks for rider_speed_max and wave_hollow_high. The
		// others use rider_speed_fast with a medium or normal hollow.
		_trickConfiguration["forward_air_bodyboard"].setTimingGoals("rider_angle_max", "rider_speed_max", "rider_height_max", "wave_breaking_barrel", "wave_hollow_high", 0.4f);
		_trickConfiguration["forward_air_bodyboard"].setGain("speed_balance_good");
		_trickConfiguration["forward_air_bodyboard"].addAnimation(false, "forward_air_normal", 1.29f, "air_forward", "air_forward_landing", false);
		_trickConfiguration["forward_air_bodyboard"].addAnimation(true, "forward_air_normal", 1.29f, "air_forward", "air_forward_crash", true); 
		
		// NONE
		_trickConfiguration["none"] = new YRTrick("none", false);
		
		// The result holds nine entries: eight bodyboard tricks plus none, which has no timing
		// goals, gain or animations.
		return _trickConfiguration;
	}

	//--
	public Dictionary<string, YRTurn> getTurns()
	{
		Dictionary<string, YRTurn> _turnConfiguration = new Dictionary<string, YRTurn>();
		
		// CUTBACK
		_turnConfiguration["cutback"] = new YRTurn("cutback");
		// Cutback is the only turn, and its goals use rider_height_top and wave_breaking_flat,
		// which no trick uses.
		_turnConfiguration["cutback"].setTimingGoals("rider_angle_up", "rider_speed_fast", "rider_height_top", "wave_breaking_flat", "wave_hollow_normal", 0f);
		
		return _turnConfiguration;
	}

	//--
	public Dictionary<string,string> getEngineTricksKeyConfig()
	{
		// Built with Add, so a repeated code would throw. It covers the eight bodyboard tricks but
		// not none, which therefore has no key entry.
		Dictionary<string, string> _keyConfiguration = new Dictionary<string, string>();

		// FORWARD SPIN Bodyboard
		_keyConfiguration.Add("forward_spin_bodyboard", "ER");

		// REVERSE SPIN Bodyboard
		_keyConfiguration.Add("reverse_spin_bodyboard", "RE");

		// EL ROLLO Bodyboard
		_keyConfiguration.Add("el_rollo_bodyboard", "EF");
		
		// INVERT AIR Bodyboard
		_keyConfiguration.Add("invert_air_bodyboard", "FE");

		// FORWARD AIR Bodyboard
		_keyConfiguration.Add("forward_air_bodyboard", "EV");
				
		// REVERSE AIR Bodyboard
		_keyConfiguration.Add("reverse_air_bodyboard", "VE");
		
		// ARS Bodyboard
		_keyConfiguration.Add("ars_bodyboard", "GE");
		
		// BACKFLIP Bodyboard
		_keyConfiguration.Add("backflip_bodyboard", "EG");

		return _keyConfiguration;
	}

	//--
	public Dictionary<string,string> getEngineTurnsKeyConfig()
	{
		// Only cutback gets a key entry, matching the single turn in getTurns.
		Dictionary<string, string> _keyConfiguration = new Dictionary<string, string>();
		
		// CUTBACK
		_keyConfiguration.Add("cutback", "RightArrow_LeftArrow");
		
		return _keyConfiguration;
	}

	//--
	public Dictionary<YRSwipeDirection,string> getEngineTricksSwipeConfig()
	{
		// The keys are the eight swipe directions, each mapped to a different bodyboard trick, so
		// no trick appears twice and none has no direction.
		Dictionary<YRSwipeDirection,string> _swipeConfiguration = new Dictionary<YRSwipeDirection,string>();

		// EL ROLLO Bodyboard
		_swipeConfiguration.Add(YRSwipeDirection.N, "el_rollo_bodyboard");

		// FORWARD SPIN Bodyboard
		_swipeConfiguration.Add(YRSwipeDirection.E, "forward_spin_bodyboard");

		// INVERT AIR Bodyboard
		_swipeConfiguration.Add(YRSwipeDirection.S, "invert_air_bodyboard");

		// REVERSE SPIN Bodyboard
		_swipeConfiguration.Add(YRSwipeDirection.W, "reverse_spin_bodyboard");

		// FORWARD AIR Bodyboard
		_swipeConfiguration.Add(YRSwipeDirection.NE, "forward_air_bodyboard");
				
		// REVERSE AIR Bodyboard
		_swipeConfiguration.Add(YRSwipeDirection.NW, "reverse_air_bodyboard");

		// ARS Bodyboard
		_swipeConfiguration.Add(YRSwipeDirection.SE, "ars_bodyboard");
		
		// BACKFLIP Bodyboard
		_swipeConfiguration.Add(YRSwipeDirection.SW, "backflip_bodyboard");

		return _swipeConfiguration;
	}

	//--
	public void equipItemOnUser(string _type, string _subType, string _textureId)
	{
		// Gear changes go through the user object, which records them and sends the config_changed
		// event.
		getUser().equipItem(_type, _subType, _textureId);
	}

	//--
	public void takeoffItemOnUser(string _type, string _subType)
	{
		getUser().takeoffItem(_type, _subType);
	}

	//--
	public bool isItemUsedOnUser(string _item)
	{
		return getUser().isItemUsed(_item);
	}

	//--
	public YRRiderConfiguration getUserConfiguration()
	{
		// Returns the user's live configuration object, not a copy.
		return getUser().getConfiguration();
	}
}
