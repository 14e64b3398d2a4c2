/*
 * Scene-wide singleton component that gathers the sky, sun, wave shader pilot and particle
 * transforms found under its GameObject and routes gameplay and configuration changes to them.
 * Awake looks each part up by component type or by child name and only logs when one is missing,
 * so the later setters assume the parts were found. Lateral offset and jump count shift particle
 * positions along z, and the stored lateral offset is reused when rider speed is forwarded to the
 * wave shader. LoadWaveShaderInfo parses an XML answer string and pushes wave factors, sun
 * settings and sky settings onto the singleton's parts.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class YREnvironment : MonoBehaviour {

	private static YREnvironment mInstance = null;
	public static YREnvironment Instance
    {
        get
        {
            // Lazy lookup: first any loaded YREnvironment, then a GameObject named after the type,
            // else a new one. AddComponent runs Awake at once, and on a bare object every child
            // lookup there fails with a warning.
            if (mInstance == null)
            {
                mInstance = (YREnvironment)FindObjectOfType(typeof(YREnvironment));
                if (mInstance == null)
                {
                    string goName = typeof(YREnvironment).ToString();
                    GameObject go = GameObject.Find(goName);
                    if (go == null)
                    {
                        go = new GameObject();
                        go.name = goName;
                    }
                    mInstance = go.AddComponent<YREnvironment>();
                }
            }
            return mInstance;
        }
    }
	
	public YRSky sky { get; set; }
	public YRSun sun { get; set; }
	/// <summary>
	/// Destroys only the sky component, not its GameObject, and drops the reference.
	/// </summary>
	void OnDestroy() {
		Destroy(sky);
		sky = null;
	}

	public YRWaveShaderPilot waveShader { get; set; }
	public Transform waveParticlesTr { get; set; }
	/// <summary>
	/// Last lateral offset from SetLateralOffset, reused negated by SetRiderSpeed.
	/// </summary>
	float decalOffset;

	public Transform crestsParticlesTr { get; set; }
	public ParticleEmitter crestsParticlesEmitter { get; set; }

	public Transform trailParticlesTr { get; set; }
	public ParticleEmitter trailParticlesEmitter { get; set; }

	public Color waveMainColor { get; set; }
	public Color waveReflectColor { get; set; }

	void Awake() {
		sky = GetComponentInChildren<YRSky>();
		if (sky == null) {
			Debug.LogWarning("Unable to find Sky");
		}

		sun = GetComponentInChildren<YRSun>();
		if (sun == null) {
			Debug.LogWarning("Unable to find Sun");
		}

		waveShader = GetComponentInChildren<YRWaveShaderPilot>();
		if (waveShader == null) {
			Debug.LogWarning("Unable to find Wave Shader Pilot");
		}

		// Particle parts are found by child name, so renaming these children in the scene breaks
		// the lookups.
		waveParticlesTr = transform.FindChild("WaveParticles");
		if (waveParticlesTr == null) {
			Debug.LogWarning("Unable to find Wave Particles GameObject");
		}

		trailParticlesTr = transform.FindChild("TrailParticles");
		if (trailParticlesTr == null) {
			Debug.LogWarning("Unable to find Trail Particles GameObject");
		} else {
			trailParticlesEmitter = trailParticlesTr.GetComponentInChildren<ParticleEmitter>();
			if (trailParticlesEmitter == null) {
				Debug.LogError("Unable to find Trail Particles Emitter");
			}
		}

		crestsParticlesTr = transform.FindChild("LightCretes");
		if (crestsParticlesTr == null) {
			Debug.LogWarning("Unable to find Light Cretes Particles GameObject");
		} else {
			crestsParticlesEmitter = crestsParticlesTr.GetComponent<ParticleEmitter>();
			if (crestsParticlesEmitter == null) {
				Debug.LogError("Unable to find Cretes Particles Emitter");
			}
		}

		tmpParticles = new Particle[1000];
	} // function Awake ()

	/// <summary>
	/// Needs waveParticlesTr to have been found in Awake. Example: offset 2 moves the wave
	/// particles to local z 2 and makes later rider speed calls pass -2 to the shader.
	/// </summary>
	public void SetLateralOffset(float offset) {
		// apply offset on particles
		Vector3 particlesPos = waveParticlesTr.localPosition;
		particlesPos.z = offset;
		waveParticlesTr.localPosition = particlesPos;

		// store offset for further 'RiderSpeed' settings
		decalOffset = offset;
	} // function SetLateralOffset ()


	Particle [] 	tmpParticles;
	Particle 		tmpParticle;
	Vector3			tmpParticlePos;
	/// <summary>
	/// Needs both emitters and the wave shader from Awake. The shift grows linearly: 3 jumps give a
	/// decal of 0.9, moving every trail and crest particle 0.9 units toward negative z.
	/// </summary>
	public void SetJumps(int nbJump) {
		// nothing to do without jumps
		if (nbJump == 0) {
			return;
		}
		
		// build a decal
		float decal = 0.3f * nbJump;

		// set trail particles decal
		tmpParticles = trailParticlesEmitter.particles;
		for (int i = 0; i < tmpParticles.Length; i++) {
			tmpParticlePos = tmpParticles[i].position;
			tmpParticlePos.z -= decal;
			tmpParticles[i].position = tmpParticlePos;
		}
		// The edited array is assigned back to the emitter so the shifted positions take effect.
		trailParticlesEmitter.particles = tmpParticles;

		// set crest particles decal
		tmpParticles = crestsParticlesEmitter.particles;
		for (int i = 0; i < tmpParticles.Length; i++) {
			tmpParticlePos = tmpParticles[i].position;
			tmpParticlePos.z -= decal;
			tmpParticles[i].position = tmpParticlePos;
		}
		crestsParticlesEmitter.particles = tmpParticles;

		// apply jump on the wave shader
		waveShader.Jump(nbJump);
	} // function SetJumps ()

	/// <summary>
	/// Only the speed and the negated stored lateral offset reach the shader.
	/// </summary>
	public void SetRiderSpeed(float speed, float riderX) {
		// apply rider speed on the wave shader
		waveShader.SetFactSideSpeed(speed, -decalOffset);
	} // function SetRiderSpeed ()

	public void SetWaveColors(Color mainColor, Color reflectColor) {
		waveMainColor = mainColor;
		waveReflectColor = reflectColor;
	} // function void SetWaveColors()

	public void LoadWaveShaderInfo(string _xmlWave) {
		XmlDocument l_xmlDoc = new XmlDocument();
		// No resolver, so external resources referenced by the XML are not fetched during LoadXml.
		l_xmlDoc.XmlResolver = null;
		l_xmlDoc.LoadXml(_xmlWave);
		XmlNode l_root = l_xmlDoc.DocumentElement;	


		// IMPORTANT : first check the child because if no child, there is no info about wave SHADER, we have finished
		XmlNode l_xmlWaveColorNode = l_root.SelectSingleNode("/answer/color");
		if(l_xmlWaveColorNode == null)
		{return;}

		
		XmlNodeList l_xmlWaveColorNodeList = l_xmlWaveColorNode.SelectNodes("param");
		if(l_xmlWaveColorNodeList == null)
		{return;}

		
		// -1 marks "not found": only values above -1 are applied, so a sent value of -1 or lower
		// is ignored.
		float l_calmChoppy = -1.0f;
		float l_shininess = -1.0f;
		// Every param must carry name and value attributes; these parses sit outside the try
		// below, so a missing attribute or bad number propagates to the caller. Example: name
		// "_Shininess", value "0.8" sets l_shininess to 0.8.
		for(int i = 0; i < l_xmlWaveColorNodeList.Count; i++)
		{
			XmlNode l_waveColor = l_xmlWaveColorNodeList[i];
			if(l_waveColor.Attributes["name"].Value.Equals("_calmVSchoppy"))
			{l_calmChoppy = float.Parse(l_waveColor.Attributes["value"].Value, CultureInfo.InvariantCulture);}
			else if(l_waveColor.Attributes["name"].Value.Equals("_Shininess"))
			{l_shininess = float.Parse(l_waveColor.Attributes["value"].Value, CultureInfo.InvariantCulture);}
		}

		if(l_calmChoppy > -1.0f)
		{
			// Goes through Instance rather than this, so the singleton's shader is used.
			Instance.waveShader.SetCalmChoppyFactor(l_calmChoppy);
		}
		if(l_shininess > -1.0f)
		{
			Instance.waveShader.SetShininessFactor(l_shininess);
		}


		XmlNode l_xmlWaveSunNode = l_root.SelectSingleNode("/answer/sun");
		if (l_xmlWaveSunNode != null)
		{
			// Attributes are applied in order, so a failure in one skips the rest while earlier
			// ones stay applied.
			try
			{
				if(l_xmlWaveSunNode.Attributes["color"] != null)
				{
					Instance.sun.SetSunColor(l_xmlWaveSunNode.Attributes["color"].Value);
				}
				if(l_xmlWaveSunNode.Attributes["intensity"] != null)
				{
					Instance.sun.SetSunIntensity(float.Parse(l_xmlWaveSunNode.Attributes["intensity"].Value, CultureInfo.InvariantCulture));
				}
				if(l_xmlWaveSunNode.Attributes["orientation"] != null)
				{
					char[] l_separator = new char[]{','};
					// Example: "(10, 45,0)" becomes "10", " 45", "0"; float.Parse accepts the
					// surrounding spaces. Values past the third are ignored, fewer than three skip
					// the orientation.
					string[] l_splittedOrientation = l_xmlWaveSunNode.Attributes["orientation"].Value.Replace("(",string.Empty).Replace(")",string.Empty).Split(l_separator);
					if(l_splittedOrientation != null && l_splittedOrientation.Length >= 3)
					{
						Instance.sun.SetSunOrientation(new Vector3(float.Parse(l_splittedOrientation[0], CultureInfo.InvariantCulture), float.Parse(l_splittedOrientation[1], CultureInfo.InvariantCulture), float.Parse(l_splittedOrientation[2], CultureInfo.InvariantCulture)));
					}
				}
				if(l_xmlWaveSunNode.Attributes["skybox"] != null)
				{
					Instance.sky.ChangeWeather(l_xmlWaveSunNode.Attributes["skybox"].Value);
				}
				
				if(l_xmlWaveSunNode.Attributes["skyOrientation"] != null)
				{
					Instance.sky.SetSkyOrientation(float.Parse(l_xmlWaveSunNode.Attributes["skyOrientation"].Value, CultureInfo.InvariantCulture));
				}
			}
			catch
			{
				Debug.LogError("[DECORS MANAGER] Unable to load Environment info of Wave");
			}
		}
	}

}
