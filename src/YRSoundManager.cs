/*
 * Keeps one sound manager alive across scene loads. It maps string keys to reusable audio sources
 * and looks up clips by group name and event key. Clips play either through a keyed source or
 * through a new object that is destroyed after the clip's length. Optional Hashtable parameters
 * tune each play. A static main-audio flag mutes sources, and a per-instance activated flag
 * decides whether Play is called at all. Static members reach the shared lists through Instance,
 * which creates the component if none exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

#region Classe(s)

[Serializable]
public class YRSoundEvent
{
	/// <summary>
	/// GetEvent skips any event whose key is empty.
	/// </summary>
	public string key = string.Empty;
	/// <summary>
	/// One clip is picked at random for each play; an event with no clips never matches.
	/// </summary>
	public System.Collections.Generic.List<AudioClip> clips = new System.Collections.Generic.List<AudioClip>();
}

[Serializable]
public class YRSoundEventGroup
{
	/// <summary>
	/// Compared with string Equals in GetEvent, so the match is exact and case-sensitive.
	/// </summary>
	public string 							groupName;

	public List<YRSoundEvent> soundEvents = new List<YRSoundEvent>();
}

[Serializable]
public class YRSoundEmitter
{
	/// <summary>
	/// Pairs a source with the key used by GetEvent, DestroyEmitter and PlayEvent; lookups return
	/// the first entry with that key.
	/// </summary>
	public AudioSource 		emitter;
	public string			key = string.Empty;
}

#endregion

/// <summary>
/// Manager Son
/// </summary>
public class YRSoundManager : MonoBehaviour
{
	private static YRSoundManager 		mInstance		= null;
	/// <summary>
	/// Resolves the instance in three steps: any loaded YRSoundManager, then a GameObject named
	/// after the type ("YRSoundManager"), and otherwise a new GameObject with that name; the
	/// component is added in the last two cases.
	/// </summary>
	public static YRSoundManager Instance
	{
		get
		{
			if(mInstance == null)
			{
				mInstance = (YRSoundManager)FindObjectOfType(typeof(YRSoundManager));
				if (mInstance == null)
				{
					string name = typeof(YRSoundManager).ToString();
					GameObject gObj = GameObject.Find(name);
					if (gObj == null)
					{
						gObj = new GameObject();
						gObj.name = name;
					}
					mInstance = gObj.AddComponent<YRSoundManager>();
				}
			}
			return mInstance;
		}
	}


	/// <summary>
	/// -1 means no listener is chosen yet; GetCurrentListener sets it to 0 once the list has
	/// entries.
	/// </summary>
	public int 										currentListener 					= -1;
	public List< AudioListener > 					listeners 							= new List< AudioListener >();

	public List<YRSoundEventGroup>					soundGroups = new List<YRSoundEventGroup>();
	/// <summary>
	/// Only sources registered through CreateEmitter go here; the throwaway sources from the
	/// position and parent PlayEvent overloads are not added, so MuteAll and UnmuteAll never reach
	/// them.
	/// </summary>
	public List<YRSoundEmitter> soundEmitters = new List<YRSoundEmitter> (); 				// fx et musiques en cours

	/// <summary>
	/// Gates only the call to Play; muting is handled separately by mainSoundEnabled.
	/// </summary>
	protected bool __activated = true;

	void Awake()
	{
		// If another manager already owns Instance, this copy destroys its whole GameObject so
		// only the first survives.
		if(Instance != null && Instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}

	public void setActivated(bool _activated = true)
	{
		__activated = _activated;
	}

	public bool isActivated()
	{
		return __activated;
	}

	public static AudioListener GetCurrentListener()
	{
		// Example: with two listeners and currentListener -1, the index becomes 0 and listeners[0]
		// is returned; with currentListener 5 and two listeners, the fallback is an AudioListener
		// on the manager's own object, which may be absent.
		if(YRSoundManager.Instance.currentListener < 0 && YRSoundManager.Instance.listeners.Count > 0)
		{
			YRSoundManager.Instance.currentListener = 0;
		}

		if(YRSoundManager.Instance.currentListener > -1 && YRSoundManager.Instance.listeners.Count > 0 && YRSoundManager.Instance.listeners.Count > YRSoundManager.Instance.currentListener)
		{
			return YRSoundManager.Instance.listeners[YRSoundManager.Instance.currentListener];
		}
		else
		{
			return YRSoundManager.Instance.GetComponent< AudioListener >();
		}
	}

	public static AudioListener CreateListener(UnityEngine.Transform _parent)
	{
		// Each call makes a new "Sound_Listener" child at the parent's origin, so the holder check
		// in the other overload never matches an earlier call.
		return CreateListener(new UnityEngine.GameObject("Sound_Listener"){transform={parent=_parent,localPosition=Vector3.zero,localRotation=Quaternion.Euler(Vector3.zero),localScale=Vector3.one}});
	}

	public static AudioListener CreateListener(UnityEngine.GameObject _holder)
	{
		AudioListener listener = null;

		// Returning an already registered holder keeps repeated calls from adding duplicate list
		// entries.
		foreach(AudioListener l in YRSoundManager.Instance.listeners)
		{
			if(l.gameObject == _holder)
			{
				listener = l;
				return listener;
			}
		}

		// A listener already on the holder is adopted and registered instead of adding a second
		// one.
		if(_holder.GetComponent< AudioListener >() != null)
		{
			listener = _holder.GetComponent< AudioListener >();
			YRSoundManager.Instance.listeners.Add(listener);
			return listener;
		}

		listener = _holder.AddComponent< AudioListener >();
		YRSoundManager.Instance.listeners.Add(listener);

		return listener;
	}

	public static AudioSource CreateEmitter(string _key, UnityEngine.Transform _parent)
	{
		// Passing a null source makes the key lookup or the prefab path supply the emitter; if the
		// key already exists, that existing source is the one reparented.
		AudioSource src = CreateEmitter(_key, null as AudioSource);

		if(src != null)
		{
			src.transform.parent = _parent;
			src.transform.localPosition = Vector3.zero;
			src.transform.localRotation = Quaternion.Euler(Vector3.zero);
			src.transform.localScale = Vector3.zero;
		}

		return src;
	}

	public static AudioSource CreateEmitter(string _key, UnityEngine.Vector3 _globalPos)
	{
		AudioSource src = CreateEmitter(_key, null as AudioSource);

		if(src != null)
		{
			src.transform.position = _globalPos;
		}

		return src;
	}

	public static AudioSource CreateEmitter(string _key, AudioSource _emitter = null)
	{
		// An existing key wins: its registered source is returned and _emitter is ignored.
		AudioSource src = GetEmitter(_key);

		if(src != null)
		{
			return src;
		}

		if(_emitter != null)
		{
			YRSoundEmitter se = new YRSoundEmitter();
			se.key = _key;
			se.emitter = _emitter;
			YRSoundManager.Instance.soundEmitters.Add(se);
			return _emitter;
		}

		// Instantiates the prefab at Resources path "Sounds/Emitter"; if the copy has no
		// AudioSource it is destroyed at once and null is returned.
		GameObject emitterObj = GameObject.Instantiate(Resources.Load("Sounds/Emitter")) as GameObject;

		src = emitterObj.GetComponent< AudioSource >();

		if(src == null)
		{
			GameObject.DestroyImmediate(emitterObj);
		}
		else
		{
			emitterObj.transform.parent = YRSoundManager.Instance.transform;
			emitterObj.name = _key;
			emitterObj.transform.localPosition = Vector3.zero;
			emitterObj.transform.localRotation = Quaternion.Euler(Vector3.zero);
			emitterObj.transform.localScale = Vector3.one;

			// New sources start muted when main audio is off, matching what DisableMainAudio did
			// to earlier ones.
			if(!YRSoundManager.IsMainAudioEnabled())
			{
				src.mute = true;
			}

			YRSoundEmitter se = new YRSoundEmitter();
			se.key = _key;
			se.emitter = src;
			YRSoundManager.Instance.soundEmitters.Add(se);
		}

		return src;
	}

	public static AudioSource GetEmitter(string _key)
	{
		foreach(YRSoundEmitter se in YRSoundManager.Instance.soundEmitters)
		{
			if(se.key.Equals(_key))
			{
				return se.emitter;
			}
		}

		return null;
	}

	public static void DestroyEmitter(string _key)
	{
		// The break right after Remove ends the loop before the enumerator moves on, since
		// advancing over a changed list throws.
		foreach(YRSoundEmitter se in YRSoundManager.Instance.soundEmitters)
		{
			if(se.key.Equals(_key))
			{
				DestroyImmediate(se.emitter.gameObject);
				YRSoundManager.Instance.soundEmitters.Remove(se);

				break;
			}
		}
	}

	public static void SetEmitterPosition(string _key, UnityEngine.Vector3 _globalPos)
	{
		AudioSource src = GetEmitter(_key);

		if(src != null)
		{
			src.transform.position = _globalPos;
		}
	}

	/// <summary>
	/// Returns a clip from the first group named _eventGroup with a matching, non-empty event; the
	/// integer Random.Range excludes its upper bound, so three clips give index 0, 1 or 2.
	/// </summary>
	public static AudioClip GetEvent(string _eventGroup, string _eventKey)
	{
		foreach(YRSoundEventGroup group in YRSoundManager.Instance.soundGroups)
		{
			if(group.groupName.Equals(_eventGroup))
			{
				foreach(YRSoundEvent e in group.soundEvents)
				{
					if (e.key!=string.Empty && _eventKey.Equals(e.key) && e.clips!=null && e.clips.Count>0)
					{
							return e.clips[UnityEngine.Random.Range(0,e.clips.Count)];
					}
				}
			}
		}


		return null;
	}
	public static AudioSource PlayEvent(string _eventGroup, string _eventKey, string _emitterKey, Hashtable _parameters = null)
	{
		// A null clip from GetEvent passes through, and the overload returns null.
		return PlayEvent(GetEvent(_eventGroup, _eventKey), _emitterKey, _parameters);
	}

	public static AudioSource PlayEvent(AudioClip _eventClip, string _emitterKey, Hashtable _parameters = null)
	{
		AudioSource audioSource = YRSoundManager.GetEmitter (_emitterKey);


		if(audioSource==null || _eventClip==null)
		{
			return null;
		}

		// The reused source is reset to no loop, volume 1 and pitch 1 before parameters apply;
		// priority and minDistance are not reset and carry over from earlier plays.
		audioSource.clip = _eventClip;
		audioSource.loop = false;
		audioSource.volume = 1f;
		audioSource.pitch = 1f;

		audioSource.Stop ();

		// Values are unboxed by direct cast, so a volume of 0.5f works while a double 0.5 throws
		// InvalidCastException.
		if(_parameters!=null)
		{
			if(_parameters.ContainsKey("loop"))
			{
				audioSource.loop = (bool) _parameters["loop"];
			}

			if(_parameters.ContainsKey("volume"))
			{
				audioSource.volume = (float) _parameters["volume"];
			}

			if(_parameters.ContainsKey("pitch"))
			{
				audioSource.pitch = (float) _parameters["pitch"];
			}

			if(_parameters.ContainsKey("priority"))
			{
				audioSource.priority = (int) _parameters["priority"];
			}

			if(_parameters.ContainsKey("minDistance"))
			{
				audioSource.minDistance = (float) _parameters["minDistance"];
			}

			// Starts at a random point between 0 and the clip length.
			if(_parameters.ContainsKey("randomStart") && (bool) _parameters["randomStart"])
			{
				audioSource.time = UnityEngine.Random.Range(0.0f, _eventClip.length);
			}

			if(_parameters.ContainsKey("callback"))
			{
				// The callback is scheduled after the clip length in seconds, whatever the pitch,
				// loop or random start.
				YRSoundManager.Instance.CreateCallback(_eventClip.length, (Action) _parameters["callback"]);
			}
		}

		// Only mutes here; unmuting happens only in EnableMainAudio.
		if (!YRSoundManager.IsMainAudioEnabled ())
		{
			audioSource.mute = true;
		}

		// When deactivated, the source is still configured and returned, just not started.
		if (audioSource.enabled && YRSoundManager.Instance.isActivated())
		{
			audioSource.Play ();
		}
		return audioSource;
	}

	public static AudioSource PlayEvent(string _eventGroup, string _eventKey, Vector3 _position, Hashtable _parameters = null)
	{
		return PlayEvent(GetEvent(_eventGroup, _eventKey), _position, _parameters);
	}

	public static AudioSource PlayEvent(AudioClip _eventClip, Vector3 _position, Hashtable _parameters = null)
	{
		if(_eventClip==null)
		{
			return null;
		}
		// A fresh object per play, placed at the world position and not listed in soundEmitters.
		GameObject emitter = new GameObject("Audio: " + _eventClip.name);
		emitter.transform.position = _position;
		AudioSource audioSource = emitter.AddComponent<AudioSource>();

		audioSource.playOnAwake = false;
		audioSource.clip = _eventClip;
		audioSource.volume = 1f;
		audioSource.pitch = 1f;

		if(_parameters!=null)
		{
			if(_parameters.ContainsKey("loop"))
			{
				audioSource.loop = (bool) _parameters["loop"];
			}

			if(_parameters.ContainsKey("volume"))
			{
				audioSource.volume = (float) _parameters["volume"];
			}

			if(_parameters.ContainsKey("pitch"))
			{
				audioSource.pitch = (float) _parameters["pitch"];
			}

			if(_parameters.ContainsKey("priority"))
			{
				audioSource.priority = (int) _parameters["priority"];
			}

			if(_parameters.ContainsKey("minDistance"))
			{
				audioSource.minDistance = (float) _parameters["minDistance"];
			}

			if(_parameters.ContainsKey("randomStart") && (bool) _parameters["randomStart"])
			{
				audioSource.time = UnityEngine.Random.Range(0.0f, _eventClip.length);
			}

			if(_parameters.ContainsKey("callback"))
			{
				YRSoundManager.Instance.CreateCallback(_eventClip.length, (Action) _parameters["callback"]);
			}
		}

		if (!YRSoundManager.IsMainAudioEnabled ())
		{
			audioSource.mute = true;
		}


		if (audioSource.enabled && YRSoundManager.Instance.isActivated())
		{
			audioSource.Play ();
		}
		// Destroyed after one clip length, so a looping clip stops at that point too.
		Destroy(emitter, _eventClip.length); 

		return audioSource;
	}

	public static AudioSource PlayEvent(string _eventGroup, string _eventKey, Transform _parent, Hashtable _parameters = null)
	{
		return PlayEvent(GetEvent(_eventGroup, _eventKey), _parent, _parameters);
	}

	public static AudioSource PlayEvent(AudioClip _eventClip, Transform _parent, Hashtable _parameters = null)
	{
		if(_eventClip==null)
		{
			return null;
		}
		// Same flow as the position overload, except the object follows _parent from its local
		// origin.
		GameObject emitter = new GameObject("Audio: " + _eventClip.name);
		emitter.transform.parent = _parent;
		emitter.transform.localPosition = Vector3.zero;
		emitter.transform.localRotation = Quaternion.Euler(Vector3.zero);
		emitter.transform.localScale = Vector3.one;
		AudioSource audioSource = emitter.AddComponent<AudioSource>();

		audioSource.playOnAwake = false;
		audioSource.clip = _eventClip;
		audioSource.volume = 1f;
		audioSource.pitch = 1f;

		if(_parameters!=null)
		{
			if(_parameters.ContainsKey("loop"))
			{
				audioSource.loop = (bool) _parameters["loop"];
			}

			if(_parameters.ContainsKey("volume"))
			{
				audioSource.volume = (float) _parameters["volume"];
			}

			if(_parameters.ContainsKey("pitch"))
			{
				audioSource.pitch = (float) _parameters["pitch"];
			}

			if(_parameters.ContainsKey("priority"))
			{
				audioSource.priority = (int) _parameters["priority"];
			}

			if(_parameters.ContainsKey("minDistance"))
			{
				audioSource.minDistance = (float) _parameters["minDistance"];
			}

			if(_parameters.ContainsKey("randomStart") && (bool) _parameters["randomStart"])
			{
				audioSource.time = UnityEngine.Random.Range(0.0f, _eventClip.length);
			}

			if(_parameters.ContainsKey("callback"))
			{
				YRSoundManager.Instance.CreateCallback(_eventClip.length, (Action) _parameters["callback"]);
			}
		}

		if (!YRSoundManager.IsMainAudioEnabled ())
		{
			audioSource.mute = true;
		}

		if (audioSource.enabled && YRSoundManager.Instance.isActivated())
		{
			audioSource.Play ();
		}
		Destroy(emitter, _eventClip.length); 

		return audioSource;
	}

	/// <summary>
	/// The coroutine runs on the manager, so it stops if the manager's object is deactivated or
	/// destroyed.
	/// </summary>
	public void CreateCallback(float _time, Action _callback)
	{
		StartCoroutine(DelayedCallback(_time, _callback));
	}

	private IEnumerator DelayedCallback(float _time, Action _callback)
	{
		// WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds the callback back.
		yield return new WaitForSeconds(_time);
		_callback();
	}

	private void MuteAll()
	{
		foreach(YRSoundEmitter se in soundEmitters)
		{
			// Entries whose source was destroyed elsewhere are skipped by the null check.
			if(se.emitter != null) se.emitter.mute = true;
		}
	}

	private void UnmuteAll()
	{
		foreach(YRSoundEmitter se in soundEmitters)
		{
			if(se.emitter != null) se.emitter.mute = false;
		}
	}

	/// <summary>
	/// Static, so the setting is kept even if the manager instance is replaced.
	/// </summary>
	private static bool mainSoundEnabled = true;

	public static void EnableMainAudio()
	{
		mainSoundEnabled = true;
		// Unmutes every registered source, including any that were muted for other reasons.
		YRSoundManager.Instance.UnmuteAll();
	}

	public static void DisableMainAudio()
	{
		mainSoundEnabled = false;
		YRSoundManager.Instance.MuteAll();
	}

	public static bool IsMainAudioEnabled()
	{
		return mainSoundEnabled;
	}
}
