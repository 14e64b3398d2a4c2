/*
 * Plays UI sound effects on one AudioSource and controls ambient playback on a second. Two flags
 * gate playback: the menu flag blocks effect clips, and the music flag blocks starting the ambient
 * track. Pause and resume work as a pair, with pauseAmbiant recording whether ambient was playing.
 */
using UnityEngine;

public class YRUISoundController : MonoBehaviour
{
	public AudioClip m_click;
	public AudioClip m_popupOpen;
	public AudioClip m_popupClose;
	public AudioClip m_screenOpen;
	public AudioClip m_challengeSuccess;
	public AudioClip m_challengeFailure;
	public AudioClip m_selectionNone;
	public AudioClip m_selection1;
	public AudioClip m_selection2;

	public AudioSource m_menuSource;
	public AudioSource m_ambiantSource;
	
	protected bool __ambiantWasOn = false;
	protected bool __menuActive = true;
	protected bool __musicActive = true;
	
	public YRUISoundController()
	{
	}
	
	public void playMenu_click()
	{
		playMenu(m_click);
	}
	
	public void playMenu_popupOpen()
	{
		playMenu(m_popupOpen);
	}
	
	public void playMenu_popupClose()
	{
		playMenu(m_popupClose);
	}
	
	public void playMenu_screenOpen()
	{
		playMenu(m_screenOpen);
	}

	public void playMenu_challengeSuccess()
	{
		playMenu(m_challengeSuccess);
	}
	
	public void playMenu_challengeFailure()
	{
		playMenu(m_challengeFailure);
	}

	public void playMenu_selectionNone()
	{
		playMenu(m_selectionNone);
	}

	public void playMenu_selection1()
	{
		playMenu(m_selection1);
	}

	public void playMenu_selection2()
	{
		playMenu(m_selection2);
	}

	/// <summary>
	/// PlayOneShot lets overlapping clips mix on the same source instead of cutting each other off.
	/// </summary>
	public void playMenu(AudioClip _clip)
	{
		if(__menuActive)
		{
			m_menuSource.PlayOneShot(_clip);
		}
	}
	
	public void setMenuActive(bool _active)
	{
		__menuActive = _active;
	}
	
	public void setMusicActive(bool _active)
	{
		// Clearing this only blocks future starts; an ambient track already playing continues
		// until stopped or paused.
		__musicActive = _active;
	}
	
	public void playAmbiant_map()
	{
		// The isPlaying check keeps repeated calls from restarting the track from its beginning.
		if(__musicActive && !m_ambiantSource.isPlaying)
		{
			m_ambiantSource.Play();
		}
	}
	
	public void stopAmbiant()
	{
		m_ambiantSource.Stop();
	}

	public void pauseAmbiant()
	{
		// pauseAmbiant saves the playing state before Stop, so resumeAmbiant restarts only a track
		// that was audible. A second pause in a row overwrites it with false.
		__ambiantWasOn = m_ambiantSource.isPlaying;
		m_ambiantSource.Stop();
	}

	public void resumeAmbiant()
	{
		if(__ambiantWasOn)
		{
			m_ambiantSource.Play();
		}
	}
}
