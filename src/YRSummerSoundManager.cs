/*
 * Holds the inspector settings of a sound event, and pairs an AudioSource with the volume to play
 * it at.
 */
using System.Collections;
using UnityEngine;

// notre objet sound event
[System.Serializable]
public class YRSummerSoundEventInfos
{
	public string name;

	public bool loop;
	public bool randomStart;

	public float volume = 1.0f;
	public int priority = 120;
	public float pitch = 1.0f;
	public float minDistance = 1.0f;

	/// <summary>
	/// Builds a new table on each call, keyed by the field names, with boxed values; name is not
	/// included.
	/// </summary>
	public Hashtable toHashtable()
	{
		Hashtable hashTabl = new Hashtable();

		hashTabl.Add("volume", volume);
		hashTabl.Add("priority", priority);
		hashTabl.Add("pitch", pitch);
		hashTabl.Add("minDistance", minDistance);
		hashTabl.Add("loop", loop);
		hashTabl.Add("randomStart", randomStart);

		return hashTabl;
	}
}
	
public class YRPlayingEmitter{
	public AudioSource emitter;
	public float volume;
	
	public YRPlayingEmitter(AudioSource _emitter, float _volume)
	{
		emitter = _emitter;
		volume = _volume;
	}
}
