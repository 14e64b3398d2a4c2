/*
 * Plays voice-over lines from named packages of events through one AudioSource on the same
 * GameObject, reached through the static Instance. Awake indexes packages by name and their events
 * by key, and PlayEvent looks events up in the selected package. A chosen event either starts at
 * once, cuts in over a lower-priority line, or waits as a single pending event. Other code must
 * call update with the frame time, so that the pending event expires or starts once the emitter
 * goes quiet. reset clears the pending event and every clip's usage count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VoiceOverClip
{
	/// <summary>
	/// Times this clip has been chosen; used both to pick the least-used clip and to enforce an
	/// event's per-wave cap, until reset sets it back to zero.
	/// </summary>
	protected int occurences;
	public AudioClip audioClip;

    public int getOccurences()
    {
        return occurences;
    }

    public void incrementOccurences()
    {
        occurences++;
    }

    public void resetOccurences()
    {
        occurences = 0;
    }
}

[System.Serializable]
public class YRVoiceOverEvent
{
	public int priority;
	public string key = string.Empty;
	/// <summary>
	/// With -1 there is no cap; otherwise the uses of all the event's clips are summed, e.g. cap 2
	/// with clips used 1 and 1 gives 2, which is not below 2, so the event is dropped.
	/// </summary>
	public int nbMaxOccurencesPerWave = -1;
	public float playProbability = 1.0f; // par défaut à 1, le voiceOver se joue à 100%
	public List<VoiceOverClip> clips = new List<VoiceOverClip>();
}

[System.Serializable]
public class YRVoiceOverEventPackage
{
	public String packageName;
	public List<YRVoiceOverEvent> soundEvents = new List<YRVoiceOverEvent>();
}

public class YRVoiceOverManager : MonoBehaviour
{

	/// <summary>
	/// One source serves every line, so assigning a new clip replaces whatever was playing.
	/// </summary>
	protected AudioSource __emitter;
	/// <summary>
	/// Set whenever a clip is assigned, even if Play was skipped, so update keeps driving the
	/// queue; cleared only when the emitter is silent and nothing is queued.
	/// </summary>
	protected bool __isEmitterPlaying;

	protected YRVoiceOverEvent __playingEvent; 	// event actuellement joué
	protected YRVoiceOverEvent __nextEventToPlay; 	// event à jouer dans X sec
	protected float __nextEventLifetime; 	// temps restant pour jouer le nextEvent !

	public static YRVoiceOverManager Instance;

	public List<YRVoiceOverEventPackage> voiceOverPackages = new List<YRVoiceOverEventPackage>();

	/// <summary>
	/// Package name to event key to event; a duplicate package name or event key makes Add throw in
	/// Awake.
	/// </summary>
	protected Dictionary<string, Dictionary<string, YRVoiceOverEvent> > __packagesByName = new Dictionary<string, Dictionary<string, YRVoiceOverEvent> >();

	/// <summary>
	/// Must match a packageName, or the indexer in PlayEvent throws KeyNotFoundException.
	/// </summary>
	protected string __selectedPackage = "morgan"; // package sélectionné par défaut

	public float mainVolume = 0.5f;
	public float FALL_MANEUVER_TIMING_DUMB = 50.0f; // il se base sur des pâtés de 10m, degat au bout de 5 pâtés derrière le premier + réaction

	public float WAVE_SPEED_MIN_PERCENT = 0.9f;		// fraction de la vitesse maxi
	public float WAVE_STALL_MIN_TIME = 1.0f; // 1sec de wipout

	public float TUBE_DEEP_MIN = 0.6f; // % minimal pour considérer un going deep
	public float TUBE_SUPER_DEEP_MIN = 0.8f; // % minimal pour considérer un super going deep

	public float EVENT_QUEUE_LIFETIME = 1.0f; // event stocké pendant 1sec max
	/// <summary>
	/// A higher-priority event cuts in only before this many seconds from the clip's end, e.g. a 3
	/// s clip can be cut before 2.8 s, after which the event is queued instead.
	/// </summary>
	public float CUT_THRESOLD_IN_SECOND = 0.2f;

	/// <summary>
	/// When false, clips are still chosen and counted but Play is not called.
	/// </summary>
	protected bool __activated = true;

	/// <summary>
	/// Static flag that follows the mute state set by EnableVoiceAudio and DisableVoiceAudio,
	/// separate from __activated.
	/// </summary>
	private static bool voiceOverEnabled = true;

	public void setActivated(bool _activated = true)
	{
		__activated = _activated;
	}

	public bool isActivated()
	{
		return __activated;
	}

	void Awake()
	{
		// on reconstruit l'index par nom
		__packagesByName.Clear();
		foreach(YRVoiceOverEventPackage package in voiceOverPackages)
		{
			// on reconstruit l'index des events d'un package
			Dictionary<String, YRVoiceOverEvent> packageEventsByName = new Dictionary<String, YRVoiceOverEvent>();
			foreach(YRVoiceOverEvent soundEvent in package.soundEvents)
			{
				packageEventsByName.Add(soundEvent.key, soundEvent);
			}

			__packagesByName.Add(package.packageName, packageEventsByName);
		}

		__emitter = GetComponent<AudioSource>();


		// Instance is assigned only here, so static calls made before Awake find it null.
		Instance = this;
	}

	public static void SelectPackage(String _nomPackage)
	{
		// Not validated here; a wrong name only fails at the next PlayEvent lookup.
		YRVoiceOverManager.Instance.__selectedPackage = _nomPackage;
	}

	public static void PlayEvent(String _nomEvent)
	{

		AudioSource emitter = YRVoiceOverManager.Instance.__emitter;

		if (YRVoiceOverManager.Instance.__selectedPackage != String.Empty)
		{
			Dictionary<string, YRVoiceOverEvent> package = YRVoiceOverManager.Instance.__packagesByName[YRVoiceOverManager.Instance.__selectedPackage];

			if (package.ContainsKey(_nomEvent) && package[_nomEvent] != null)
			{
				bool shouldSet = false;

				// dice roll probabilité
				float roll = UnityEngine.Random.Range(0.0f, 1.0f / package[_nomEvent].playProbability);
				if (roll < 1.0f) // on joue plus souvent, il faut rarement un nombre max de 1 !
				{
					// on check le nb d'occurences
					int nbOccurences = 0;
					foreach (VoiceOverClip clipUsage in package[_nomEvent].clips)
					{
						nbOccurences += clipUsage.getOccurences();
					}

					if (package[_nomEvent].nbMaxOccurencesPerWave == -1 || nbOccurences < package[_nomEvent].nbMaxOccurencesPerWave)
					{
						// A busy emitter can be cut only by a strictly higher priority; otherwise
						// the event competes for the single pending slot.
						if (emitter.isPlaying)
						{
							if (package[_nomEvent].priority > YRVoiceOverManager.Instance.__playingEvent.priority
							    && emitter.time < emitter.clip.length - YRVoiceOverManager.Instance.CUT_THRESOLD_IN_SECOND) //seuil entre 0.1 et 0.2
							{
								shouldSet = true;
							}
							else
							{
								bool foundBestNext = false;

								// on set en attente la consigne suivante
								if (YRVoiceOverManager.Instance.__nextEventToPlay != null)
								{
									// Equal priority replaces the pending event, so the latest of
									// equals wins and its lifetime restarts.
									if (package[_nomEvent].priority >= YRVoiceOverManager.Instance.__nextEventToPlay.priority)
									{
										foundBestNext = true;
									}
								}
								else
								{
									foundBestNext = true;
								}

								if (foundBestNext)
								{
									YRVoiceOverManager.Instance.__nextEventToPlay = package[_nomEvent];
									YRVoiceOverManager.Instance.__nextEventLifetime = YRVoiceOverManager.Instance.EVENT_QUEUE_LIFETIME;
								}
							}

						}
						else
						{
							shouldSet = true;
						}
					}
					else
					{
						shouldSet = false;
					}
				}
				else
				{
					shouldSet = false;
				}

				if (shouldSet)
				{
					// on prend le clip avec le moins d'utilisations
					List<VoiceOverClip> clipsUsage = package[_nomEvent].clips;
					List<VoiceOverClip> finalClipsUsage = new List<VoiceOverClip>();
					int min = int.MaxValue;

					// Keeps every clip tied for the fewest uses, e.g. uses [2, 1, 1] keep the
					// second and third clips; with no clips the list stays empty and the indexing
					// below throws.
					foreach (VoiceOverClip clip in clipsUsage)
					{
						if (clip.getOccurences() < min)
						{
							finalClipsUsage.Clear();
							finalClipsUsage.Add(clip);
							min = clip.getOccurences();
						}
						else if(clip.getOccurences() == min)
						{
							finalClipsUsage.Add(clip);
						}
					}

					// The integer overload excludes the upper bound, so the index is always within
					// the candidates.
					int randomIndex = UnityEngine.Random.Range(0, finalClipsUsage.Count);
					VoiceOverClip selectedClip = finalClipsUsage[randomIndex];

					selectedClip.incrementOccurences();

					emitter.clip = selectedClip.audioClip;
					emitter.loop = false;
					emitter.volume = YRVoiceOverManager.Instance.mainVolume;

					if (YRVoiceOverManager.Instance.isActivated())
					{
						emitter.Play();
					}

					// Set whether or not Play ran, so update still sees a finished emitter and can
					// start the queue.
					YRVoiceOverManager.Instance.__isEmitterPlaying = true;
					YRVoiceOverManager.Instance.__playingEvent = package[_nomEvent];
				}
			}
			else
			{
				Debug.LogError("[VOICE OVER MANAGER] - L'event n'existe pas pour le package sélectionné !");
			}
		}
		else
		{
			Debug.LogError("[VOICE OVER MANAGER] - Le package n'a pas été défini");
		}
	}

	public static YRVoiceOverManager GetInstance()
	{
		return YRVoiceOverManager.Instance;
	}

	/// <summary>
	/// Clears counts across all packages, not only the selected one, which restarts the per-wave
	/// caps; __isEmitterPlaying is left set and is cleared by the next update once the stopped
	/// emitter has nothing queued.
	/// </summary>
	public void reset()
	{
		__nextEventLifetime = 0.0f;
		__nextEventToPlay = null;

		foreach (YRVoiceOverEventPackage package in YRVoiceOverManager.Instance.voiceOverPackages)
		{
			foreach (YRVoiceOverEvent soundEvent in package.soundEvents)
			{
				foreach (VoiceOverClip clipUsage in soundEvent.clips)
				{
					clipUsage.resetOccurences();
				}
			}
		}

		this.__emitter.Stop();
	}

	public void stopPlaying()
	{
		this.__emitter.Stop();
	}

	/// <summary>
	/// Not Unity's Update, so it runs only when called. Expiry is checked first, then a queued
	/// event starts once the emitter stops, without repeating the probability, cap or priority
	/// checks done when it was queued.
	/// </summary>
	public void update(float _deltaTime)
	{
		if (__nextEventToPlay != null)
		{
			// With a lifetime of 1.0 and steps of 0.016, the event is dropped on the 63rd call.
			__nextEventLifetime -= _deltaTime;

			if (__nextEventLifetime <= 0.0f)
			{
				__nextEventLifetime = 0.0f;
				__nextEventToPlay = null;
			}
		}

		if (__isEmitterPlaying)
		{
			// Reapplied every call so changes to mainVolume affect a clip already playing.
			__emitter.volume = YRVoiceOverManager.Instance.mainVolume;

			// When deactivated, Play is never called, so a queued event starts on the very next
			// call.
			if (!__emitter.isPlaying)
			{
				if (__nextEventToPlay != null)
				{
					// on prend le clip avec le moins d'utilisations
					List<VoiceOverClip> clipsUsage = __nextEventToPlay.clips;
					List<VoiceOverClip> finalClipsUsage = new List<VoiceOverClip>();
					int min = int.MaxValue;

					foreach (VoiceOverClip clip in clipsUsage)
					{
						if (clip.getOccurences() < min)
						{
							finalClipsUsage.Clear();
							finalClipsUsage.Add(clip);
							min = clip.getOccurences();
						}
						else if(clip.getOccurences() == min)
						{
							finalClipsUsage.Add(clip);
						}
					}

					int randomIndex = UnityEngine.Random.Range(0, finalClipsUsage.Count);
					VoiceOverClip selectedClip = finalClipsUsage[randomIndex];

					selectedClip.incrementOccurences();

					this.__emitter.clip = selectedClip.audioClip;
					this.__emitter.loop = false;
					this.__emitter.volume = YRVoiceOverManager.Instance.mainVolume;

					if (this.isActivated())
					{
						this.__emitter.Play();
					}

					__isEmitterPlaying = true;
					__playingEvent = __nextEventToPlay;

					__nextEventLifetime = 0.0f;
					__nextEventToPlay = null;
				}
				else
				{
					__isEmitterPlaying = false;
				}
			}
		}
	}

	private void MuteAll()
	{
		// Muting only silences the source; events are still chosen and their clips counted.
		this.__emitter.mute = true;
	}

	private void UnmuteAll()
	{
		this.__emitter.mute = false;
	}

	public static void EnableVoiceAudio()
	{
		YRVoiceOverManager.Instance.UnmuteAll();
		voiceOverEnabled = true;
	}

	public static void DisableVoiceAudio()
	{
		YRVoiceOverManager.Instance.MuteAll();
		voiceOverEnabled = false;
	}

	public static bool IsVoiceAudioEnabled()
	{
		return voiceOverEnabled;
	}
}
