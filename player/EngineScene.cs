/*
 * Builds the engine's scene objects in code and returns its launcher. buildSounds first makes and
 * activates the three sound manager roots and registers the emitter prefab. build then creates the
 * "Engine" root inactive and hangs the environment and game subtrees under it with node, setting
 * each component's fields along the way. Nothing under Engine wakes until the final
 * SetActive(true), so every inspector field is already filled when Awake runs.
 */
using System.Collections.Generic;
using UnityEngine;

//! The engine's part of the main scene, built in code as the scene holds it: the launcher with the environment and the game
//! (wave mesh, cameras, rider, spray emitters, wave particles), the sound, voice-over and menu sound managers.
//! Each tree is built inactive, its inspector fields set, then activated (Awake runs then).
public static class EngineScene
{
	//! The rider's clips (left_ and right_ of each) and their lengths: the riding poses, take-offs, cutbacks, crashes and the tricks' animations
	static readonly string[] CLIPS = ("rame pre_take_off:0.5 take_off take_off_bottom_in take_off_bottom_out late_take_off_in late_take_off_out "
		+ "pose_normal pose_normal_up pose_normal_down pose_tube pose_acceleration pose_accel_up pose_accel_down pose_stall pose_stall_up pose_stall_down "
		+ "pose_cutback_2 pose_cutback_3 cutback_short_end cutback_full_end cutback_reverse_end default_crash:0.75 tube_crash:0.75 landing:0.5 "
		+ "forward_spin forward_spin_crash reverse_spin reverse_spin_crash rollo rollo_landing rollo_crash invert_air invert_air_landing invert_air_crash "
		+ "air_forward air_forward_landing air_forward_crash air_reverse air_reverse_landing air_reverse_crash ars ars_landing ars_crash "
		+ "backflip backflip_landing backflip_crash").Split(' ');

	//! Sound events by group (YRSummerSound's rider, board and water sounds), and their play settings (name:volume, loop for the ambiences)
	static readonly string[][] SOUNDS = { new[] { "rider", "swim", "ride_normal", "fall" }, new[] { "board", "slide", "aerial_launch", "flat_2", "aerial_land" },
		new[] { "water", "ocean", "foam", "breakingwave", "spray" } };
	static readonly string[] SOUND_INFOS = "swim:0.6:loop rider_speednormal:0.3:loop slide:0.5:loop fall:1 aerial_launch:0.8 flat_2:0.8 aerial_land:0.8 ocean:0.5:loop foam:0.4:loop breakingwave:0.6:loop spray:0.5".Split(' ');

	//! The voice-over events (package "morgan"), by priority
	static readonly string[] VOICE_OVERS = "wave_spit wave_speed wave_stall wave_big wave_huge tube_in tube_getting_deep tube_getting_superdeep tube_out_ok tube_out_good tube_out_amazing maneuver_done_ok maneuver_done_good maneuver_done_amazing fall_dumb".Split(' ');

	//! Builds the engine's objects, registers the sound emitter prefab and returns the launcher (its rider display is in its children).
	public static YRLauncher build()
	{
		// The sound managers are finished and activated inside buildSounds, so they have woken
		// before any engine component does.
		buildSounds();

		// The root starts inactive, and every node parented below it inherits that, so the
		// components added there wait to wake until the root is activated.
		GameObject engine = root("Engine");
		YRLauncher launcher = engine.AddComponent<YRLauncher>();

		GameObject env = node("Environment", engine, typeof(YREnvironment));
		GameObject sky = node("Sky", env, typeof(MeshRenderer));
		sky.GetComponent<Renderer>().sharedMaterial = asset<Material>("Engine/Materials/sky");
		sky.AddComponent<YRSky>();
		node("Sun", node("SunRoot", env), typeof(Light), typeof(YRSun));
		YRWaveShaderPilot pilot = node("WaveShaderPilot", env).AddComponent<YRWaveShaderPilot>();
		pilot.waveMaterial = asset<Material>("Engine/Materials/wave");
		pilot.waveMaterial.SetFloat("_calmVSchoppy", 0.3f);
		pilot.foamMaterial = asset<Material>("Engine/Materials/foam");
		node("LightExplosions", node("WaveParticles", env), typeof(ParticleEmitter));
		node("LightTrail", node("TrailParticles", env), typeof(ParticleEmitter));
		node("LightCretes", env, typeof(ParticleEmitter));

		GameObject game = node("Game", engine);
		GameObject wave = node("WaveMesh", game, typeof(MeshFilter), typeof(MeshRenderer));
		wave.transform.position = new Vector3(0f, 0f, YRWaveData.WAVE_MESH_Z);
		wave.transform.localScale = new Vector3(1f, 1f, YRWaveData.COLUMN_WIDTH_WORLD);
		// The decoy mesh filter is a child of the wave mesh and is handed straight to the mesh
		// controller.
		wave.AddComponent<YRWaveMeshCtrl>().m_meshDecoyFilter = node("WaveMeshDecoy", wave, typeof(MeshFilter)).GetComponent<MeshFilter>();
		YRWaveShader shader = wave.AddComponent<YRWaveShader>();
		shader.clapotsMaterial = asset<Material>("Engine/Materials/clapots");
		shader.foamMaterial = pilot.foamMaterial;
		// Sixteen caustic frames are loaded by index, from caustic_0 to caustic_15.
		shader.causticsEvolution = new Texture2D[16];
		for (int i = 0; i < shader.causticsEvolution.Length; i++) shader.causticsEvolution[i] = asset<Texture2D>("Engine/Caustics/caustic_" + i);

		GameObject cameras = node("CamerasRoot", game);
		node("cam_main", cameras, typeof(Camera));
		node("cam_goPro", cameras, typeof(Camera));

		buildRider(node("Rider", game));

		GameObject gerbes = node("Gerbes", game);
		foreach (string emitter in new[] { "GerbesEmitter", "CutbackEmitter", "RecepEmitter", "JumpEmitter" }) node(emitter, gerbes, typeof(ParticleEmitter));
		// Each particle object is named with the "Particules_" prefix, sits directly under Game
		// and carries both an emitter and an animator.
		foreach (string particles in new[] { "Mousses", "Cretes", "Explosion", "MoussesTube", "Spit_1", "Spit_2" })
			node("Particules_" + particles, game, typeof(ParticleEmitter), typeof(ParticleAnimator));

		// Activating the root wakes the whole Engine tree in one step, after all fields are set.
		engine.SetActive(true);
		return launcher;
	}

	static void buildRider(GameObject _rider)
	{
		GameObject model = node("rider_light", _rider, typeof(Animation));
		Animation anim = model.GetComponent<Animation>();
		foreach (string clip in CLIPS)
		{
			// An entry is a name with an optional ":length". For example, "default_crash:0.75"
			// adds left_default_crash and right_default_crash, each 0.75 s long, while "rame" gets
			// the default of 1 s.
			string[] parts = clip.Split(':');
			foreach (string side in new[] { "left_", "right_" })
				anim.AddClip(new AnimationClip { name = side + parts[0], length = parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 1f }, side + parts[0]);
		}
		GameObject socle = node("socle", model);
		node("Noze", socle);
		node("falseRider", _rider);

		YRRiderOutfitHandler outfit = _rider.AddComponent<YRRiderOutfitHandler>();
		outfit.boardMeshFilter = node("bodyboard", socle, typeof(MeshFilter)).GetComponent<MeshFilter>();
		outfit.leftFinsMeshFilter = node("fin_left", socle, typeof(MeshFilter)).GetComponent<MeshFilter>();
		outfit.rightFinsMeshFilter = node("fin_right", socle, typeof(MeshFilter)).GetComponent<MeshFilter>();
		outfit.tshirtGO = node("tshirt", socle);
		outfit.boardshortGO = node("boardshort", socle);
		// Each outfit part gets a one-element list holding the material at
		// Engine/Rider/Materials/<part>.
		List<Material> mats(string _part) => new List<Material> { asset<Material>("Engine/Rider/Materials/" + _part) };
		outfit.bodyMats = mats("body");
		outfit.hairMats = mats("hair");
		outfit.boardMats = mats("board");
		outfit.finsMats = mats("fins");
		outfit.tshirtMats = mats("tshirt");
		outfit.boardshortMats = mats("boardshort");
		// The controller drives the Animation component that holds the clips added above.
		_rider.AddComponent<RiderAnimController>().riderAnim = anim;
		_rider.AddComponent<YRRiderDisplay_animCtrl>();
	}

	static void buildSounds()
	{
		// The emitter prefab is a bare object with an AudioSource, registered so it can be loaded
		// by the path "Sounds/Emitter".
		GameObject prefab = new GameObject("Emitter", typeof(AudioSource));
		Resources.Register("Sounds/Emitter", prefab);

		GameObject sounds = root("YRSoundManager");
		YRSoundManager manager = sounds.AddComponent<YRSoundManager>();
		foreach (string[] group in SOUNDS)
		{
			YRSoundEventGroup g = new YRSoundEventGroup { groupName = group[0] };
			// The loop starts at 1 because group[0] is the group's name, not an event. For
			// example, the "board" group gets the events slide, aerial_launch, flat_2 and
			// aerial_land, loaded from Sounds/board/<key>, each clip 2 s long.
			for (int i = 1; i < group.Length; i++)
				g.soundEvents.Add(new YRSoundEvent { key = group[i], clips = { clip("Sounds/" + group[0] + "/" + group[i], 2f) } });
			manager.soundGroups.Add(g);
		}
		YRSummerSound summer = sounds.AddComponent<YRSummerSound>();
		foreach (string infos in SOUND_INFOS)
		{
			string[] parts = infos.Split(':');
			// Volume is parsed with the invariant culture, and loop depends only on whether a
			// third part exists. "fall:1" gives volume 1 with no loop, while "swim:0.6:loop" gives
			// 0.6 and loops.
			summer.eventsInfos.Add(new YRSummerSoundEventInfos { name = parts[0], volume = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), loop = parts.Length > 2 });
		}
		sounds.SetActive(true);

		GameObject voices = root("YRVoiceOverManager");
		voices.AddComponent<AudioSource>().playOnAwake = false;
		YRVoiceOverEventPackage package = new YRVoiceOverEventPackage { packageName = "morgan" };
		// Priority is the event's index in VOICE_OVERS, so wave_spit gets 0 and fall_dumb gets 14.
		// Each clip comes from VoiceOver/morgan/<key> and is 1.5 s long.
		for (int i = 0; i < VOICE_OVERS.Length; i++)
			package.soundEvents.Add(new YRVoiceOverEvent { key = VOICE_OVERS[i], priority = i, clips = { new VoiceOverClip { audioClip = clip("VoiceOver/morgan/" + VOICE_OVERS[i], 1.5f) } } });
		voices.AddComponent<YRVoiceOverManager>().voiceOverPackages.Add(package);
		voices.SetActive(true);

		GameObject menu = root("SoundManager");
		menu.AddComponent<AudioSource>().playOnAwake = false;
		SoundManager sfx = menu.AddComponent<SoundManager>();
		// Every public field of SoundManager whose type is AudioClip is filled by reflection with
		// Sounds/Menu/<field name> at 0.5 s, so a new clip field is covered as long as that path
		// resolves.
		foreach (System.Reflection.FieldInfo f in typeof(SoundManager).GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(sfx, clip("Sounds/Menu/" + f.Name, 0.5f));
		menu.SetActive(true);
	}

	static GameObject root(string _name)
	{
		GameObject go = new GameObject(_name);
		go.SetActive(false);
		return go;
	}

	static GameObject node(string _name, GameObject _parent, params System.Type[] _components)
	{
		GameObject go = new GameObject(_name);
		// Passing false keeps the new child's local position, rotation and scale at identity under
		// its parent.
		go.transform.SetParent(_parent.transform, false);
		foreach (System.Type t in _components) go.AddComponent(t);
		return go;
	}

	//! Art of the scene: a blank placeholder from Resources
	static T asset<T>(string _path) where T : Object
	{
		return Resources.Load<T>(_path);
	}

	static AudioClip clip(string _path, float _length)
	{
		AudioClip c = asset<AudioClip>(_path);
		// The length is set on whatever clip Resources returns for this path.
		c.length = _length;
		return c;
	}
}
