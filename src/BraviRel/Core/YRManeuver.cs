/*
 * Builds the maneuver tables for two sports: GetManeuvers picks one of two builder methods from an
 * integer, and each builder creates YRManeuver objects, configures them through a fixed run of
 * setter calls and returns them in a new list in the order they were added. Some entries refer to
 * an earlier entry of the same list by its name string. Some carry a separately built variant that
 * is attached with setExtraVersion rather than added to the list. The class keeps no state, so
 * every call allocates fresh objects and callers never share a list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static factory with no fields; every value lives in the method bodies as literal arguments, so
/// changing a maneuver means editing its block below.
/// </summary>
public class YRManeuverFactory
{
	/// <summary>
	/// Only the value 2 selects the bodyboard table; any other integer, including 0, negative or
	/// unknown values, falls through to the surf table, so this never returns null.
	/// </summary>
	public static List<YRManeuver> GetManeuvers(int _sport)
	{
		if (_sport == 2)
		{
			return GetManeuvers_bodyboard();
		}
		return GetManeuvers_surf();
	}

	/// <summary>
	/// In every block the third constructor argument matches the calls that follow it: 0 goes with
	/// addAnimation and setGain(0, ...), 1 with addExitAnimation and setGain(2, ...), and 2 with
	/// setAirConfig, addAirAnimation and setGain(1, ...). A new entry should keep this pairing to
	/// stay consistent with the rest of the table.
	/// </summary>
	public static List<YRManeuver> GetManeuvers_surf()
	{
		// The order of the Add calls sets the list order; blocks built into mvExtra are never
		// passed to Add.
		List<YRManeuver> table = new List<YRManeuver>();

		// mv and mvExtra are reused for every block. An extra is built into mvExtra just before
		// its parent, so it is still held when the parent calls setExtraVersion; once mvExtra is
		// reassigned, the earlier extra can be reached only through its parent.
		YRManeuver mv = null;
		YRManeuver mvExtra = null;

		// --- Roller ---
		mv = new YRManeuver("roller", 100, 0,
							-45f, 90f, 0f,
							string.Empty, false, 0f);
		// Standalone entries such as roller pass two keys here, while the chained entries below
		// pass one key and an empty second key.
		mv.setKeyConfig("maneuver_left", "maneuver_top");
		mv.addAnimation(0.79f, 0.5f, 0.91f, 0.60f,
						0,
						false, 0, 0, 0);
		// Every setTimingRiderMin call in this file passes its three string keys in the same
		// order: angle, then speed, then height.
		mv.setTimingRiderMin("rider_angle_max",
							 "rider_speed_fast",
							 "rider_height_max");
		// Each setTimingArea call pairs a TIMING_* constant with two floats; for roller the
		// AMAZING pair (0.50, 3.25) lies inside the GOOD pair (0.25, 4.50).
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4.50f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.50f, 3.25f);
		mv.setGain(0,
				   "speed_balance_normal",
				   "speed_balance_normal");
		table.Add(mv);

		// --- Tail blow ---
		mv = new YRManeuver("tail_blow", 101, 1,
							-30f, 0f, -45f,
							"roller", true, 0.5f);
		// The constructor names "roller" as the earlier entry and uses 101, one above roller's
		// 100. The chain goes on with tail_blow_slide (102) and tail_blow_slide_reverse (103),
		// each naming the entry before it, so these name strings must stay identical across
		// blocks. Chained entries configure no timing rider minimum and no timing area.
		mv.setKeyConfig("maneuver_top", string.Empty);
		mv.addExitAnimation(1.40f, 0.9f,
							0,
							false, 0, 0, 0);
		// setAnimationProgression appears only on chained entries built with addExitAnimation.
		// tail_blow passes 1.0, while tail_blow_slide, cutback and cutback_roundhouse pass 5.0.
		mv.setAnimationProgression(1.0f);
		mv.setGain(2,
				   "speed_balance_turn",
				   "speed_balance_turn");
		table.Add(mv);

		// --- Tail blow to slide ---
		mv = new YRManeuver("tail_blow_slide", 102, 1,
							-30f, -10f, 0f,
							"tail_blow", true, 0.1f);
		mv.setKeyConfig("maneuver_top", string.Empty);
		mv.addExitAnimation(1.04f, 0.6f,
							0,
							false, 0, 0, 0);
		mv.setAnimationProgression(5.0f);
		mv.setGain(2,
				   "speed_balance_turn",
				   "speed_balance_turn");
		table.Add(mv);

		// --- Tail blow to slide reverse ---
		mv = new YRManeuver("tail_blow_slide_reverse", 103, 0,
							-45f, -10f, -10f,
							"tail_blow_slide", false, 0f);
		// This chained entry is kind 0 rather than 1: its constructor passes false with 0f, and it
		// uses addAnimation, setGain(0, ...) and no setAnimationProgression.
		mv.setKeyConfig("maneuver_left", string.Empty);
		mv.addAnimation(0.625f, 0.5f, 0.1f, 0.2f,
						0,
						false, 0, 0, 0);
		mv.setGain(0,
				   "speed_balance_turn",
				   "speed_balance_turn");
		table.Add(mv);

		// --- Top turn ---
		mv = new YRManeuver("top_turn", 200, 1,
							-25f, -90f, 80f,
							string.Empty, true, 0.7f);
		// Head of the second chain (200, 201, 202). It names no earlier entry, yet it passes true
		// and 0.7f like the chained exit entries. Unlike them, it also has a second key and timing
		// settings.
		mv.setKeyConfig("maneuver_right", "maneuver_top");
		mv.addExitAnimation(0.8f, 0.6f,
							0,
							false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_normal",
							 "rider_height_top");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.0f, 4.75f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.25f, 3.0f);
		mv.setGain(2,
				   "speed_balance_turn",
				   "speed_balance_turn");
		table.Add(mv);

		// --- Cutback ---
		mv = new YRManeuver("cutback", 201, 1,
							10f, -175f, -90f,
							"top_turn", true, 0.5f);
		// cutback names top_turn and is itself named by cutback_roundhouse, one step further along
		// the chain.
		mv.setKeyConfig("maneuver_top", string.Empty);
		mv.addExitAnimation(1.333f, 0.9f,
							0,
							false, 0, 0, 0);
		mv.setAnimationProgression(5.0f);
		mv.setGain(2,
				   "speed_balance_turn",
				   "speed_balance_turn");
		table.Add(mv);

		// --- Cutback roundhouse ---
		mv = new YRManeuver("cutback_roundhouse", 202, 1,
							-20f, -240f, -175f,
							"cutback", true, 0.5f);
		mv.setKeyConfig("maneuver_right", string.Empty);
		mv.addExitAnimation(1f, 1.10f,
							0,
							false, 0, 0, 0);
		mv.setAnimationProgression(5.0f);
		mv.setGain(2,
				   "speed_balance_turn",
				   "speed_balance_turn");
		table.Add(mv);

		// --- Air extra ---
		mvExtra = new YRManeuver("air_extra", 1100, 2,
								 0f, 0f, 0f,
								 string.Empty, false, 0f);
		// air_extra is built before air and attached to it through setExtraVersion; it is never
		// added to the table. It repeats air's key pair (left, bottom) but has its own air config,
		// animation and timing, and its gain strings are reversed: good, bad against air's bad,
		// good.
		mvExtra.setKeyConfig("maneuver_left", "maneuver_bottom");
		mvExtra.setAirConfig(0.5f, 0.8f, 0.8f);
		mvExtra.setTimingRiderMin("rider_angle_max",
							 "rider_speed_max",
							 "rider_height_max");
		mvExtra.addAirAnimation(0.708f, 0.916f, 1f, 0.85f,
						 0,
						 false, 0, 0, 0);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 1.75f);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.50f, 1.25f);
		mvExtra.setGain(1,
				   "speed_balance_good",
				   "speed_balance_bad");

		// --- Air ---
		mv = new YRManeuver("air", 300, 2,
							0f, 0f, 0f,
							string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_left", "maneuver_bottom");
		mv.setAirConfig(0.3f, 0.8f, 0.5f);
		mv.addAirAnimation(0.667f, 0.542f, 1.04f, 0.85f,
						 0,
						 false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4.75f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.75f, 3f);
		mv.setGain(1,
				   "speed_balance_bad",
				   "speed_balance_good");
		// This must run while mvExtra still refers to air_extra, before the next extra block
		// reassigns the variable.
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// --- Check turn ---
		mv = new YRManeuver("check_turn", 400, 0,
							-10f, 0f, 0f,
							string.Empty, false, 0f);
		// Standalone entry with no chain and no extra; it sets keys, animation, rider minimum,
		// timing and gain only.
		mv.setKeyConfig("maneuver_top", "maneuver_left");
		mv.addAnimation(0.625f, 0.5f, 0.45f, 0.5f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_horizontal",
							 "rider_speed_normal",
							 "rider_height_middle");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 1f,    3f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 3f, 4f);
		mv.setGain(0,
				   "speed_balance_bad",
				   "speed_balance_good");
		table.Add(mv);

		// --- Power carve ---
		mv = new YRManeuver("power_carve", 500, 0,
							-10f, -30f, 80f,
							string.Empty, false, 0f);
		// power_carve (500) is followed by power_carve_slide (501), a one-step chain. The slide
		// passes 0.1f to the constructor, the same value tail_blow_slide uses, and 2f to
		// setAnimationProgression.
		mv.setKeyConfig("maneuver_top", "maneuver_right");
		mv.addAnimation(1.29f, 0.65f, 0.916f, 0.7f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_top");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 2.5f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.25f, 1.75f);
		mv.setGain(0,
				   "speed_balance_bad",
				   "speed_balance_good");
		table.Add(mv);

		// --- Power carve slide ---
		mv = new YRManeuver("power_carve_slide", 501, 1,
							-10f, -8f, -30f,
							"power_carve", true, 0.1f);
		mv.setKeyConfig("maneuver_right", string.Empty);
		mv.addExitAnimation(0.625f, 0.6f,
						   0,
						   false, 0, 0, 0);
		mv.setAnimationProgression(2f);
		mv.setGain(2,
				   "speed_balance_turn",
				   "speed_balance_turn");
		table.Add(mv);

		// --- Air reverse extra ---
		mvExtra = new YRManeuver("air_reverse_extra", 1200, 2,
								 0f, 0f, 0f,
								 string.Empty, false, 0f);
		// Apart from the second constructor value, this extra differs from air_reverse mainly in
		// the first setAirConfig value (0.5 here, 0.3 there); the addAirAnimation arguments are
		// identical.
		mvExtra.setKeyConfig("maneuver_right", "maneuver_bottom");
		mvExtra.setAirConfig(0.5f, 1f, 1f);
		mvExtra.addAirAnimation(0.833f, 0.625f, 0.875f, 0.7f,
						 0,
						 false, 0, 0, 0);
		mvExtra.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_top");
		mvExtra.setGain(1,
				   "speed_balance_bad",
				   "speed_balance_good");

		// --- Air reverse ---
		mv = new YRManeuver("air_reverse", 600, 2,
							0f, 0f, 0f,
							string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_right", "maneuver_bottom");
		mv.setAirConfig(0.3f, 1f, 1f);
		mv.addAirAnimation(0.833f, 0.625f, 0.875f, 0.7f,
						 0,
						 false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_max",
							 "rider_speed_max",
							 "rider_height_max");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4.25f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 1f, 2.75f);
		mv.setGain(1,
				   "speed_balance_good",
				   "speed_balance_bad");
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// --- Layback extra ---
		mvExtra = new YRManeuver("layback_extra", 700, 0,
								 -30f, -30f, 80f,
								 string.Empty, false, 0f);
		// Like its parent layback, this extra is kind 0, so it uses addAnimation rather than the
		// air calls. Its timing areas equal layback's (0.25 to 3.75 and 0.5 to 2), while its
		// angles and animation differ.
		mvExtra.setKeyConfig("maneuver_left", "maneuver_right");
		mvExtra.addAnimation(0.883f, 0.65f, 1.833f, 1.30f,
						 0,
						 false, 0, 0, 0);
		mvExtra.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_top");
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 3.75f);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.5f, 2f);
		mvExtra.setGain(0,
					 "speed_balance_normal",
					 "speed_balance_normal");

		// --- Layback ---
		mv = new YRManeuver("layback", 1400, 0,
							-45f, -45f, 80f,
							string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_left", "maneuver_right");
		mv.addAnimation(1.25f, 0.6f, 1.25f, 0.65f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_top");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 3.75f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.5f, 2f);
		mv.setGain(0,
				   "speed_balance_normal",
				   "speed_balance_normal");
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// --- Carving 360 extra ---
		mvExtra = new YRManeuver("carving_360_extra", 800, 0,
								 -30f, -20f, 60f,
								 string.Empty, false, 0f);
		// carving_360_extra shares its keys, angles, rider minimum, timing areas and gain with
		// carving_360 below. Only the second constructor value (800 against 1300) and the
		// animation arguments differ.
		mvExtra.setKeyConfig("maneuver_right", "maneuver_left");
		mvExtra.addAnimation(0.833f, 0.57f, 0.833f, 0.6f,
						0,
						false, 0, 0, 0);
		mvExtra.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_top");
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4.25f);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.75f, 3.25f);
		mvExtra.setGain(0,
					 "speed_balance_normal",
					 "speed_balance_normal");

		// --- Carving 360 ---
		mv = new YRManeuver("carving_360", 1300, 0,
							-30f, -20f, 60f,
							string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_right", "maneuver_left");
		mv.addAnimation(0.958f, 0.5f, 1.08f, 0.75f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_top");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4.25f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.75f, 3.25f);
		mv.setGain(0,
				   "speed_balance_normal",
				   "speed_balance_normal");
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// --- Nose pick extra ---
		mvExtra = new YRManeuver("nosepick_extra", 900, 2,
								 0f, 0f, 0f,
								 string.Empty, false, 0f);
		// This is the only pairing in either table whose extra differs in kind from its parent:
		// nosepick_extra is an air entry (2), while nosepick is a kind 0 entry built with
		// addAnimation.
		mvExtra.setKeyConfig("maneuver_bottom", "maneuver_left");
		mvExtra.setAirConfig(0.3f, 0.5f, 1f);
		mvExtra.addAirAnimation(1f, 0.625f, 1.416f, 0.9f,
						0,
						false, 0, 0, 0);
		mvExtra.setTimingRiderMin("rider_angle_max",
							 "rider_speed_max",
							 "rider_height_max");
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 1.5f);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.5f, 1f);
		mvExtra.setGain(1,
				   "speed_balance_good",
				   "speed_balance_bad");

		// --- Nose pick ---
		mv = new YRManeuver("nosepick", 1000, 0,
							-30f, -30f, 80f,
							string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_bottom", "maneuver_left");
		mv.addAnimation(1.41f, 0.58f, 1.667f, 1.10f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_max",
							 "rider_speed_fast",
							 "rider_height_max");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 3.25f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.5f, 2f);
		mv.setGain(0,
				   "speed_balance_bad",
				   "speed_balance_good");
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// The returned list holds the 15 entries passed to Add; the five extras can be reached
		// only through setExtraVersion on their parents.
		return table;
	}

	/// <summary>
	/// Uses the same building pattern and the same kind-to-call pairing as the surf table. The
	/// second constructor values repeat across the two tables (100 is roller there and
	/// forward_spin_bodyboard here), so they are unique only within one list.
	/// </summary>
	public static List<YRManeuver> GetManeuvers_bodyboard()
	{
		List<YRManeuver> table = new List<YRManeuver>();

		YRManeuver mv = null;
		YRManeuver mvExtra = null;

		// --- Forward Spin BodyBoard ---
		mv = new YRManeuver("forward_spin_bodyboard", 100, 0,
							-38f, -10f, 0f,
		                    string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_left", "maneuver_right");
		mv.addAnimation(1.20f, 0.7f, 0.833f, 0.6f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_horizontal",
							 "rider_speed_normal",
							 "rider_height_middle");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 5f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 1.25f, 4f);
		mv.setGain(0,
				   "speed_balance_normal",
				   "speed_balance_normal");
		table.Add(mv);

		// --- Cutback speed check ---
		mv = new YRManeuver("cutback_speedcheck", 200, 1,
							-10f, -90f, 80f,
							string.Empty, true, 0.7f);
		// Mirrors the surf top_turn chain head: same value 200, kind 1, true with 0.7f and
		// identical timing areas. It is followed by cutback_full (201) and cutback_reverse (202),
		// which each name the entry before them.
		mv.setKeyConfig("maneuver_right", "maneuver_top");
		mv.addExitAnimation(1.04f, 0.7f,
							0,
							false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_normal",
							 "rider_height_top");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.0f, 4.75f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.25f, 3.0f);
		mv.setGain(2,
				   "speed_balance_turn",
				   "speed_balance_turn");
		table.Add(mv);

		// --- Cutback full ---
		mv = new YRManeuver("cutback_full", 201, 1,
							0f, -175f, -90f,
							"cutback_speedcheck", true, 0.5f);
		mv.setKeyConfig("maneuver_top", string.Empty);
		mv.addExitAnimation(1.04f, 0.85f,
							0,
							false, 0, 0, 0);
		mv.setAnimationProgression(5.0f);
		mv.setGain(2,
				   "speed_balance_turn",
				   "speed_balance_turn");
		table.Add(mv);

		// --- Cutback reverse ---
		mv = new YRManeuver("cutback_reverse", 202, 1,
							-20f, -240f, -175f,
							"cutback_full", true, 0.5f);
		// Its angles, key, exit animation and progression equal surf's cutback_roundhouse; only
		// the earlier name it refers to differs.
		mv.setKeyConfig("maneuver_right", string.Empty);
		mv.addExitAnimation(1f, 1.10f,
							0,
							false, 0, 0, 0);
		mv.setAnimationProgression(5.0f);
		mv.setGain(2,
				   "speed_balance_turn",
				   "speed_balance_turn");
		table.Add(mv);

		// --- El Rollo extra ---
		mvExtra = new YRManeuver("el_rollo_extra", 400, 2,
								 0f, 0f, 0f,
								 string.Empty, false, 0f);
		// Shares its key pair and animation with el_rollo_bodyboard. Its first air config value is
		// 0.5 against the parent's 0, and its gain strings are normal, normal instead of good,
		// bad.
		mvExtra.setKeyConfig("maneuver_bottom", "maneuver_top");
		mvExtra.setAirConfig(0.5f, 0.5f, 0.5f);
		mvExtra.addAirAnimation(0.833f, 0.791f, 1f, 0.7f,
								0,
								false, 0, 0, 0);
		mvExtra.setTimingRiderMin("rider_angle_max",
							 "rider_speed_max",
							 "rider_height_max");
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 3f);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.50f, 1.75f);
		mvExtra.setGain(1,
				   "speed_balance_normal",
				   "speed_balance_normal");

		// --- El Rollo bodyboard ---
		mv = new YRManeuver("el_rollo_bodyboard", 300, 2,
							0f, 0f, 0f,
							string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_bottom", "maneuver_top");
		mv.setAirConfig(0f, 0.5f, 0.5f);
		mv.addAirAnimation(0.833f, 0.791f, 1f, 0.7f,
						   0,
						   false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4.75f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.75f, 3f);
		mv.setGain(1,
				   "speed_balance_good",
				   "speed_balance_bad");
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// --- Reverse Spin BodyBoard ---
		mv = new YRManeuver("reverse_spin_bodyboard", 500, 0,
							-57f, -10f, 45f,
							string.Empty, false, 0f);
		// One of only two kind 0 entries in this table, with forward_spin_bodyboard; neither
		// belongs to a chain or carries an extra.
		mv.setKeyConfig("maneuver_right", "maneuver_left");
		mv.addAnimation(1.50f, 0.85f, 0.75f, 0.7f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_max",
							 "rider_speed_normal",
							 "rider_height_max");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4.25f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.25f, 3.25f);
		mv.setGain(0,
				   "speed_balance_normal",
				   "speed_balance_normal");
		table.Add(mv);

		// --- Reverse air extra ---
		mvExtra = new YRManeuver("reverse_air_extra", 1200, 2,
								 0f, 0f, 0f,
								 string.Empty, false, 0f);
		mvExtra.setKeyConfig("maneuver_top", "maneuver_left");
		mvExtra.setAirConfig(0f, 0.5f, 0.5f);
		mvExtra.addAirAnimation(1.792f, 1.625f, 1.083f, 0.9f,
								0,
								false, 0, 0, 0);
		mvExtra.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 2f);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.5f, 1.25f);
		mvExtra.setGain(1,
				   "speed_balance_good",
				   "speed_balance_bad");

		// --- Reverse air bodyboard ---
		mv = new YRManeuver("reverse_air_bodyboard", 600, 2,
							0f, 0f, 0f,
							string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_top", "maneuver_left");
		mv.setAirConfig(0.2f, 0.6f, 0.5f);
		mv.addAirAnimation(1.25f, 1.667f, 1.04f, 0.8f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4.75f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.50f, 3.0f);
		mv.setGain(1,
				   "speed_balance_good",
				   "speed_balance_bad");
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// --- Ars extra ---
		mvExtra = new YRManeuver("ars_extra", 1300, 2,
								 0f, 0f, 0f,
								 string.Empty, false, 0f);
		// ars_extra and ars_bodyboard pass identical keys, air config, animation, rider minimum
		// and gain; they differ only in the second constructor value and the timing areas.
		mvExtra.setKeyConfig("maneuver_left", "maneuver_top");
		mvExtra.setAirConfig(0f, 0.5f, 0.5f);
		mvExtra.addAirAnimation(1.208f, 1.25f, 1.417f, 1f,
						0,
						false, 0, 0, 0);
		mvExtra.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_GOOD,   0.25f, 1.75f);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.5f, 1.25f);
		mvExtra.setGain(1,
				   "speed_balance_good",
				   "speed_balance_bad");

		// --- Ars bodyboard ---
		mv = new YRManeuver("ars_bodyboard", 700, 2,
							0f, 0f, 0f,
							string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_left", "maneuver_top");
		mv.setAirConfig(0f, 0.5f, 0.5f);
		mv.addAirAnimation(1.208f, 1.25f, 1.417f, 1f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4.25f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.75f, 2.5f);
		mv.setGain(1,
				   "speed_balance_good",
				   "speed_balance_bad");
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// --- Invert air extra ---
		mvExtra = new YRManeuver("invert_air_extra", 1400, 2,
								 0f, 0f, 0f,
								 string.Empty, false, 0f);
		// Against invert_air_bodyboard, this extra changes the first air config value (0 against
		// 0.39), the last animation value (0.85 against 0.9), the timing areas and the gain
		// strings.
		mvExtra.setKeyConfig("maneuver_top", "maneuver_bottom");
		mvExtra.setAirConfig(0f, 0.5f, 0.5f);
		mvExtra.addAirAnimation(1.875f, 2.04f, 1.29f, 0.85f,
						0,
						false, 0, 0, 0);
		mvExtra.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_GOOD,   0.25f,  1.75f);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.5f, 1.25f);
		mvExtra.setGain(1,
				   "speed_balance_normal",
				   "speed_balance_normal");

		// --- Invert air bodyboard ---
		mv = new YRManeuver("invert_air_bodyboard", 800, 2,
							0f, 0f, 0f,
							string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_top", "maneuver_bottom");
		mv.setAirConfig(0.39f, 0.6f, 0.5f);
		mv.addAirAnimation(1.875f, 2.04f, 1.29f, 0.9f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.75f, 2.25f);
		mv.setGain(1,
				   "speed_balance_bad",
				   "speed_balance_good");
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// --- Forward air extra ---
		mvExtra = new YRManeuver("forward_air_extra", 1500, 2,
								 0f, 0f, 0f,
								 string.Empty, false, 0f);
		mvExtra.setKeyConfig("maneuver_bottom", "maneuver_right");
		mvExtra.setAirConfig(0f, 0.5f, 0.5f);
		mvExtra.addAirAnimation(1.875f, 1.667f, 1.583f, 0.9f,
						0,
						false, 0, 0, 0);
		mvExtra.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 1.75f);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.75f, 1.25f);
		mvExtra.setGain(1,
				   "speed_balance_good",
				   "speed_balance_bad");

		// --- Forward air bodyboard ---
		mv = new YRManeuver("forward_air_bodyboard", 900, 2,
							0f, 0f, 0f,
							string.Empty, false, 0f);
		mv.setKeyConfig("maneuver_bottom", "maneuver_right");
		mv.setAirConfig(0.2f, 0.5f, 0.5f);
		mv.addAirAnimation(1.875f, 1.667f, 1.583f, 0.9f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD, 0.25f, 4f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.50f, 2f);
		mv.setGain(1,
				   "speed_balance_good",
				   "speed_balance_bad");
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// --- Backflip extra ---
		mvExtra = new YRManeuver("backflip_extra", 1100, 2,
								 0f, 0f, 0f,
								 string.Empty, false, 0f);
		mvExtra.setKeyConfig("maneuver_right", "maneuver_bottom");
		mvExtra.setAirConfig(0f, 0.5f, 0.5f);
		mvExtra.addAirAnimation(1.208f, 1.625f, 1.417f, 1.1f,
						0,
						false, 0, 0, 0);
		mvExtra.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_GOOD,   0.25f,  1.5f);
		mvExtra.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.5f,  1f);
		mvExtra.setGain(1,
				   "speed_balance_bad",
				   "speed_balance_good");

		// --- Backflip bodyboard ---
		mv = new YRManeuver("backflip_bodyboard", 1000, 2,
							0f, 0f, 0f,
							string.Empty, false, 0f);
		// Both backflip entries put bad before good in setGain, as invert_air_bodyboard does,
		// while the other bodyboard air parents put good first.
		mv.setKeyConfig("maneuver_right", "maneuver_bottom");
		mv.setAirConfig(0.3f, 0.8f, 0.5f);
		mv.addAirAnimation(1.208f, 1.125f, 1.417f, 1.23f,
						0,
						false, 0, 0, 0);
		mv.setTimingRiderMin("rider_angle_up",
							 "rider_speed_fast",
							 "rider_height_max");
		mv.setTimingArea(YRTimingCalculator.TIMING_GOOD,   0.25f, 3.25f);
		mv.setTimingArea(YRTimingCalculator.TIMING_AMAZING, 0.5f,  2f);
		mv.setGain(1,
				   "speed_balance_bad",
				   "speed_balance_good");
		mv.setExtraVersion(mvExtra);
		table.Add(mv);

		// The returned list holds the 11 entries passed to Add; the six extras can be reached only
		// through setExtraVersion on their parents.
		return table;
	}

}
