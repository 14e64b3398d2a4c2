/*
 * Plays menu sound effects as one-shots through an AudioSource on the same object, but only while
 * the GameManager singleton reports sound effects as activated. The static Instance getter reuses
 * any SoundManager already in the scene, or else adds one to a GameObject named after the type,
 * creating that object if none exists. Clips are set per field in the inspector and passed to Play
 * or PlayAtVolume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    private static SoundManager mInstance;

    public static SoundManager Instance
    {
        get
        {
            // The lookup runs only while the cached reference is null, so a destroyed instance
            // triggers a fresh search.
            if(mInstance == null)
            {
                mInstance = (SoundManager)GameObject.FindObjectOfType(typeof(SoundManager));

                if(mInstance == null){
                    string instanceName = typeof(SoundManager).ToString();
                    GameObject instanceGO = GameObject.Find(instanceName);

                    if(instanceGO == null)
                    {
                        instanceGO = new GameObject();
                        instanceGO.name = instanceName;
                    }

                    // Awake runs during AddComponent, so the AudioSource is fetched here; if the
                    // object has none, the play methods do nothing.
                    mInstance = instanceGO.AddComponent<SoundManager>();
                }
            }

            return mInstance;
        }
    }

    public AudioClip SimpleButtonDefaultSound;
    public AudioClip CloseButton;
    public AudioClip ScreenTransition;
    public AudioClip ScreenFadeIn;
    public AudioClip ScreenFadeOut;

    public AudioClip ChallengeSuccess1Star;
    public AudioClip ChallengeSuccess2Star;
    public AudioClip ChallengeSuccess3Star;
    public AudioClip ChallengeFailure;

    public AudioClip Booster0;
    public AudioClip Booster1;
    public AudioClip Booster2;
	
	private AudioSource MenuSoundAudioSource;
	
	void Awake(){
		MenuSoundAudioSource = this.GetComponent<AudioSource>();
	}
	
	public void Play(AudioClip clip){
        if (Singleton<GameManager>.Instance.SoundEffectsActivated){
            Debug.Log("Playing...");
			// A missing source or clip is skipped without a log message.
			if(MenuSoundAudioSource != null && clip != null){
				Debug.Log("with source and clip : " + clip.name);
				MenuSoundAudioSource.PlayOneShot(clip);
			}
        }
        else{
            Debug.Log("Menu sounds are muted by user");
        }		
	}
    public void PlayAtVolume(AudioClip clip, float volume)
    {
        if (Singleton<GameManager>.Instance.SoundEffectsActivated)
        {
            if (MenuSoundAudioSource != null && clip != null)
            {
                MenuSoundAudioSource.PlayOneShot(clip, volume);
            }
        }
        else
        {
            Debug.Log("Menu sounds are muted by user");
        }
    }
	
}
