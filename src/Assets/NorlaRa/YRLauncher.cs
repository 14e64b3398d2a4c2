/*
 * A Unity component that owns one YRGameEngine, forwards configuration calls to it and drives its
 * update from Unity's Update using Time.time differences. The constructor stores the component in
 * the static Instance, which the static resource helpers use to build Resources paths. init must
 * create the engine before the forwarding methods are used. startPlaying loads the wave XML,
 * configures the engine and then calls reset to begin a run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using static ISUtils;

/*	#####################################################################################
**	CLASS YRLauncher.cs
**	#####################################################################################
**	this class is a singleton it contains a game engine and it can
**	be started in the main index (because it is a Monobehaviour)
**	it also has some attributes of configuration and it can loads waves
**	sky boxes, and choose some state of the engine (input from mobile or keyboard ...)
*/
public class YRLauncher : MonoBehaviour
{
	/// <summary>
	/// The static loaders read the config paths through this field, so they need a launcher to have
	/// been constructed.
	/// </summary>
	public static YRLauncher Instance = null;
	
	public string   m_configPathWaves			= "Engine/Waves/";
	public string   m_configPathSky				= "Engine/Sky/";
	public string   m_configPathRiderTextures	= "Engine/Rider/";
	public string   m_configPathEnvironmentMeshes	= "Engine/Environment/";
	
	protected YRGameEngine __engine;
	
	/// <summary>
	/// Time.time at the previous frame. reset reseeds it so the first delta of a run does not
	/// include time spent before the run.
	/// </summary>
	protected float __oldTime;
	
	protected Action<string> __callback;
	protected bool __onPause = false;
	
	public YRLauncher()
	{
		Instance = this;
	}

	public void addRunListener(YREngineRunListener _listener)
	{
		__engine.addRunListener(_listener);
	}
	
	public void addInputSource(YRGameInputSource _source)
	{
		__engine.addInputSource(_source);
	}

	public float getBalance()
	{
		return __engine.getBalance();
	}
	
	public void setCallback(Action<string> _callback)
	{
		__callback = _callback;
	}
	
	/// <summary>
	/// Given to the engine as its end callback; it relays the fall type to __callback, which
	/// setCallback must have set.
	/// </summary>
	public void onWaveOver(string _fallType)
	{
		__callback(_fallType);
	}
	
	/// <summary>
	/// Order: the engine rebuilds the wave, camera and rider in WAITING, Enable shows the game and
	/// zeroes falling time, paddling starts, and Play switches to PLAYING. A zero-length update
	/// then refreshes the view without moving time forward.
	/// </summary>
	public void reset()
	{
		__engine.reset();
		__engine.Enable();
		__engine.startPaddling();
		__engine.Play();
		
		__oldTime = Time.time;
		
		__engine.update(0);
	}
	
	/// <summary>
	/// An empty string from ReadWaveXMLFile means the asset was not found, so the method logs and
	/// returns without starting.
	/// </summary>
	public void startPlaying(string _waveXMLName, float _boostTube = 1, float _boostTrick = 1)
	{
		string waveXMLText = ReadWaveXMLFile(_waveXMLName);
		if(waveXMLText == string.Empty)
		{
			Debug.LogError("[YRLauncher] Can't load XML for wave '" + _waveXMLName + "'");
			return;
		}
		
		// Wind direction is 0 and wind force is random in [0,1]. The integer Range calls give a
		// weather of 0–2 and a bottom type of 0–1 because their upper bound is exclusive.
		__engine.loadWave(waveXMLText, string.Empty, 0, UnityEngine.Random.value, 4 /*South*/, UnityEngine.Random.Range(0,3), UnityEngine.Random.Range(0,2), 100);
		__engine.setEndCallback(onWaveOver);
		__engine.setBoosts(_boostTube, _boostTrick);
		
		reset();
	}
	
	/// <summary>
	/// __oldTime advances even while paused, so resuming does not produce one large delta. When
	/// paused, the engine still gets update(0).
	/// </summary>
	void Update()
	{
		float time = Time.time;
		float dt = time - __oldTime;
		__oldTime = time;
		
		if(__onPause)
			dt = 0;
		
		if(__engine!=null)
			__engine.update(dt);
	}
	
	public void playEngine()
	{
		__onPause = false;
		__engine.acceptInputs(true);
	}
	
	public void pauseEngine()
	{
		__engine.acceptInputs(false);
		__onPause = true;
	}
	
	/// <summary>
	/// An inactive gameObject also stops Unity calling Update.
	/// </summary>
	public void hideEngine()
	{
		gameObject.SetActive(false);
		pauseEngine();
	}
	
	public void showEngine()
	{
		gameObject.SetActive(true);
		playEngine();
	}
	
	public void initCameras(bool _allCameras = false)
	{
		__engine.initCameras(_allCameras);
	}
	
	public void setTricks(Dictionary<string, YRTrick> _tricks, Dictionary<string, YRTurn> _turns)
	{
		__engine.setTricks(_tricks, _turns);
	}
	
	public void setAvailableTricks(List<string> _tricks)
	{
		__engine.setAvailableTricks(_tricks);
	}
	
	public void init()
	{
		__engine = new YRGameEngine();
	}
	
	public void setRiderDisplay(YRRiderDisplay _riderDisplay)
	{
		__engine.setRiderDisplay(_riderDisplay);
	}
	
	public void setRiderPhysics(Dictionary<string, string> _physics)
	{
		__engine.setRiderPhysics(_physics);
	}
	
	/*	#####################################################################################
	**	OTHER STUFF
	**	#####################################################################################
	*/
	
	public static string ReadWaveXMLFile(string _waveXMLName)
	{	
		// Resources.Load takes a path relative to a Resources folder with no extension; when
		// nothing is found the method returns the empty string.
		string l_path = Instance.m_configPathWaves + _waveXMLName;
		TextAsset l_texAsset = (TextAsset)Resources.Load(l_path);
		if(l_texAsset != null)
		{
			return l_texAsset.text;
		}
		return string.Empty;
	}
	
	public static Texture GetSkyboxTexture(string _skybox)
    {
		// The name is lower-cased. If loading fails, the method logs the error and loads
		// "blue_cloud_01" through itself.
		string l_path = Instance.m_configPathSky + _skybox.ToLower();
		Texture2D 	l_skyboxTexture = Resources.Load<Texture2D>(l_path);
		
		if(l_skyboxTexture == null)
        {
            Debug.LogError("[YRSky] Error Loading Skybox Texture with name : " + l_path);
			l_skyboxTexture = GetSkyboxTexture("blue_cloud_01") as Texture2D;
        }
		
        return l_skyboxTexture;
    }

	//! Resources path of an environment mesh prefab (YREnvironmentMesh)
	public static string PathToEnvironmentMesh(string _meshName)
	{
		return Instance.m_configPathEnvironmentMeshes + _meshName;
	}

    public static Texture2D GetRiderTexture(string _textureName)
    {
        // A null or empty name returns null without logging, while a failed load logs and also
        // returns null.
        if (string.IsNullOrEmpty(_textureName))
        {
            return null;
        }

        string l_path = Instance.m_configPathRiderTextures + _textureName.ToLower();
        Texture2D l_riderTexture = Resources.Load<Texture2D>(l_path);

        if (l_riderTexture == null)
        {
            Debug.LogError("[YRSky] Error Loading Rider Texture with name : " + l_path);
        }

        return l_riderTexture;
    }
}
