using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using UnityEngine;

//! A heat: each player rides NB_RUNS_MAX waves, the two best scores (out of 10) make the total; a bot rides one wave every BOT_WAVE_DELAY seconds
public class ISHeat : IXmlSerializable
{
	public const int NB_RUNS_MAX = 3;
	public static int DURATION = 86400;		//! seconds the heat lasts once started
	public static int BOT_WAVE_DELAY = 60;

	protected int __id;
	protected string __round;
	protected int __roundNumber;
	protected string __spotName = string.Empty;
	protected float __scoreTo10 = 10f;		//! run score worth a 10
	protected DateTime __dateStart;
	protected DateTime __dateBotWave;
	protected bool __started;
	protected bool __ended;
	protected List<ISHeatPlayer> __players = new List<ISHeatPlayer>();

	public ISHeat(int _id, string _round, int _roundNumber)
	{
		__id = _id;
		__round = _round;
		__roundNumber = _roundNumber;
	}

	//! for an XmlSerializer (the legacy XML user, User.cs), which then calls ReadXml
	public ISHeat()
	{
	}

	public ISHeat(string _data)
	{
		import(_data);
	}

	protected void import(string _data)
	{
		string[] tab = _data.Split('|');
		__id = int.Parse(tab[0]);
		__round = tab[1];
		__roundNumber = int.Parse(tab[2]);
		__spotName = tab[3];
		__scoreTo10 = float.Parse(tab[4], CultureInfo.InvariantCulture);
		__dateStart = new DateTime(long.Parse(tab[5]));
		__dateBotWave = new DateTime(long.Parse(tab[6]));
		__started = tab[7] == "1";
		__ended = tab[8] == "1";
		for (int i = 9; i < tab.Length; i++)
		{
			__players.Add(new ISHeatPlayer(tab[i]));
		}
		updateRanks();
	}

	public string export()
	{
		List<string> tab = new List<string> { __id.ToString(), __round, __roundNumber.ToString(), __spotName,
			__scoreTo10.ToString(CultureInfo.InvariantCulture), __dateStart.Ticks.ToString(), __dateBotWave.Ticks.ToString(),
			__started ? "1" : "0", __ended ? "1" : "0" };
		foreach (ISHeatPlayer player in __players)
		{
			tab.Add(player.export());
		}
		return string.Join("|", tab);
	}

	//! XML: the element's text is the heat's export()
	public XmlSchema GetSchema()
	{
		return null;
	}

	public void ReadXml(XmlReader _reader)
	{
		import(_reader.ReadElementContentAsString());
	}

	public void WriteXml(XmlWriter _writer)
	{
		_writer.WriteString(export());
	}

	// SETUP
	public void setSpot(ISSurfAtlasSpot _spot)
	{
		__spotName = _spot.getName();
	}

	public void setScoreTo10(float _score)
	{
		__scoreTo10 = _score;
	}

	public void addPlayer(string _type, string _name, string _id)
	{
		__players.Add(new ISHeatPlayer(_type, _name, _id));
	}

	//! The bot's runs score between _min and _max
	public void botSetScores(int _player, float _min, float _max, bool _convert)
	{
		__players[_player].setBotScores(toScore10(_min, _convert), toScore10(_max, _convert));
	}

	public void start()
	{
		__started = true;
		__dateStart = DateTime.Now;
		__dateBotWave = __dateStart.AddSeconds(BOT_WAVE_DELAY);
	}

	public void end()
	{
		__ended = true;
	}

	//! Started, not ended, and a player still has runs to ride
	public bool isRunning()
	{
		if (!__started || __ended) return false;
		for (int i = 0; i < __players.Count; i++)
		{
			if (!isPlayerDone(i)) return true;
		}
		return false;
	}

	// SCORES
	//! _convert: the score is a run score, turned into a score out of 10
	protected float toScore10(float _score, bool _convert)
	{
		if (!_convert) return _score;
		return Mathf.Round(Mathf.Min(10f, _score * 10f / __scoreTo10) * 100f) / 100f;
	}

	public void addRun(int _player, int _score, bool _convert)
	{
		__players[_player].addScore(toScore10(_score, _convert));
		updateRanks();
	}

	public void replaceLowestRun(int _player, int _score, bool _convert)
	{
		__players[_player].replaceLowestScore(toScore10(_score, _convert));
		updateRanks();
	}

	protected void updateRanks()
	{
		foreach (ISHeatPlayer player in __players)
		{
			int rank = 1;
			foreach (ISHeatPlayer other in __players)
			{
				if (other.getTotal() > player.getTotal()) rank++;
			}
			player.setRank(rank);
		}
	}

	// BOT
	//! Rides the bot's waves that are due; true when scores changed
	public bool checkToAddBotWave(DateTime _now, int _player)
	{
		bool added = false;
		while (isRunning() && !isPlayerDone(_player) && _now >= __dateBotWave)
		{
			__dateBotWave = __dateBotWave.AddSeconds(BOT_WAVE_DELAY);
			__players[_player].playBotRun();
			added = true;
		}
		updateRanks();
		return added;
	}

	//! The bot rides its next wave now
	public bool botPlayRunBoost(int _player)
	{
		if (isPlayerDone(_player)) return false;
		__dateBotWave = DateTime.Now;
		return checkToAddBotWave(__dateBotWave, _player);
	}

	public int getTimeRemaining(DateTime _now)
	{
		return (int)(__dateStart.AddSeconds(DURATION) - _now).TotalSeconds;
	}

	public int getTimeRemainingForBotWave(DateTime _now)
	{
		return Math.Max(0, (int)(__dateBotWave - _now).TotalSeconds);
	}

	// ACCESSORS
	public int getId() { return __id; }
	public string getSpotName() { return __spotName; }
	public string getRoundTrKey() { return "common_var_round_" + __round; }
	public string getRoundNumberTxt() { return __roundNumber > 0 ? __roundNumber.ToString() : string.Empty; }
	public int getNbRunsMax() { return NB_RUNS_MAX; }
	public ISHeatPlayer getPlayerAt(int _index) { return _index < __players.Count ? __players[_index] : null; }
	public int getPlayerNbRuns(int _index) { return __players[_index].getNbRunsDone(); }
	public bool isPlayerDone(int _index) { return __players[_index].getNbRunsDone() >= NB_RUNS_MAX; }
	public bool isPlayerAtWinner(int _index) { return __players[_index].getRank() == 1; }
}
