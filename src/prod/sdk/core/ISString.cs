/*
 * Converts between strings and values. It parses numbers in the invariant culture with fallback
 * defaults, writes lists and dictionaries as flat text with separators the caller picks and reads
 * them back, formats times and ride lengths, maps key names to Unity's KeyCode and hashes text
 * with MD5. The dictionary-of-lists writer nests the list writer inside the dictionary writer.
 * DeserializeDictionaryOfList undoes this in reverse order: it reads the entries first, then
 * splits each value into a list. A reader must get the same separators as the writer, and values
 * must not contain them, because nothing escapes them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class ISString
{
	//! splits at the first separator: { before, after } (after is empty without separator)
	public static string[] SplitFirst(string _str, char _sep)
	{
		int i = _str.IndexOf(_sep);
		// Only the first separator splits: "a=b=c" gives "a" and "b=c".
		return i < 0 ? new string[] { _str, string.Empty } : new string[] { _str.Substring(0, i), _str.Substring(i + 1) };
	}

	public static int ParseInt(string _str, int _default = 0)
	{
		int v;
		// NumberStyles.Integer allows surrounding whitespace and a leading sign but not thousands
		// separators. Text that does not parse, or that overflows int, gives _default.
		return int.TryParse(_str, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : _default;
	}

	public static float ParseFloat(string _str, float _default = 0f)
	{
		float v;
		// Because the culture is invariant, "1.5" parses on every device. "1,5" fails and gives
		// _default, since NumberStyles.Float does not allow thousands separators.
		return float.TryParse(_str, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : _default;
	}

	//! "a,b,c"
	public static string Serialize<T>(IEnumerable<T> _list, char _sep)
	{
		// Each item is written with its ToString. An empty list gives an empty string.
		return string.Join(_sep.ToString(), _list);
	}

	//! "key[value]key2[value2]" with _sepEntry=']' and _sepValue='['
	public static string Serialize<T>(Dictionary<string, T> _dict, char _sepEntry, char _sepValue)
	{
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, T> kv in _dict)
		{
			// Every entry ends with _sepEntry, the last one included: {a:1, b:2} gives "a[1]b[2]".
			// The order is the dictionary's enumeration order.
			sb.Append(kv.Key).Append(_sepValue).Append(kv.Value).Append(_sepEntry);
		}
		return sb.ToString();
	}

	//! "key[a,b]key2[c]"
	public static string Serialize(Dictionary<string, List<string>> _dict, char _sepEntry, char _sepValue, char _sepList)
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		foreach (KeyValuePair<string, List<string>> kv in _dict)
		{
			// Each list is first joined with _sepList, so _sepList must differ from both outer
			// separators, or the reader would split at the wrong places.
			d.Add(kv.Key, Serialize(kv.Value, _sepList));
		}
		return Serialize(d, _sepEntry, _sepValue);
	}

	//! empty string gives an empty list; empty items are kept (positions matter)
	public static List<string> DeserializeList(string _str, char _sep)
	{
		// Split keeps empty parts: "a,,b" gives three items, and a trailing separator gives an
		// empty last item.
		return string.IsNullOrEmpty(_str) ? new List<string>() : new List<string>(_str.Split(_sep));
	}

	//! an entry without _sepValue is stored under _defaultKey
	public static Dictionary<string, string> DeserializeDictionary(string _str, char _sepEntry, char _sepValue, string _defaultKey = "")
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		foreach (string entry in DeserializeList(_str, _sepEntry))
		{
			// The trailing _sepEntry that Serialize adds leaves an empty last piece, which is
			// skipped here: "a[1]b[2]" splits into "a[1", "b[2" and an empty piece.
			if (entry.Length == 0) continue;
			int i = entry.IndexOf(_sepValue);
			// A later entry with the same key overwrites an earlier one. Only the first _sepValue
			// splits, so a value may itself contain _sepValue.
			if (i < 0) dict[_defaultKey] = entry;
			else dict[entry.Substring(0, i)] = entry.Substring(i + 1);
		}
		return dict;
	}

	public static Dictionary<string, List<string>> DeserializeDictionaryOfList(string _str, char _sepEntry, char _sepValue, char _sepList)
	{
		Dictionary<string, List<string>> dict = new Dictionary<string, List<string>>();
		// The default key is used here, so a keyed entry is stored as usual and an entry without
		// _sepValue becomes a list under that key.
		foreach (KeyValuePair<string, string> kv in DeserializeDictionary(_str, _sepEntry, _sepValue))
		{
			dict.Add(kv.Key, DeserializeList(kv.Value, _sepList));
		}
		return dict;
	}

	//! seconds to "m:ss" (_short, minutes not capped) or "h:mm:ss"
	public static string FormatTime(int _seconds, bool _short)
	{
		// Negative input is clamped to zero. For 3725 s, the short form is "62:05" (TotalMinutes
		// 62.08 cut to 62) and the long form is "1:02:05".
		TimeSpan t = TimeSpan.FromSeconds(Math.Max(0, _seconds));
		return _short ? string.Format("{0}:{1:00}", (int)t.TotalMinutes, t.Seconds) : string.Format("{0}:{1:00}:{2:00}", (int)t.TotalHours, t.Minutes, t.Seconds);
	}

	//! a ride length in seconds: "12.34s"
	public static string FormatLength(float _length)
	{
		// The value is rounded to two decimals with a point whatever the locale: 3.456 gives
		// "3.46s".
		return _length.ToString("0.00", CultureInfo.InvariantCulture) + "s";
	}

	//! key name as in KeyCode ("E", "RightArrow", "LeftShift"); a digit gives AlphaN
	public static KeyCode ToKeyCode(string _key)
	{
		KeyCode code;
		// The parse ignores case, so "rightarrow" works, and an unknown name gives KeyCode.None. A
		// longer numeric string such as "13" is taken by Enum.TryParse as the enum's number, even
		// if no KeyCode has that number.
		if (_key.Length == 1 && char.IsDigit(_key[0])) _key = "Alpha" + _key;
		return Enum.TryParse(_key, true, out code) ? code : KeyCode.None;
	}

	public static string MD5(string _str)
	{
		byte[] hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(_str));
		// The digest of the UTF-8 bytes is given as 32 lowercase hex characters.
		return Convert.ToHexString(hash).ToLowerInvariant();
	}
}
