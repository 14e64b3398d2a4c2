using System;
using System.Collections.Generic;

public class ISSurfEngineUserStats {
	// Constants
	public const string CATEGORY_RIDING = "riding";
	public const string CATEGORY_BARREL = "barrel";
	public const string CATEGORY_MANEUVER = "maneuver";

	public const string FIELD_RIDING_SUM_NUMBER = "rsn";
	public const string FIELD_RIDING_SUM_LENGTH = "rsl";
	public const string FIELD_RIDING_MAX_SCORE = "rms";
	public const string FIELD_RIDING_MAX_LENGTH = "rml";

	public const string FIELD_BARREL_SUM_NUMBER = "bsn";
	public const string FIELD_BARREL_SUM_LENGTH = "bsl";
	public const string FIELD_BARREL_MAX_LENGTH = "bml";
	public const string FIELD_BARREL_MAX_SCORE = "bms";
	public const string FIELD_BARREL_MAX_NUMBER = "bmn";
	public const string FIELD_BARREL_SUM_CLAIM = "bsc";
	public const string FIELD_BARREL_SUM_SUPERDEEP = "bsd";
	public const string FIELD_BARREL_SUM_SUPERLONG = "bst";

	public const string FIELD_MANEUVER_SUM_NUMBER = "msn";
	public const string FIELD_MANEUVER_SUM_AMAZING = "msa";

	// Definition of field/keys/etc.
	protected static Dictionary<string, ISSurfEngineUserStatsField> Fields;

	// Member properties
	protected Dictionary<string, int> __values;


	public ISSurfEngineUserStats() {
		init();
	}


	protected void init() {
		// Create the field list (once)
		createFields();

		// Create the stat values list
		__values = new Dictionary<string, int>();
	}


	protected void createFields() {
		// No need to init more than once
		if(Fields != null) return;

		// Create the list
		Fields = new Dictionary<string, ISSurfEngineUserStatsField>();

		// Store a key='' value
		string result = Localization.instance.Get("");

		// Keys
		AddField(FIELD_RIDING_SUM_NUMBER, CATEGORY_RIDING, "number", ISSurfEngineUserStatsField.TYPE_SUM, ISSurfEngineUserStatsField.DATA_INT, _isRanking:true);
		AddField(FIELD_RIDING_SUM_LENGTH, CATEGORY_RIDING, "length", ISSurfEngineUserStatsField.TYPE_SUM, ISSurfEngineUserStatsField.DATA_SECONDS, _isRanking:true);
		AddField(FIELD_RIDING_MAX_SCORE, CATEGORY_RIDING, "score", ISSurfEngineUserStatsField.TYPE_MAX, ISSurfEngineUserStatsField.DATA_POINTS, _isRanking:true);
		AddField(FIELD_RIDING_MAX_LENGTH, CATEGORY_RIDING, "length", ISSurfEngineUserStatsField.TYPE_MAX, ISSurfEngineUserStatsField.DATA_SECONDS);
		
		AddField(FIELD_BARREL_SUM_NUMBER, CATEGORY_BARREL, "barrel_number", ISSurfEngineUserStatsField.TYPE_SUM, ISSurfEngineUserStatsField.DATA_INT, _isRanking:true);
		AddField(FIELD_BARREL_SUM_LENGTH, CATEGORY_BARREL, "barrel_length", ISSurfEngineUserStatsField.TYPE_SUM, ISSurfEngineUserStatsField.DATA_SECONDS, _isRanking:true);
		AddField(FIELD_BARREL_MAX_LENGTH, CATEGORY_BARREL, "barrel_length_max", ISSurfEngineUserStatsField.TYPE_MAX, ISSurfEngineUserStatsField.DATA_SECONDS, _isRanking:true);
		AddField(FIELD_BARREL_MAX_SCORE, CATEGORY_BARREL, "barrel_score_max", ISSurfEngineUserStatsField.TYPE_MAX, ISSurfEngineUserStatsField.DATA_POINTS, _isRanking:true);
		AddField(FIELD_BARREL_MAX_NUMBER, CATEGORY_BARREL, "barrel_number", ISSurfEngineUserStatsField.TYPE_MAX, ISSurfEngineUserStatsField.DATA_INT);
		AddField(FIELD_BARREL_SUM_CLAIM, CATEGORY_BARREL, "barrel_claim_number", ISSurfEngineUserStatsField.TYPE_SUM, ISSurfEngineUserStatsField.DATA_INT, _isRanking:true);
		AddField(FIELD_BARREL_SUM_SUPERDEEP, CATEGORY_BARREL, "barrel_superdeep_number", ISSurfEngineUserStatsField.TYPE_SUM, ISSurfEngineUserStatsField.DATA_INT, _isRanking:true);
		AddField(FIELD_BARREL_SUM_SUPERLONG, CATEGORY_BARREL, "barrel_superlong_number", ISSurfEngineUserStatsField.TYPE_SUM, ISSurfEngineUserStatsField.DATA_INT, _isRanking:true);

		// Summed up fields for tricks
		AddField(FIELD_MANEUVER_SUM_NUMBER, CATEGORY_MANEUVER, "maneuver_number", ISSurfEngineUserStatsField.TYPE_SUM, ISSurfEngineUserStatsField.DATA_INT, true, true);
		AddField(FIELD_MANEUVER_SUM_AMAZING, CATEGORY_MANEUVER, "maneuver_amazing_number", ISSurfEngineUserStatsField.TYPE_SUM, ISSurfEngineUserStatsField.DATA_INT, true, true);
	}

	protected static void AddField(string _code, string _category, string _field, int _type, int _data, bool _isRanking = false, bool _isManeuver = false) {
		ISSurfEngineUserStatsField newField = new ISSurfEngineUserStatsField(_code, _category, _field, _type, _data, _isRanking, _isManeuver);
		Fields.Add(_code, newField);
	}

	public static ISSurfEngineUserStatsField FindField(string _code) {
		if(Fields.ContainsKey(_code)) {
			return Fields[_code];
		}

		return null;
	}

	public void reset() {
		__values.Clear();
	}

	public void import(string _input) {
		// Reset
		reset();

		// Fill our dictionary from string
		Dictionary<string, string> values = ISString.DeserializeDictionary(_input, ']', '[', "default");
		foreach(KeyValuePair<string, string> pair in values) {
			// Add only if the value is not empty
			if(!string.IsNullOrEmpty(pair.Value)) {
				__values.Add(pair.Key, ISString.ParseInt(pair.Value, 0));
			}
		}
	}

	public string export() {
		return ISString.Serialize(__values, ']', '[');
	}

	public string merge(string _other) {
		// Deserialize the other string for comparison
		Dictionary<string, string> otherValues = ISString.DeserializeDictionary(_other, ']', '[', "default");
		
		// Integrate only bigger values to the current values
		foreach(KeyValuePair<string, string> pair in otherValues) {
			// Get both values
			int pairVal = ISString.ParseInt(pair.Value, 0);
			int ourVal = getValue(pair.Key);
			
			// Compare both values
			if(pairVal > ourVal) {
				// Store this new value
				setValue(pair.Key, pairVal);
			}
		}
		
		// Return the final serialized string
		return export();
	}

	public int getValue(string _field, int _default = 0) {
		if(__values.ContainsKey(_field)) {
			return __values[_field];
		}
		return _default;
	}

	public void setValue(string _field, int _value) {
		if(__values.ContainsKey(_field)) {
			__values[_field] = _value;
		} else {
			__values.Add(_field, _value);
		}
	}

	public bool saveRunStats(YREngineRunScore _score) {
		bool anyValueChanged = false;

		// Go through our fields and calculate new values.
		foreach(KeyValuePair<string, ISSurfEngineUserStatsField> pair in Fields) {
			// Maneuvers are handled per trick
			if(!pair.Value.isManeuver()) {
				int value = _score.getStatsValue(pair.Value.getField());
				if(value != -1) {
					bool valueChanged = updateValue(pair.Value, pair.Key, value);
					if(valueChanged) {
						anyValueChanged = true;
					}
				}
			} else {
				// Get all the values we saved for this trick type
				Dictionary<string, int> statsValue = _score.getManeuverStatsValue(pair.Value.getField());
				
				// Go through each to update our values
				foreach(KeyValuePair<string, int> tricksValue in statsValue) {
					// Get the code for this maneuver stats field: field code followed by the trick key
					string code = pair.Key + tricksValue.Key;
					bool valueChanged = updateValue(pair.Value, code, tricksValue.Value);
					if(valueChanged) {
						anyValueChanged = true;
					}
				}
			}
		}

		return anyValueChanged;
	}

	protected bool updateValue(ISSurfEngineUserStatsField _field, string _code, int _newScore) {
		// Compute new value
		int currentValue = getValue(_code);
		int finalValue = _field.calculateValue(currentValue, _newScore);
		if(finalValue != currentValue) {
			// Store new value
			setValue(_code, finalValue);
			return true;
		}
		return false;
	}

	public Dictionary<ISSurfEngineUserStatsField, int> getStats() {
		Dictionary<ISSurfEngineUserStatsField, int> stats = new Dictionary<ISSurfEngineUserStatsField, int>();
		foreach(KeyValuePair<string, int> pair in __values) {
			ISSurfEngineUserStatsField field = FindField(pair.Key);
			if(field != null) {
				stats.Add(field, pair.Value);
			}
		}
		return stats;
	}

	public Dictionary<string, int> getValues() {
		return __values;
	}

	protected string isFieldCodeAManeuver(string _key) {
		// If a field starts with a maneuver prefix, we have a maneuver.
		if(_key.StartsWith(FIELD_MANEUVER_SUM_NUMBER)) {
			return FIELD_MANEUVER_SUM_NUMBER;
		}
		if(_key.StartsWith(FIELD_MANEUVER_SUM_AMAZING)) {
			return FIELD_MANEUVER_SUM_AMAZING;
		}
		return string.Empty;
	}

	public Dictionary<ISSurfEngineUserStatsField, Dictionary<string, int>> getTricksStats() {
		// Create tricks stats dictionary
		Dictionary<ISSurfEngineUserStatsField, Dictionary<string, int>> stats = new Dictionary<ISSurfEngineUserStatsField, Dictionary<string, int>>();
		
		// Go through our value dictionary and look for values that belong to tricks
		foreach(KeyValuePair<string, int> valuePair in __values) {
			// Get the field maneuver code
			string maneuverCode = isFieldCodeAManeuver(valuePair.Key);
			if(!string.IsNullOrEmpty(maneuverCode)) {
				// Found a trick value, get the field corresponding to this trick
				ISSurfEngineUserStatsField field = FindField(maneuverCode);
				if(field != null) {
					// At this point, maneuverCode looks like this: "msn" or "msa".
					// Extract the trick by replacing the maneuver code with ""
					string trickCode = valuePair.Key.Replace(maneuverCode, string.Empty);
					
					// If the stats dictionary does not contain the field yet, add it.
					if(!stats.ContainsKey(field)) {
						stats.Add(field, new Dictionary<string, int>());
					}
					stats[field].Add(trickCode, valuePair.Value);
				}
			}
		}

		// Return the constructed dictionary
		return stats;
	}

	public bool hasStats() {
		return (__values.Count > 0);
	}
}
