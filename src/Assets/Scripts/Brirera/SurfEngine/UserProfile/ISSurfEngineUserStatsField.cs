/*
 * Describes one user stat field: its code, category, source field name, its rule for combining
 * values (sum or max) and its data kind. calculateValue folds a new run's value into the stored
 * one. formatValueToString prints seconds fields from stored hundredths.
 */
using System;
using UnityEngine;

public class ISSurfEngineUserStatsField {
	// Constants
	public const int TYPE_SUM = 0;
	public const int TYPE_MAX = 1;

	public const int DATA_INT = 0;
	public const int DATA_POINTS = 1;
	public const int DATA_SECONDS = 2;

	// Member properties
	protected string __code;
	protected string __category;
	protected string __field;
	protected int __type;
	protected int __data;
	protected bool __isRanking;
	protected bool __isManeuver;

	public ISSurfEngineUserStatsField(string _code, string _category, string _field, int _type, int _data, bool _isRanking = false, bool _isManeuver = false) {
		__code = _code;
		__category = _category;
		__field = _field;
		__type = _type;
		__data = _data;
		__isRanking = _isRanking;
		__isManeuver = _isManeuver;
	}

	public bool isManeuver() { return __isManeuver; }
	public bool isRanking() { return __isRanking; }
	public bool isLength() { return (__data == DATA_SECONDS); }
	public string getField() { return __field; }
	public string getCode() { return __code; }

	public int calculateValue(int _currentValue, int _newScore) {
		if(__type == TYPE_SUM) {
			// For example, a current value of 12 and a new value of 5 give 17.
			return _currentValue + _newScore;	// New value = current + new one!
		} else if(__type == TYPE_MAX) {
			// With the same numbers, the result stays 12.
			return Math.Max(_currentValue, _newScore);	// New value = new one if higher than current one
		}
		// Any other type value leaves the stored value unchanged.
		return _currentValue;
	}

	public String formatValueToString(int _value) {
		String value = _value.ToString();
		if(__data == DATA_SECONDS) {
			// Seconds are stored as hundredths, so a value of 250 becomes 2.5 before formatting.
			float length = _value / 100f;
			value = ISString.FormatLength(length);
		}
		return value;
	}
}
