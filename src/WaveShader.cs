/*
 * Feeds per-frame wave, foam and caustic values to the wave shader pilot, the sky and the
 * materials taken from YREnvironment. Start caches those references and some reciprocals once.
 * Callers push wave size, rider speed, breaking times and similar values through the setters.
 * updateShader turns them into scrolling offsets and hands caustic frames and breaking times to
 * the pilot. reset zeroes the offsets, resets foam and fade, and restores the sky orientation.
 */
using UnityEngine;

public class YRWaveShader : MonoBehaviour 
{
	protected float decal;
	protected float decalUp;
	protected float decalDownScale;
	protected float decalDownScaleUP;
	protected float decalHorizon;
	
	public float CausticsFPS = 20;

	public float waveSpeed = 50f;
	public float HorizontalSpeed = 0.025f;
	protected float sizeClapots = 1f;
	protected float sizeClapotsDownScaled = 0.25f;

	protected int downScale = 4;

	public Material waveMaterial
	{
		get;
		set;
	}

	public Material clapotsMaterial;
	public Material foamMaterial;
	
	public Texture2D[] causticsEvolution;
	public Texture2D   causticsTexture;

	protected int __decalTrigger;
	protected float __waveSize;
	protected float __activeCam;
	protected float[] __breakingTime;
	protected float __riderXSpeed;
	protected float __isRiderFoam;

	public static float INV_SQRT_CALM_VS_CHOPPY;
	public static float INV_DOWNSCALE;
	public static float INV_SCREEN_WIDTH;
	public static float INV_SCREEN_HEIGHT;
	public static float inv_2000 = 0.0005f;
	public static float inv_3000 = 0.00033333333f;
	
	protected bool __init = false;

	protected YRSky __sky = null;
	protected YRWaveShaderPilot __waveShader = null;
	
	protected float __riderFadeOut;

	public void Start() 
	{
		// The flag stops repeated Start calls from re-reading references and restarting offsets;
		// the static reciprocals are shared by every instance, and screen sizes are captured only
		// here.
		if(!__init)
		{
			__sky = YREnvironment.Instance.sky;
			__waveShader = YREnvironment.Instance.waveShader;
			waveMaterial = __waveShader.waveMaterial;
			decal = 0;
			decalDownScale = 0;
			decalHorizon = 0;
			__riderFadeOut = 1f;
			__isRiderFoam = 0f;

			__init = true;

			INV_SQRT_CALM_VS_CHOPPY = 1f / Mathf.Sqrt(waveMaterial.GetFloat("_calmVSchoppy"));
			INV_DOWNSCALE = 1f / downScale;
			INV_SCREEN_WIDTH = 1f / Screen.width;
			INV_SCREEN_HEIGHT = 1f / Screen.height;
		}
	}

	private void addSkyYRot( float offsetY )
	{
		__sky.RotateSky( offsetY );
	}

	private void resetSky()
	{ 
		__sky.ResetSkyOrientation();
	}

	public void reset() 
	{
		decalDownScale = 0;
		decalHorizon = 0;
		decal = 0;

		clapotsMaterial.SetFloat( "_Decal", 0 );
		YREnvironment.Instance.waveShader.ResetFoam();
		__riderFadeOut = 1f;

		resetSky();
	}

	private Vector2 tmpDecal;
	private Vector2 tmpScale;

	public void updateShader( float _dt ) 
	{
		// Ripple size is wave size divided by the square root of the wave material's _calmVSchoppy
		// as read in Start; with downScale 4 the downscaled size is a quarter of it.
		sizeClapots = __waveSize * INV_SQRT_CALM_VS_CHOPPY;
		sizeClapotsDownScaled = sizeClapots * INV_DOWNSCALE;

		foamMaterial.SetFloat( "_isRiderFoam", __isRiderFoam );
		foamMaterial.SetFloat( "_riderFadeOut", __riderFadeOut );
		
		// Picks the caustic frame from elapsed time: at 1.23 s and 20 FPS the frame count is 24,
		// which wraps to 8 with 16 textures; the array must not be empty.
		int causticsIndex = (int)(Time.time * CausticsFPS) % causticsEvolution.Length;
		causticsTexture = causticsEvolution[ causticsIndex ];

		// A nonzero trigger scrolls the offset at a fixed rate in the trigger's direction and
		// leaves the other offsets unchanged; otherwise the rider's x speed and waveSpeed drive
		// them.
		if(__decalTrigger != 0)
		{
			decal += -HorizontalSpeed * __decalTrigger * sizeClapots * _dt;
		}
		else
		{
			decal += __riderXSpeed * inv_2000 * sizeClapots * _dt;
			decalUp += waveSpeed * inv_2000 * sizeClapots * _dt * 0.2f;
			decalDownScale += __riderXSpeed * inv_2000 * sizeClapotsDownScaled;
			decalDownScaleUP += waveSpeed * inv_2000 * sizeClapotsDownScaled;
			
			decalHorizon += __riderXSpeed * inv_3000 * sizeClapots;
		}

		tmpDecal.Set( decal, decalUp );
		tmpScale.Set( sizeClapots, sizeClapots );
		UpdateWaveShader( tmpDecal, tmpScale );
	}
	
	private Vector4 tmpBreakTime;

	public void UpdateWaveShader( Vector2 decal, Vector2 scale ) 
	{
		__waveShader.SetCausticTexture( ref causticsTexture );
		// __breakingTime must hold at least 40 entries, since samples 0, 13, 26 and 39 are packed
		// into one vector.
		tmpBreakTime.Set( __breakingTime[ 0 ], __breakingTime[ 13 ], __breakingTime[ 26 ], __breakingTime[ 39 ] );
		__waveShader.SetWaveBreakingTimes( tmpBreakTime );
	}

	public void setDecalTrigger( int _decalTrigger )
	{
		__decalTrigger = _decalTrigger;
	}

	public void setWaveSize( float _waveSize )
	{
		__waveSize = _waveSize;
	}

	public void setActiveCam( int _activeCam )
	{
		__activeCam = _activeCam;
	}

	public void setBreakingTime( float[] _breakingTime )
	{
		__breakingTime = _breakingTime;
	}

	public void setRiderXSpeed( float _riderXSpeed )
	{
		__riderXSpeed = _riderXSpeed;
	}

	public void setChoppy( float _windCoef )
	{
		// Wind 0.05 gives 0.1 + 0.5 = 0.6, which is sent to both the pilot and the clapots
		// material.
		float percentWindCoef = 0.1f + (_windCoef * 10f);
		__waveShader.SetCalmChoppyFactor( percentWindCoef );
		clapotsMaterial.SetFloat( "_calmVSchoppy", percentWindCoef );
	}

	public void setRiderFoam( bool _foam )
	{
		if(_foam)
		{
			__isRiderFoam = 1f;
		}
		else
		{
			__isRiderFoam = 0f;
		}
	}

	public void setFallCoef( float _coef )
	{
		__riderFadeOut = _coef;
	}
}
