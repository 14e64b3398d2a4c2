/*
 * One rider of a heat: keeps run scores out of 10, sums the best two into the total the heat ranks
 * on, and for a bot draws each run between a min and a max. Its state is flattened to a
 * '~'-separated line, scores joined by ',', which the string constructor reads back.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class ISHeatPlayer
{
	protected string __type;	//! "me" or "bot"
	protected string __name;
	protected string __id;
	protected List<float> __scores = new List<float>();	//! out of 10, in riding order
	protected int __rank = 1;
	protected float __botScoreMin;
	protected float __botScoreMax;

	public ISHeatPlayer(string _type, string _name, string _id)
	{
		__type = _type;
		__name = _name;
		__id = _id;
	}

	public ISHeatPlayer(string _data)
	{
		string[] tab = _data.Split('~');
		__type = tab[0];
		__name = tab[1];
		__id = tab[2];
		__botScoreMin = float.Parse(tab[3], CultureInfo.InvariantCulture);
		__botScoreMax = float.Parse(tab[4], CultureInfo.InvariantCulture);
		// RemoveEmptyEntries lets a player with no runs, exported with an empty last field, load
		// back with an empty list.
		foreach (string score in tab[5].Split(',', System.StringSplitOptions.RemoveEmptyEntries))
		{
			__scores.Add(float.Parse(score, CultureInfo.InvariantCulture));
		}
	}

	public string export()
	{
		List<string> scores = __scores.ConvertAll(s => s.ToString(CultureInfo.InvariantCulture));
		return string.Join("~", __type, __name, __id, __botScoreMin.ToString(CultureInfo.InvariantCulture),
			__botScoreMax.ToString(CultureInfo.InvariantCulture), string.Join(",", scores));
	}

	public void setBotScores(float _min, float _max)
	{
		__botScoreMin = _min;
		__botScoreMax = _max;
	}

	public void playBotRun()
	{
		// Rounded to two decimals, e.g. a draw of 6.4371 becomes 6.44.
		addScore(Mathf.Round(Random.Range(__botScoreMin, __botScoreMax) * 100f) / 100f);
	}

	public void addScore(float _score)
	{
		__scores.Add(_score);
	}

	public void replaceLowestScore(float _score)
	{
		// getBestScore at the last index is the lowest score and IndexOf finds its first
		// occurrence; with no runs the default -1 is looked up and not found, so the method
		// returns.
		int lowest = __scores.IndexOf(getBestScore(__scores.Count - 1));
		if (lowest < 0 || __scores[lowest] >= _score) return;
		__scores.RemoveAt(lowest);
		// The new score goes to the end, so getLastScore then returns it.
		__scores.Add(_score);
	}

	//! _index-th best score (0 = the best), _default when there are not so many runs
	public float getBestScore(int _index, float _default = -1f)
	{
		if (_index < 0 || _index >= __scores.Count) return _default;
		List<float> sorted = new List<float>(__scores);
		// Sorts a copy in descending order, leaving the stored order as it was.
		sorted.Sort((a, b) => b.CompareTo(a));
		return sorted[_index];
	}

	//! The two best scores, -1 before the first run
	public float getTotal()
	{
		if (__scores.Count == 0) return -1f;
		// A single run counts with 0 for the second; runs 7, 4.5, 8 give 8 + 7 = 15. The -1 before
		// any run ranks a rider without runs below one who scored 0.
		return getBestScore(0, 0f) + getBestScore(1, 0f);
	}

	public float getLastScore()
	{
		return __scores.Count > 0 ? __scores[__scores.Count - 1] : -1f;
	}

	public void setRank(int _rank) { __rank = _rank; }
	public int getRank() { return __rank; }
	public string getType() { return __type; }
	public string getName() { return __name; }
	public string getId() { return __id; }
	public int getNbRunsDone() { return __scores.Count; }
}
