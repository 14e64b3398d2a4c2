/*
 * Animates a breaking wave. A model built from XML produces the wave, and a break line
 * (__yDeferlement) then moves down toward zero at a wind-dependent speed. Each frame, every
 * visible column samples hollow, height and break state from the wave. Bone offsets are blended
 * from those samples into mesh vertices, and the per-column arrays are kept for foam, surfer
 * queries and tube splitting. loadWave must run before update, and update relies on the mesh
 * component found in the constructor. Spits start when the break line passes their y, and two
 * slots track them until they fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRWaveCtrl
{
	// __________________________________________________
	// VARIABLES

	private static float INV_1_75 = 1/1.75f;
	/// <summary>
	/// Multiplying by this divides hollow by 5; hollow 2.5 gives 0.5.
	/// </summary>
	private static float INV_5 = 1f/5f;
	
	/// <summary>
	/// World units per column; x is divided by it to get a column index, and it is also passed to
	/// the model when a wave is loaded.
	/// </summary>
	public float __currentResol = .6f;

	protected YRWaveDisplay __waveDisplay;
	protected YRWaveModel __waveModel;
	protected YRWave __wave;
	/// <summary>
	/// Break line position: it starts at the wave's YMax plus OFFSET_Y_WAVE_BEGIN and drops by
	/// SPEED_M_S per second, stopping at 0; spits, crash and tube depth are all measured against
	/// it.
	/// </summary>
	protected float __yDeferlement;
	/// <summary>
	/// First visible column index set by update; query methods subtract it from an absolute column
	/// index to reach the per-column arrays below.
	/// </summary>
	public float __viewX;
	
	/// <summary>
	/// One entry per visible column (index = column - __viewX), rewritten on every update once the
	/// mesh is ready.
	/// </summary>
	protected float[] __hollows;
	protected float[] __hollows0to1;
	protected float[] __heights;
	protected float[] __lipThickness;
	protected float[] __stateAndTimes;
	protected float[] __breakingTimes;
	protected float[] __flatteningCoefs;
	protected float[] __exploCoefs;
	protected float __heightMax;

	/// <summary>
	/// Spits are consumed in list order, and at most one advances per update.
	/// </summary>
	protected int __nextSpit;
	protected YRSpit[] __currentSpits;

	public static float OFFSET_Y_WAVE_BEGIN = 12f;
	/// <summary>
	/// Bone index per integer hollow, interpolated in startSpit to pick where a spit sits on the
	/// wave.
	/// </summary>
	public static float[] BONES_HOLLOW = new float[]{21,21,20,18.5f,17.5f,17};
	public static float WIND_MODIF_COEF = 0.2f; 
	protected YRWaveMeshCtrl __waveMesh;

	public List<int> tubeEnds; // indexes of the x positions when the wave begins to turn into a tube
	public List<bool> tubeSections; // states of the sections (turn in a tube or not)

	// __________________________________________________
	// INIT METHODS

	public YRWaveCtrl()
	{
		// Prepares the translate tables read by the bone blending in update.
		YRWaveData.InitTranslates();

		__hollows = new float[YRWaveData.NB_COLUMNS];
		__heights = new float[YRWaveData.NB_COLUMNS];
		__lipThickness = new float[YRWaveData.NB_COLUMNS];
		__stateAndTimes = new float[YRWaveData.NB_COLUMNS];
		__breakingTimes = new float[YRWaveData.NB_COLUMNS];
		__hollows0to1 = new float[YRWaveData.NB_COLUMNS]; // _hollow/5
		__flatteningCoefs = new float[YRWaveData.NB_COLUMNS];
		__exploCoefs = new float[YRWaveData.NB_COLUMNS];

		__currentSpits = new YRSpit[2];
		
		// If no object with this name exists, __waveMesh stays null and is still handed to the
		// display.
		GameObject waveMesh = GameObject.Find("WaveMesh");
		if ( waveMesh!=null ) 
		{
			__waveMesh = waveMesh.GetComponent<YRWaveMeshCtrl>();
		}

		__waveDisplay = new YRWaveDisplay( __waveMesh );

		YRSummerSound.Instance.Wave_Init(this, __waveDisplay);

		tubeEnds = new List<int>();
		tubeSections = new List<bool>();

	}

	public void reset()
	{
		// Regenerates the wave from the stored model, which is skipped when nothing is loaded,
		// then resets the display.
		reloadWave();
		__waveDisplay.reset();
	}

	public void loadWave( string _xmlWave, string _xmlParams, float _windCoef, int _bottomType , float _deltaHeight)
	{
		__waveModel = new YRWaveModel(__currentResol);
		__waveModel.loadWaveFromXML( _xmlWave , _windCoef, _bottomType, _deltaHeight );
		
		// Static speed shared by every wave: windCoef 0 gives 25/6*1.0 ≈ 4.17 m/s, and windCoef 1
		// gives 25/6*0.8 ≈ 3.33 m/s.
		YRWave.SPEED_M_S = (25f/6f)*(1f - WIND_MODIF_COEF + WIND_MODIF_COEF * (1-_windCoef));

		__wave = __waveModel.generateWave();
		
		// The break starts OFFSET_Y_WAVE_BEGIN above the wave top, so it travels 12 units (about
		// 2.9 s at 4.17 m/s) before waveHasCrashed turns true.
		__yDeferlement = __wave.getYMax()+OFFSET_Y_WAVE_BEGIN;
		__heightMax = __waveModel.getMaxHeight();

		__waveDisplay.SetParams(__waveModel.getWaveParams());
		__waveDisplay.reset();
		
		__nextSpit = 0;
		__currentSpits = new YRSpit[2];
		__currentSpits[0] = null;
		__currentSpits[1] = null;
	}

	public bool isValid()
	{
		if ( __waveModel == null )
		{
			return false;
		}

		return true;
	}

	private void reloadWave()
	{
		if ( __waveModel == null )
		{
			return;
		}
		// Only the wave and break line are rebuilt; __heightMax and display params keep the values
		// from the last loadWave.
		__wave = __waveModel.generateWave();
		
		__yDeferlement = __wave.getYMax()+OFFSET_Y_WAVE_BEGIN;

		__nextSpit = 0;
		__currentSpits = new YRSpit[2];
		__currentSpits[0] = null;
		__currentSpits[1] = null;

		YRSummerSound.Instance.Wave_Reset();
	}

	public YRWaveModel getWaveModel()
	{
		return __waveModel;
	}

	public float getXDepart()
	{
		if ( __waveModel != null )
		{
			return __waveModel.getXDepart();
		}
		else
		{
			return 0;
		}
	}

	public YRWave getWave()
	{
		return __wave;
	}
	
	public float getTubeDeepness( float _x )
	{
		// Shifts by half a column so the lookup lands on the column centre, as getColomnsData also
		// does.
		_x -= __wave.getResol() * 0.5f;
		int index = __wave.getXIndex( _x );
		float tubeEnd = __wave.getEndTube( index );
		float tubeBegining = __wave.getTubeBegining( index );
		
		float ret = (__yDeferlement - tubeBegining) / (tubeEnd-tubeBegining);

		return Mathf.Clamp01(ret);
	}

	public void update( int _minXView , float _dt )
	{
		// Set before the early returns, so queries use the new window even while the mesh is not
		// ready, and the break line keeps moving.
		__viewX = _minXView;
		updateY(_dt);

		if ( !__waveMesh.IsMeshReady() )
		{
			return;
		}

		if( __wave == null )
		{
			return;
		}
		
		for ( int i=0 ; i<YRWaveData.NB_COLUMNS ; i++ )
		{
			float x = (i + _minXView) * __wave.getResol(); // <- petite variation ici
			int xIndex = __wave.getXIndex(x);
			
			float hollow = __wave.getHollow(xIndex);
			__hollows[i] = hollow;
			__hollows0to1[i] = hollow*INV_5;
			// The integer part picks two bracketing hollow tables and the fraction blends them;
			// hollow 2.3 uses tables 2 and 3 with weight 0.3, and at the last hollow index both
			// tables are the same.
			int hollowBone1 = (int)hollow;
			int hollowBone2 = hollowBone1;
			if ( hollowBone1 < (YRWaveData.NB_HOLLOW-1) )
			{
				hollowBone2 = hollowBone1 + 1;
			}
			float modifIntensityBone = hollow - hollowBone1;
			
			float height = __wave.getHeight(xIndex);
			__heights[i] = height;

			__lipThickness[i] = 0.1f;
			
			// The integer part is the pose index and the fraction is the blend toward the next
			// pose.
			float stateAndTime = __wave.getPoseAndTime(xIndex,__yDeferlement );
			__stateAndTimes[i] = stateAndTime;

			__flatteningCoefs[i] = __wave.getFlatteningCoef(xIndex,__yDeferlement);
			__exploCoefs[i] = __wave.getExploCoef(xIndex,__yDeferlement);

			float breakingTime = stateAndTime * INV_1_75;
			if ( breakingTime > 1 )
			{
				breakingTime = 1;
			}
			__breakingTimes[i] = breakingTime;
		
			int pose1 = (int)stateAndTime;
			if ( pose1 < 0 )
			{
				pose1 = 0;
			}
			int pose2;
			float poseModif;
			float inversePoseModif;
			
			float inversemodifIntensityBone = 1-modifIntensityBone;
			float x2 = 0;
			float y2 = 0;
			// Base vertex of this column in the mesh; board passes the column index reversed to
			// setVertice.
			int indexBone = i*YRWaveData.NB_BONES;
			int board = YRWaveData.NB_COLUMNS - i;

			// At or past the last pose, pose 5 is held and the flattening coefficient blends it
			// toward the flattening translates instead of a next pose.
			if ( pose1 >= YRWaveData.NB_POSES-1 )
			{
				pose1 = 5;
				pose2 = 5;
				poseModif = __flatteningCoefs[i];
				inversePoseModif = 1-poseModif;
				
				for ( int j = 1 ; j <YRWaveData.NB_BONES ; j ++ ) 
				{
					float flatteningPosX = YRWaveData.GetTranslateXEcrasement(j) * poseModif;
					float flatteningPosY = YRWaveData.GetTranslateYEcrasement(j) * poseModif;
					float xA = YRWaveData.GetTranslateX(j, hollowBone1, pose1) * inversePoseModif + flatteningPosX;
					float yA = YRWaveData.GetTranslateY(j, hollowBone1, pose1) * inversePoseModif + flatteningPosY;
					float xB = YRWaveData.GetTranslateX(j, hollowBone2, pose1) * inversePoseModif + flatteningPosX;
					float yB = YRWaveData.GetTranslateY(j, hollowBone2, pose1) * inversePoseModif + flatteningPosY;
					
					float x_ = (float)xA*inversemodifIntensityBone + xB*modifIntensityBone;
					float y_ = (float)yA*inversemodifIntensityBone + yB*modifIntensityBone;
					
					// Each bone offset is scaled by the column height and added to the running
					// sum, so vertex j is the sum of offsets 1..j, a chain starting from bone 0.
					x_ *= height;
					y_ *= height;
					
					x2 += x_;
					y2 += y_;
					__waveMesh.setVertice(indexBone + j,x2,y2,board);
				}
			}
			else if ( pose1 >= 0 )
			{
				// Normal case: stateAndTime 2.25 gives 75% pose 2 and 25% pose 3, and each pose is
				// first blended across the two hollow tables.
				pose2 = pose1 + 1;
				poseModif = stateAndTime - pose1;
				inversePoseModif = 1-poseModif; // from 1 to 0
				
				float listModif = (stateAndTime)/3;
				if ( listModif > 1 )
				{
					listModif = 1f;
				}
		
				for ( int j = 1 ; j <YRWaveData.NB_BONES ; j ++ ) 
				{
					
					float xA = YRWaveData.GetTranslateX(j, hollowBone1, pose1) * inversePoseModif + YRWaveData.GetTranslateX(j, hollowBone1, pose2) * poseModif;
					float yA = YRWaveData.GetTranslateY(j, hollowBone1, pose1) * inversePoseModif + YRWaveData.GetTranslateY(j, hollowBone1, pose2) * poseModif;
					float xB = YRWaveData.GetTranslateX(j, hollowBone2, pose1) * inversePoseModif + YRWaveData.GetTranslateX(j, hollowBone2, pose2) * poseModif;
					float yB = YRWaveData.GetTranslateY(j, hollowBone2, pose1) * inversePoseModif + YRWaveData.GetTranslateY(j, hollowBone2, pose2) * poseModif;
					
					float x_ = (float)xA*inversemodifIntensityBone + xB*modifIntensityBone;
					float y_ = (float)yA*inversemodifIntensityBone + yB*modifIntensityBone;
					
					x_ *= height;
					y_ *= height;
					x2 += x_;
					y2 += y_;
					__waveMesh.setVertice(indexBone + j,x2,y2,board);
					
				}
			}
		}

		__waveDisplay.updateFoam(__stateAndTimes,__hollows0to1,__heights,__flatteningCoefs,__exploCoefs,__lipThickness);

		// A spit is consumed once the break line reaches its y even when it is off screen; it is
		// only shown within 30 columns beyond either side of the view.
		if ( __nextSpit < __wave.GetNbSpits() )
		{
			YRSpit spit = __wave.getSpit(__nextSpit);

			if ( __yDeferlement <= spit.y )
			{
				__nextSpit ++;
				float xMinVision = (_minXView - 30) * __wave.getResol();
				float xMaxVision = (_minXView + YRWaveData.NB_COLUMNS + 30) * __wave.getResol();

				if ( spit.x > xMinVision && spit.x < xMaxVision )
				{
					startSpit(spit);
				}
			}
		}
		// Tubes are computed from this frame's __stateAndTimes before spits advance.
		UpdateTubes();
		updateSpit(_dt);
	}
	
	// __________________________________________________
	// UPDATE METHODS

	public void updateY( float _dt )
	{
		// With 4.17 m/s and dt 0.02, the break line drops about 0.083 per frame.
		__yDeferlement -= _dt * YRWave.SPEED_M_S;

		if ( __yDeferlement < 0 ) 
		{
			__yDeferlement = 0;
		}
	}

	public YRQuadFace3D GetFace(Vector3 WorldPosition)
	{
		return __waveMesh.WorldToFace(WorldPosition);
	}

	public YRQuadFace3D GetProjectedFace(Vector3 WorldPosition)
	{
		return __waveMesh.WorldToProjectedFace(WorldPosition);
	}

	/// <summary>
	/// Fills the two columns around _x into _result, which needs at least two entries; with resol
	/// 0.6, x 30.3 gives index 50, and with __viewX 40 it reads columns 10 and 11. It returns false
	/// outside the window or on any exception.
	/// </summary>
	public bool getColomnsData(float _x, YRColomnData[] _result)
	{
		try
		{
			_x -= __currentResol * 0.5f;  // ajustement pour connaitre la valeur de la vague en tol du surf

			float indexF = (float)_x / __currentResol;
			int index = (int)indexF;
			int relativeIndex = index-(int)__viewX;
			int indexPlus1 = relativeIndex+1;

			if ( relativeIndex  <0 || indexPlus1 >= __hollows.Length )
			{
				return false;
			}

			_result[0].x = index*__currentResol;
			_result[0].hollow = __hollows[relativeIndex];
			_result[0].height = __heights[relativeIndex];
			_result[0].stateAndTime = __stateAndTimes[relativeIndex];

			_result[1].x = (index+1)*__currentResol;
			_result[1].hollow = __hollows[indexPlus1];
			_result[1].height = __heights[indexPlus1];
			_result[1].stateAndTime = __stateAndTimes[indexPlus1];
		}
		catch
		{
			Debug.LogWarning("[YRWaveCtrl] - getColomnsData : UNHANDLED ERROR !");
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns the highest point over bones 1..29 interpolated between the two columns around _x;
	/// it starts at y -1, so if every point lies lower the result stays (-1,-1,-1).
	/// </summary>
	public Vector3 getPtHigh(float _x)
	{
		float indexF = (float)_x / __currentResol;
		
		int index = (int)indexF;
		int relativeIndex = index-(int)__viewX;
		int indexPlus1 = relativeIndex+1;
		float valCoef = indexF-index;

		Vector3 ptHigh = new Vector3(-1,-1,-1);
		for ( int i = 1 ; i<30 ; i ++ ) // on prend pas le 0 (c'est la bouche du tube)
		{
			Vector3 ptA = __waveDisplay.getPositionBone(relativeIndex,i);
			Vector3 ptB = __waveDisplay.getPositionBone(indexPlus1,i);
			Vector3 pt = Vector3.Lerp( ptA, ptB, valCoef );

			if ( pt.y > ptHigh.y )
			{
				ptHigh = pt;
			}
		}
		return ptHigh;
	}

	public float getYDeferlement()
	{
		return __yDeferlement;
	}

	/// <summary>
	/// Builds y = a*x + b through the two line points and returns 1 if _pt lies above it, -1 below
	/// and 0 on it.
	/// </summary>
	public int isPointUpperLine(Vector2 _ptLine1, Vector2 _ptLine2, Vector2 _pt)
	{
		int ret = 0;
		float a = (_ptLine2.y - _ptLine1.y) / ( _ptLine2.x - _ptLine1.x ) ;
		float b = _ptLine1.y - _ptLine1.x*a ;
		float resultY = a*_pt.x + b ;
		if ( resultY < _pt.y )
		{
			ret = 1;
		}
		else if ( resultY > _pt.y ) // visible
		{
			ret = -1;
		}
		else
		{
			ret = 0; // tangent
		}
		return ret;
	}

	public float getHeightMax()
	{
		return __heightMax;
	}

	public float[] getBreakingTimes()
	{
		return __breakingTimes;
	}

	public float[] getHollows()
	{
		return __hollows0to1;
	}

	public float getMinX()
	{
		int minx = (int)__viewX;
		return (minx*__currentResol);
	}

	public float getMinXWorld()
	{
		// World coordinate of bone 1 in the first visible column; startSpit measures spit
		// positions from it.
		return __waveDisplay.getZBone(0,1);
	}
	
	public int getWaveSide()
	{
		if ( __waveModel == null )
		{
			return 0;
		}
		return __waveModel.GetBreakingWay();
	}

	//________________________
	// Helpers to generate tube when a new surfer is created
	private void UpdateTubes()
	{
		// Splits the columns into sections at stateAndTime 4.5. For states [0,5,5,2,2], tubeEnds
		// becomes [0,1,3,4] and tubeSections [false,true,false]; column 0 is never tested, and
		// tubeSections always has one entry fewer than tubeEnds.
		bool isTube = false;
		tubeEnds.Clear();
		tubeSections.Clear();

		tubeEnds.Add(0);
		for(int i = 1 ; i < __stateAndTimes.Length - 1 ; ++i )
		{
			if ( isTube )
			{
				if ( __stateAndTimes[i] < 4.5f )
				{
					isTube = false;
					tubeEnds.Add(i);
					tubeSections.Add(true);
				}
			}
			else
			{
				if ( __stateAndTimes[i] >= 4.5f )
				{
					isTube = true;
					tubeEnds.Add(i);
					tubeSections.Add(false);
				}
			}
		}

		int last = __stateAndTimes.Length - 1;
		tubeEnds.Add(last);

		if ( __stateAndTimes[last] < 4.5f )
		{
			isTube = false;
			tubeSections.Add(false);
		}
		else
		{
			isTube = true;
			tubeSections.Add(true);
		}
	}

	public void startSpit(YRSpit _spit)
	{
		// The spit's column offset from the view start is scaled by 0.263 and subtracted from the
		// mesh's first world position.
		float x = getMinXWorld() - (_spit.x - getMinX())/__currentResol * 0.263f; // correction pour l'alignement a la resolution de la vague/mer
		int xIndex = (int)((_spit.x - getMinX())/__currentResol);

		if ( xIndex < 0 )
		{
			xIndex = 0;
		}
		else if ( xIndex >= YRWaveData.NB_COLUMNS )
		{
			xIndex = YRWaveData.NB_COLUMNS - 1;
		}
		float hollow = __hollows[xIndex];
		int hollow1 = (int)hollow;
		float modifIntensityBone = hollow - hollow1;

		int asperi;
		if ( hollow1 < (YRWaveData.NB_HOLLOW-1) )
		{
			// For hollow 1.25 this gives 0.25*21 + 0.75*20 + 0.5 = 20.75, which truncates to 20.
			asperi = (int)(modifIntensityBone * BONES_HOLLOW[hollow1] + (1 - modifIntensityBone)*BONES_HOLLOW[hollow1+1] + 0.5f); 
		}else
		{
			asperi = (int)(BONES_HOLLOW[hollow1] + 0.5f);  
		}

		_spit.dt = 0;

		// The new spit takes slot 0 when it is empty or when both slots are busy, in which case
		// slot 0 is overwritten; otherwise it takes slot 1.
		int idSpit = 0;
		if ( __currentSpits[0] != null && __currentSpits[1] != null )
		{
			idSpit = 0;
		}
		else if ( __currentSpits[0] == null )
		{
			idSpit = 0;
		}
		else
		{
			idSpit = 1;
		}

		__currentSpits[idSpit] = _spit;
		
		__waveDisplay.startSpit( idSpit, x,xIndex,asperi,_spit );

		YRVoiceOverManager.PlayEvent("wave_spit");
	}

	public void updateSpit(float _dt)
	{
		// A spit emits for length seconds, then emission stops while it keeps updating for 3 more
		// seconds, and then its slot is freed.
		if ( __currentSpits[0] != null )
		{
			__currentSpits[0].dt += _dt;
			if ( __currentSpits[0].dt > (__currentSpits[0].length + 3) )
			{
				__currentSpits[0] = null;
			}
			else if ( __currentSpits[0].dt > __currentSpits[0].length )
			{
				__waveDisplay.stopSpitEmission(0);
				__waveDisplay.updateSpit( 0, __currentSpits[0] );
			}
			else
			{
				__waveDisplay.updateSpit( 0, __currentSpits[0] );
			}
		}

		if ( __currentSpits[1] != null )
		{
			__currentSpits[1].dt += _dt;
			if ( __currentSpits[1].dt > (__currentSpits[1].length + 3) )
			{
				__currentSpits[1] = null;
			}
			else if ( __currentSpits[1].dt > __currentSpits[1].length )
			{
				__waveDisplay.stopSpitEmission(1);
				__waveDisplay.updateSpit( 1, __currentSpits[1] );
			}
			else
			{
				__waveDisplay.updateSpit( 1, __currentSpits[1] );
			}
		}

	}

	public bool waveHasCrashed()
	{
		// True once the break line has dropped by OFFSET_Y_WAVE_BEGIN to the wave top.
		return (__yDeferlement <= __wave.getYMax());
	}

	public int isFirstCrashIntoScreen()
	{
		// Returns 1 when the x of the wave's YMax lies within [__viewX, __viewX + NB_COLUMNS]
		// columns, 0 when it is still to the right of that window, and -1 when it is already left
		// of it.
		if ( __viewX * __currentResol <= __wave.getXForYMax() ) 
		{
			if ( __currentResol*(__viewX+YRWaveData.NB_COLUMNS) >= __wave.getXForYMax() ) 
			{
				return 1; // oui, il est déjà visible
			}
			else 
			{
				return 0; // non, il n'est pas encore dans la visibilité
			}
		}
		else 
		{
			return -1; // non, il est passé hors champ
		}
	}
}
