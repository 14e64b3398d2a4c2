using UnityEngine;
using System.Collections.Generic;

public class YRWaveDisplay
{
	protected string TAG = "YRWaveDisplay - ";
	
	protected YRWaveMeshCtrl __waveMesh;
	
	// LIPS OF WAVES, CRESTS PARTICLES
	protected YRCrestsParticlesParams __crestsParams;
	protected ParticleEmitter __lightCretesEmitter;
	protected Vector3 crestsWorldEmissionPosition;

	// EXPLOSIONS PARTICLES
	protected YRExplosionsParticlesParams __explosionsParams;
	protected ParticleEmitter __lightExplosionEmitter;
	protected Vector3 explosionsWorldEmissionPosition;

	// SPITS PARTICLES
	protected static float INV_255 = 1f / 255f;
	public static float WORLD_TO_METERS = 2.5f;
	public static float METERS_TO_WORLD = 0.4f;
	public static float Z0;
	public static float Z0_METERS;

	public static float SPIT_SPEED_Y;
	public static float SPIT_SPEED_X;
	public static float SPIT_SPEED_Z_DEB = -25;
	public static float SPIT_SPEED_Z_FIN = -20;
	
	public static float SPIT_MIN_EMISSION_MAX = 100;
	public static float SPIT_MIN_EMISSION_MIN;
	
	public static float SPIT_MAX_EMISSION_MAX = 150;
	public static float SPIT_MAX_EMISSION_MIN;
	
	public static float SPIT_T_DIMINUTION_EMISSION = 0.5f;

	public static float SPIT_FORCE_Z = 10;

	public static float SPIT_MIN_SIZE_MIN;
	public static float SPIT_MIN_SIZE_MAX = 0.2f;
	
	public static float SPIT_MAX_SIZE_MIN;
	public static float SPIT_MAX_SIZE_MAX = 0.3f;

	protected GameObject[] __spits;
	protected ParticleEmitter[] __spitsParticlesEmitter;
	protected ParticleAnimator[] __spitsParticlesAnimator;

	protected float[] __xFoamStart;
	protected float[] __xFoamEnd;

	protected bool[] __isFoamInBarrel;
	protected bool[] __isFoam;
	
	protected int[] __isLipFalling;
	protected bool[] __isExplo;
	
	protected int[] __indexFoamCube;
	
	// wave
	protected YRWaveShaderPilot __wave;
	
	public ParticleEmitter tmpEmitter;
	public Vector3 tmpVec3;

	public YRWaveDisplay(YRWaveMeshCtrl _waveMesh)
	{
		if(_waveMesh == null)
			Debug.LogWarning("Wave Mesh null initialiser avant de lancer le display");
		
		__waveMesh = _waveMesh;
		
		YRLipThicknessCoef.Init ();
		__wave = YREnvironment.Instance.waveShader;
		InitParticles();
	}

	public void reset()
	{
		for(int i=0; i < YRWaveData.NB_COLUMNS; i++)
		{
			__indexFoamCube[i] = i;
		}
		
		__spitsParticlesEmitter[0].emit = false;
		__spitsParticlesEmitter[1].emit = false;
		
		__lightCretesEmitter.ClearParticles();
		__lightExplosionEmitter.ClearParticles();
		ClearSpits();
		
		YREnvironment.Instance.SetWaveColors(__wave.GetMainColor(), __wave.GetReflectColor());
	}


	public void SetParams(List<YRWaveParam> _params)
	{
		foreach(YRWaveParam param in _params)
		{
			if (param.type.Equals("color"))
			{
				string res = param.val.Substring(0,2);
				int R = int.Parse(res,System.Globalization.NumberStyles.HexNumber);
				res = param.val.Substring(2, 2);
				int G = int.Parse(res, System.Globalization.NumberStyles.HexNumber);
				res = param.val.Substring(4, 2);
				int B = int.Parse(res, System.Globalization.NumberStyles.HexNumber);
				
				var r = R * INV_255 ;
				var g = G * INV_255 ;
				var b = B * INV_255 ;
				var a = 255.0f ;

				Color col = new Color(r, g, b, a);
				__wave.SetColor(param.name, col);
			}
		}
	}
	
	public float getZBone(int _numColumn,int _numBone)
	{
		return __waveMesh.getVerticeZ(_numColumn,_numBone);
	}

	public Vector3 getPositionBone(int _numColumn, int _numBone)
	{
		return __waveMesh.GetVerticePosition(_numColumn, _numBone);
	}
	
	private void InitParticles()
	{
		__xFoamStart = new float[YRWaveData.NB_COLUMNS];
		__xFoamEnd = new float[YRWaveData.NB_COLUMNS];
		
		__isFoam = new bool[YRWaveData.NB_COLUMNS];
		__isFoamInBarrel = new bool[YRWaveData.NB_COLUMNS];
		__isExplo = new bool[YRWaveData.NB_COLUMNS];
		__isLipFalling = new int[YRWaveData.NB_COLUMNS];
		__indexFoamCube = new int[YRWaveData.NB_COLUMNS];
		
		// Je déclare mes gameobject pour mes différentes particule
		GameObject foamMouss = GameObject.Find("Particules_Mousses");
		if(foamMouss == null)
			Debug.LogWarning(TAG + "Particules_Mousses not found !");
			
		GameObject foamCrete = GameObject.Find("Particules_Cretes");
		if(foamCrete == null)
			Debug.LogWarning(TAG + "Particules_Cretes not found !");
		
		GameObject foamExplo = GameObject.Find("Particules_Explosion");
		if(foamExplo == null)
			Debug.LogWarning(TAG + "Particules_Explosion not found !");
			
		GameObject foamMoussestube = GameObject.Find("Particules_MoussesTube");
		if(foamMoussestube == null)
			Debug.LogWarning(TAG + "Particules_MoussesTube not found !");
		
		InitSpitParticles();
		
		// Particules des crêtes
		__crestsParams = new YRCrestsParticlesParams();
		GameObject lightCretesObj = GameObject.Find("Environment/LightCretes");
		if(lightCretesObj == null)
			Debug.LogWarning(TAG + "LightCretes not found !");
		__lightCretesEmitter = lightCretesObj.GetComponent<ParticleEmitter>();
		
		// Particules des explosions
		__explosionsParams = new YRExplosionsParticlesParams();
		GameObject lightExploObj = GameObject.Find("Environment/WaveParticles/LightExplosions");
		if(lightExploObj == null)
			Debug.LogWarning(TAG + "LightExplosions not found !");
		__lightExplosionEmitter = lightExploObj.GetComponent<ParticleEmitter>();
		
		// On désactive les particules tant qu'il n'y en a pas besoin !
		if(foamMouss != null) foamMouss.SetActive(false);
		if(foamCrete != null) foamCrete.SetActive(false);
		if(foamExplo != null) foamExplo.SetActive(false);
		if(foamMoussestube != null) foamMoussestube.SetActive(false);
	}

	private void InitSpitParticles()
	{
		__spits = new GameObject[2];
		__spitsParticlesAnimator = new ParticleAnimator[2];
		__spitsParticlesEmitter = new ParticleEmitter[2];

		// Initialisation clapots 1
		__spits[0] = GameObject.Find("Particules_Spit_1");
		__spitsParticlesAnimator[0] = __spits[0].GetComponent<ParticleAnimator>();
		__spitsParticlesEmitter[0] = __spits[0].GetComponent<ParticleEmitter>();
		__spitsParticlesEmitter[0].emit = false;
		
		// Initialisation clapots 2
		__spits[1] = GameObject.Find("Particules_Spit_2");
		__spitsParticlesAnimator[1] = __spits[1].GetComponent<ParticleAnimator>();
		__spitsParticlesEmitter[1] = __spits[1].GetComponent<ParticleEmitter>();
		__spitsParticlesEmitter[1].emit = false;
	}


	public void startSpit(int _numSpit, float _x, int _numColomn, int _bone, YRSpit _spit)
	{
		__spits[_numSpit].SetActive(true);
		__spitsParticlesEmitter[_numSpit].emit = true;
		Vector3 spitPosition = getPositionBone(_numColomn, _bone);

		Vector3 horizonPosition = getPositionBone(_numColomn, 28);
		
		var distance = Vector3.Distance(spitPosition, horizonPosition);
		
		
		__spits[_numSpit].transform.position = new Vector3(spitPosition.x * 0.6f + horizonPosition.x * 0.4f, spitPosition.y * 0.5f + horizonPosition.y * 0.5f, horizonPosition.z);

		Vector3 localScale =  new Vector3(distance*0.4f, 0.25f, 0.2f);
		__spits[_numSpit].transform.localScale =  localScale;

		YRSummerSound.Instance.Wave_Spit(__spits[_numSpit].transform, _spit);
	}

	public void stopSpitEmission(int _numSpit)
	{
		__spitsParticlesEmitter[_numSpit].emit = false;
	}

	public void updateSpit(int _numSpit, YRSpit _spit)
	{
		float coefDistance = __spits[_numSpit].transform.localScale.x;
		
		Vector3 spitPosition = __spits[_numSpit].transform.position;
		__spits[_numSpit].transform.position = new Vector3(spitPosition.x,spitPosition.y,spitPosition.z - YRCameraCtrl.NB_COL_DECAL*0.263f);

		float ratio = _spit.dt/_spit.length;
		ratio = Mathf.Min(ratio, 1);	 

		float speedZ = SPIT_SPEED_Z_DEB*(1-ratio) + SPIT_SPEED_Z_FIN*ratio;
		speedZ *= _spit.direction;
		__spitsParticlesEmitter[_numSpit].worldVelocity = new Vector3(SPIT_SPEED_X, SPIT_SPEED_Y, speedZ*coefDistance);
		
		if(_spit.dt >= _spit.length - SPIT_T_DIMINUTION_EMISSION*_spit.length)
		{
			ratio = (_spit.length - _spit.dt)/(SPIT_T_DIMINUTION_EMISSION*_spit.length);
		}
		else
			ratio = 1;
		ParticleEmitter emit = __spitsParticlesEmitter[_numSpit];
		emit.minSize = SPIT_MIN_SIZE_MAX*ratio + SPIT_MIN_SIZE_MIN*(1.0f - ratio);
		emit.maxSize = SPIT_MAX_SIZE_MAX*ratio + SPIT_MAX_SIZE_MIN*(1.0f - ratio);
				
		emit.minEmission = (SPIT_MIN_EMISSION_MAX*ratio + SPIT_MIN_EMISSION_MIN*(1.0f - ratio))*coefDistance;
		emit.maxEmission = (SPIT_MAX_EMISSION_MAX*ratio + SPIT_MAX_EMISSION_MIN*(1.0f - ratio))*coefDistance;
		
		ParticleAnimator emitAnim = __spitsParticlesAnimator[_numSpit];
		emitAnim.force = new Vector3 (0, 0, SPIT_FORCE_Z * _spit.direction * coefDistance);
	}
		
	public void ClearSpits()
	{
		__spitsParticlesEmitter[0].ClearParticles();
		__spitsParticlesEmitter[1].ClearParticles();
	}
	
	public void updateFoam(float[] _stateAndTimes,  float[] _hollows, float[] _heights, float[] _flatteningCoefs, float[] _exploCoefs, float[] _lipThickness)
	{
		//decalage de l'indice de cube de mousse dans le tableau d'un element par colonne
		if(YRCameraCtrl.NB_COL_DECAL != 0)
		{
			for(var i=0; i < YRWaveData.NB_COLUMNS; i++)
			{
				var newIndexInTable = __indexFoamCube[i] - YRCameraCtrl.NB_COL_DECAL;
				if(newIndexInTable < 0)
				{
					newIndexInTable = YRWaveData.NB_COLUMNS - 1;
				}
				else if(newIndexInTable >= YRWaveData.NB_COLUMNS)
				{
					newIndexInTable -= YRWaveData.NB_COLUMNS;
				}
				
				__indexFoamCube[i] = newIndexInTable;
			}
		}
		
		// Pour cela je calcul la position z des poses 31 j'en ai besoin pour calculer les positions de la mouss mais aussi pour savoir
		// si j'ai une colonne qui est en wave ou la dernière qui commence à tomber à ce moment la me place enfait la mousse au début
		// de cette dernière colonne et d'arrêter le calcul à colonne n-1
		
		var oldPos = getPositionBone(0, 31);
		Vector3 pos;
		
		float distanceBetween2col = getPositionBone(1, 31).z - oldPos.z;
		
		// On calcul les position de depart et d'arriver de la mousse, mais on calcul pas pour toutes les colonnes le resultat de
		// ce calcul est stocké dans un tableau, on a donc plus qu'a le recuperer et créer la bezier dans l'update.

		// Pour la première colonne, la boucle commence donc à 1.
		if(_stateAndTimes[0] > 5)
		{
			__xFoamStart[0] = oldPos.z - 0.1f;
			__isFoam[0] = true;
			__isExplo[0] = true;
			
			__isFoamInBarrel[0] = true;
			if(_flatteningCoefs[0] > 0)
			{
				__isLipFalling[0] = 0;
				if(_flatteningCoefs[0] > 0.1f)
					__isFoamInBarrel[0] = false;
			}
		}
		else if(_stateAndTimes[0] >= 3)
		{
			__isLipFalling[0] = 1;
			__isFoam[0] = false;
			__isExplo[0] = false;
			
			__isFoamInBarrel[0] = false;
		}
		else if(_stateAndTimes[0] >= __crestsParams.VRAIES_CRETES_RND_MAX)
		{
			__isLipFalling[0] = 2;
			__isFoam[0] = false;
			__isExplo[0] = false;
			
			__isFoamInBarrel[0] = false;
		}
		else
		{
			__isFoam[0] = false;
			__isLipFalling[0] = -1;
			__isExplo[0] = false;
			
			__isFoamInBarrel[0] = false;
		}
		
		// Boucle sur les colonnes
		for(int i=1; i < YRWaveData.NB_COLUMNS ; i++)
		{
			pos = getPositionBone(i, 31);
			
			if(_stateAndTimes[i] > 5)
			{
				__isExplo[i] = true;
				__isFoam[i] = true;
				__isFoamInBarrel[i] = true;
				
				if(_flatteningCoefs[i] > 0)
				{
					__isLipFalling[i] = 0;
					if(_flatteningCoefs[i] > 0.1f)
						__isFoamInBarrel[i] = false;
				}
				
				// Si la colonne d'avant n'avais pas de mousse, elle commence pour l'actuelle
				if(!__isFoam[i-1])
				{
					// un ratio qui est egal au 1ere posture qui est active.
					float ratioWave = _stateAndTimes[i-1]/(YRWaveData.NB_POSES-1);
					if (ratioWave > 1.0f)
						ratioWave = 1.0f;
					
					// Et on calcule la bezier en plus vers l'horizon
					__xFoamStart[i]=pos.z - 0.1f - (distanceBetween2col - 0.1f)*ratioWave;
				}
				else // sinon la colonne actuelle commence au niveau de la colonne d'avant, et jusqu'à l'horizon
				{
					// Fin de la bezier
					__xFoamEnd[i-1]=oldPos.z + 0.1f;
					// Début de la bezier
					__xFoamStart[i]= pos.z - 0.1f;
				}
			}
			else if(_stateAndTimes[i] >= 3)
			{
				__isLipFalling[i] = 1;
				__isFoam[i] = false;
				__isExplo[i] = false;
				
				__isFoamInBarrel[i] = false;
			}
			else if(_stateAndTimes[i] >= __crestsParams.VRAIES_CRETES_RND_MAX)
			{
				__isLipFalling[i] = 2;
				__isFoam[i] = false;
				__isExplo[i] = false;
				
				__isFoamInBarrel[i] = false;
			}
			else
			{
				__isFoam[i] = false;
				__isExplo[i] = false;
				
				__isLipFalling[i] = -1;
				
				__isFoamInBarrel[i] = false;
				
				// Si la colonne d'avant avait de la mousse on la termine
				if(__isFoam[i-1])
				{
					// un ratio qui est egal au 1ere posture qui est active.
					float ratioWave = _stateAndTimes[i] / (YRWaveData.NB_POSES-1);
					ratioWave = Mathf.Min(ratioWave, 1.0f);
					
					// Et on calcule la bezier en plus vers l'horizon
					__xFoamEnd[i-1] = oldPos.z + 0.1f + (distanceBetween2col - 0.1f)*ratioWave;
				}
			}
			
			oldPos = pos;
			pos = getPositionBone(i-1, __crestsParams.BONE_CRETES);
			
			// on lance la creation des particules de crete de l'actuelle colonne
			UpdateCrests(i-1, pos, 
			             oldPos, _stateAndTimes[i-1], _hollows[i-1], _heights[i-1], _flatteningCoefs[i-1], _exploCoefs[i-1], _lipThickness[i-1]);
			
			// on lance la creation des particules d'explosion de l'actuelle colonne
			UpdateExplosions(i-1, pos, 
			                 oldPos, _stateAndTimes[i-1], _hollows[i-1], _heights[i-1], _flatteningCoefs[i-1], _exploCoefs[i-1], _lipThickness[i-1]);
		}

		YRSummerSound.Instance.Wave_Update(YRWaveData.NB_COLUMNS, __isFoam, __isExplo, __isLipFalling, __isFoamInBarrel, _hollows, _heights, _lipThickness);
	}
		
	
	protected void UpdateCrests(int _numColomn, Vector3 ptImpact, 
	                          Vector3 _oldPtImpact, float _stateAndTime, float _hollow, float _height,
	                                float _flatteningCoef, float _exploCoef,  float _lipThickness)
	{
		if(__isLipFalling[_numColomn] >= 1)
		{	
			// Je défini la vie des particules en fonction du repercution entre l'état de l'onde et l'état de fermeture des particules
			float circleSize = (_stateAndTime - __crestsParams.VRAIES_CRETES_RND_MAX)/(5 - __crestsParams.VRAIES_CRETES_RND_MAX);
			circleSize = Mathf.Min(circleSize, 1);

			// particule direction
			Vector3 particlesDir = Vector3.right*METERS_TO_WORLD;
			
			// Si on est pas la dernière colonne (qui n'a pas de diff avec une autre car pas de _oldPtImpact) on update la direction par rapp
			// aux colonnes
			int nextIndex = _numColomn + 1;
			if(nextIndex <= (YRWaveData.NB_COLUMNS-1))
			{
				Vector3 nextPtImpact = getPositionBone(nextIndex, __crestsParams.BONE_CRETES);
				particlesDir = nextPtImpact - ptImpact;
			}
			
			crestsWorldEmissionPosition = ptImpact;
			
			float waveSizeMagnitude = Mathf.Pow(_lipThickness, 0.35f);
			
			if(circleSize<0.5f)
			{
				__lightCretesEmitter.minSize = Mathf.Lerp(__crestsParams.VRAIES_CRETES_SIZE_MIN_DEB*waveSizeMagnitude,__crestsParams.VRAIES_CRETES_SIZE_MIN_FIN*waveSizeMagnitude, circleSize);
				__lightCretesEmitter.maxSize = Mathf.Lerp(__crestsParams.VRAIES_CRETES_SIZE_MAX_DEB*waveSizeMagnitude,__crestsParams.VRAIES_CRETES_SIZE_MAX_FIN*waveSizeMagnitude, circleSize);
			}
			else
			{
				__lightCretesEmitter.minSize = __crestsParams.VRAIES_CRETES_SIZE_MIN_FIN*waveSizeMagnitude*1.10f;
				__lightCretesEmitter.maxSize = __crestsParams.VRAIES_CRETES_SIZE_MAX_FIN*waveSizeMagnitude*1.50f;
			}
			
			__lightCretesEmitter.minEnergy = 0;
			__lightCretesEmitter.maxEnergy = 1.0f;
			
			float particleFinalScalingFactor = Mathf.Abs(particlesDir.y); 

			var particlesVelocityVector = Vector3.left * (particlesDir.x + particleFinalScalingFactor) 
				+ Vector3.up * particleFinalScalingFactor * -3 
					+ Vector3.back * particlesDir.y * 3;
			
			__lightCretesEmitter.Emit(crestsWorldEmissionPosition + particlesDir * Random.value, 
		                          particlesVelocityVector, 
		                          Mathf.Lerp(__lightCretesEmitter.minSize, __lightCretesEmitter.maxSize, Random.value), 
		                          1, 
		                          Color.white, 
		                          Random.value*365, 
		                          2);
		}
		
		if(__isLipFalling[_numColomn] == 0)
		{
			__lightCretesEmitter.emit = false;
		}
		else if(__isLipFalling[_numColomn] == -1)
		{
			__lightCretesEmitter.emit = false;
		}
	}
	
	
	protected void UpdateExplosions(int _numColomn, Vector3 ptImpact, 
	                          Vector3 _oldPtImpact, float _stateAndTime, float _hollow, float _height,
	                      	        float _flatteningCoef, float _exploCoef, float _lipThickness)
	{
		if(__isExplo[_numColomn])
		{
			explosionsWorldEmissionPosition = ptImpact;
			
			// On reprend le monitor pour ne pas avoir à en créer un.
			// En plus si on créé pas de variable on créé pas de voide.
			tmpEmitter = __lightExplosionEmitter;			
			
			// On normalise les variables qui vont nous permettre de gerer la vitesse des jets de mousse
			float ratioExploCoef = _exploCoef; 
			float inverseRatioExploCoef = 1-ratioExploCoef;
			float hollowRatio = 0.5f+_hollow*0.5f;
			
			// Calcul de la vitesse
			float speedY = __explosionsParams.EXPLO_SPEED_Y_DEB*inverseRatioExploCoef + __explosionsParams.EXPLO_SPEED_Y_FIN*ratioExploCoef;
			speedY = speedY * _height * 1.5f * hollowRatio;

			tmpVec3.Set(__explosionsParams.EXPLO_SPEED_X + Random.Range (0f, 2f) ,
			                                           speedY + Random.Range (0f, 1f),
			                                           __explosionsParams.EXPLO_SPEED_Z + Random.Range (0f, 1f));
			tmpEmitter.Emit(explosionsWorldEmissionPosition + Vector3.up*4.5f, tmpVec3, 1f, 1f, Color.white, Random.value*365, 1);
		}
		else
			__lightExplosionEmitter.emit = false;
	}
}
