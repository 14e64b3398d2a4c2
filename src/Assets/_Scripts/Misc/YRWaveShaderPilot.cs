/*
 * Drives a wave material and a foam material from one MonoBehaviour. Public setters mostly store
 * values in fields, and Update pushes them to the materials each frame. The caustic texture is
 * pushed only after a new one is set, and calm/choppy and shininess only when they change. Texture
 * scroll offsets and crest times are written every frame. Texture scale and colors are written to
 * the material at once, and getters read back from the material rather than from the fields.
 */
using UnityEngine;
 
public class YRWaveShaderPilot : MonoBehaviour {
	public bool			runInEditMode	= false;
	public Material		waveMaterial;
	public Material		foamMaterial;
	public Texture2D 	caustic;
	/// <summary>
	/// Set by SetCausticTexture and cleared once the next Update has assigned the texture, so each
	/// new texture is assigned once.
	/// </summary>
	bool			causticNeedUpdate;
	Vector2			calmChoppyTexScale;
	
	public float 		sideSpeedMax = 1.0f;
	public float 		verticalSpeed = 1.0f;
	public float 		waveDecal = -0.07f;
	
	public Vector4		breakingTimes;
	[Range(-1.0f,1.0f)]
	public float 		factSideSpeed			= 0.0f;
	public float		factDecal				= 0.0f;
	public float 		lastDecal				= 0.0f;
	public float 		sideDecal				= 0.0f;
	public float 		sideDecalW				= 0.0f;
	float				jumpDecal				= 0.0f;
	public int			jumpNumber				= 0;
	bool				jumped					= false;
	public float 		verticalDecal			= 0.0f;
	public Vector2		startFoamOffset			= Vector2.zero;
	
	[Range(0,1)]
	public float		calmVsShoppy 			= 0.0f;
	float				lastCalmVsChoppy		= 0.0f;
	[Range(0,1)]
	public float		shininess;
	float 				lastShininess			= 0.0f;
	Vector2				tmpVec2					= Vector2.zero;
	Vector4				tmpVec4					= Vector4.zero;
	/// <summary>
	/// Each step reads fields that the public setters may have changed since the last frame.
	/// </summary>
	void Update()
	{
		if(causticNeedUpdate) UpdateCaustics();
		UpdateCalmVsChoppy();
		UpdateShininess();
		UpdateWaveSpeed();
		UpdateCrestTimes();
	}
	void UpdateCaustics()
	{
		waveMaterial.SetTexture ("_BumpMapChoppy", caustic);
		causticNeedUpdate = false;
	}
	public void SetCausticTexture(ref Texture2D _causticTex)
	{
		caustic			= _causticTex;
		causticNeedUpdate	= true;
	}
	#region texScale
	void UpdateWaveTexScale()
	{
		waveMaterial.SetTextureScale ("_BumpMapChoppy", calmChoppyTexScale);
		waveMaterial.SetTextureScale ("_BumpMapCalm", calmChoppyTexScale);
	}
	/// <summary>
	/// Both bump maps get the same scale at once, without waiting for Update.
	/// </summary>
	public void SetWaveTexScale(Vector2 scale)
	{
		calmChoppyTexScale = scale;
		UpdateWaveTexScale();
	}
	#endregion
	#region calmvsChppy
	void UpdateCalmVsChoppy()
	{
		// Comparing with the last pushed value skips a SetFloat on frames where nothing changed.
		if(calmVsShoppy != lastCalmVsChoppy)
		{
			waveMaterial.SetFloat ("_calmVSchoppy", calmVsShoppy);
			lastCalmVsChoppy	= calmVsShoppy;
		}
	}
	public void SetCalmChoppyFactor(float calmVSChoppyFactor )
	{
		// Out-of-range input is clamped, for example 1.4 becomes 1 and -0.2 becomes 0.
		calmVsShoppy		 = Mathf.Clamp01(calmVSChoppyFactor);
	}
	public float GetCalmVsChoppyFactor()
	{
		// Reads the material, so a value passed to SetCalmChoppyFactor shows here only after the
		// next Update.
		return waveMaterial.GetFloat("_calmVSchoppy");
	}
	#endregion
	#region Shininess
	void UpdateShininess()
	{
		if(shininess != lastShininess)
		{
			waveMaterial.SetFloat ("_Shininess", shininess);
			lastShininess	= shininess;
		}
	}
	public void SetShininessFactor(float shininessFactor )
	{
		shininess		 = shininessFactor;
	}
	public float GetShininessFactor( )
	{
		return waveMaterial.GetFloat("_Shininess");
	}
	#endregion
	#region waveSpeed
	void UpdateWaveSpeed()
	{
		sideDecal = factSideSpeed;
		if(jumped)
		{
			// The cast truncates toward zero, so Jump(2.7) adds 2 and Jump(-1.5) adds -1. Several
			// Jump calls between frames count only the last.
			jumpNumber += (int)jumpDecal;
			jumped		= false;
		}
		// verticalDecal grows without bound, and each use below keeps only its fractional part
		// with % 1.
		verticalDecal	+= verticalSpeed * Time.deltaTime;
		// With waveDecal -0.07 and jumpNumber 3, jumpDec is -0.21. C# % keeps the sign, so the
		// pushed value stays between -1 and 1.
		float 	jumpDec = (jumpNumber * waveDecal);
		tmpVec4.Set(verticalDecal %1.0f, jumpDec %1.0f, 1.0f,1.0f);
		waveMaterial.SetVector("_WaveStuff" , tmpVec4 );
		
		tmpVec2.Set((verticalDecal ) %1.0f, 0 );
		Vector2	tex2OffSet		= tmpVec2;
		waveMaterial.SetTextureOffset ("_BumpMapCalm", tex2OffSet);
		
		if(Time.frameCount % 500 == 0)
		{
			ClampWaveTexturesOffsets();
		}
		//Boat move
		float tmpFloat = verticalDecal *0.25f % 1.0f;
		float tmpFloat2	= -jumpNumber * 0.003750f  % 1.0f;
		tmpVec2.Set(tmpFloat, tmpFloat2);
		tmpVec2 += startFoamOffset;

		// Adding startFoamOffset can pass 1 again, for example 0.3 + 0.9 = 1.2, which wraps to
		// 0.2.
		tmpVec2.x %= 1.0f;
		tmpVec2.y %= 1.0f;
		foamMaterial.mainTextureOffset	= tmpVec2;
	}
	void ClampWaveTexturesOffsets()
	{
	}
	public void SetFactSideSpeed(float _factSideSpeed, float decal)
	{
		factSideSpeed	= decal;
	}
	public void Jump(float decal)
	{
		jumpDecal	= decal;
		jumped		= true;
	}
	public void SetVerticalSpeed(float _verticalSpeed)
	{
		verticalSpeed	= _verticalSpeed;
	}
	#endregion
	#region foamStuff
	public void ResetFoam()
	{
		// Each component is a fresh random value from 0 to 1.
		tmpVec2.Set( Random.Range(0,1f), Random.Range(0,1f));
		startFoamOffset = tmpVec2;
	}
	public void SetWaveBreakingTimes(Vector4 breakingTimes )
	{
		this.breakingTimes	= breakingTimes;
	}
	public void UpdateCrestTimes()
	{
		// Copied to the foam material every frame, whether or not the times changed.
		tmpVec4.Set(breakingTimes.x, breakingTimes.y, breakingTimes.z, breakingTimes.w);
		foamMaterial.SetVector ("_waveState", tmpVec4);
	}
	#endregion
	#region colors
	public void SetColor(string name, Color color)
	{
		waveMaterial.SetColor(name, color);
	}
	public void SetMainColor(Color color)
	{
		waveMaterial.SetColor("_Color", color);
	}
	public void SetReflectColor(Color color)
	{
		waveMaterial.SetColor("_ReflectColor", color);
	}
	public void SetSpecColor(Color color)
	{
		waveMaterial.SetColor("_SpecColor", color);
	}
	public void SetFlatColor(Color color)
	{
		waveMaterial.SetColor("_Section1CC", color);
	}
	public void SetBottomColor(Color color)
	{
		waveMaterial.SetColor("_Section2CC", color);
	}
	public void SetLipColor(Color color)
	{
		waveMaterial.SetColor("_Section3CC", color);
	}
	/// <summary>
	/// The material's float Color converts to Color32, so each channel is quantized to 0–255.
	/// </summary>
	public Color32 GetMainColor()
	{
		return waveMaterial.GetColor("_Color");
	}
	public Color32 GetReflectColor()
	{
		return waveMaterial.GetColor("_ReflectColor");
	}
	public Color32 GetSpecColor()
	{
		return waveMaterial.GetColor("_SpecColor");
	}
	public Color32 GetFlatColor()
	{
		return waveMaterial.GetColor("_Section1CC");
	}
	public Color32 GetBottomColor()
	{
		return waveMaterial.GetColor("_Section2CC");
	}
	public Color32 GetLipColor()
	{
		return waveMaterial.GetColor("_Section3CC");
	}
	#endregion
}
