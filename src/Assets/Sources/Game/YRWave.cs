/*
 * Builds a sampled wave profile from key points and answers per-column queries about it. generate
 * interpolates height, hollow, lip thickness and crest y at every resol step, smooths them,
 * derives a ladder of y positions around each crest, then scans the crest slope for long, flat,
 * hollow stretches and turns them into sorted spits. The getters read these arrays by column index
 * and map a y onto a pose number, a flattening coefficient or an explosion coefficient. Each stage
 * reads what the previous one wrote, so generate must run before any getter.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRWave 
{
	// __________________________________________________
	// VARIABLES

	public static float LIP_FALLING_SPEED = 4f; // <= plus il est petit, et plus le vague creux Ã©crase !
	public static float SPEED_KM_H = 15f;
	/// <summary>
	/// Computed once when the type initializes, so later changes to SPEED_KM_H do not update it;
	/// with 15 km/h it is about 4.17 m/s.
	/// </summary>
	public static float SPEED_M_S = SPEED_KM_H/3.6f;
	public static float FOAM_SPEED_M_S = 25f/8f;
	public static float END_TUBE_SPEED = 3f;
	/// <summary>
	/// Offsets added to the crest y for pose columns 0, 1 and 2, so column 0 holds the highest y.
	/// </summary>
	public static float NB_METERS_0_TO_1 = 20f;
	public static float NB_METERS_1_TO_2 = 8f;
	public static float NB_METERS_2_TO_3 = 2.57f;
	public static float POSE_3_RATIO = 2f;
	public static float POSE_4_RATIO = 3.1f;
	/// <summary>
	/// Window widths: 25 values for the box smoothing of height, hollow and thickness, 9 values for
	/// the triangular smoothing of crest y.
	/// </summary>
	public static float COEF_LISSAGE = 25f;
	public static float COEF_LISSAGE_Y = 9f;
	/// <summary>
	/// A column joins a spit zone when its smoothed crest slope stays under this magnitude and its
	/// hollow exceeds the next threshold.
	/// </summary>
	public static float COEF_SPIT_SEUIL_Y = 0.65f;
	public static float COEF_SPIT_SEUIL_CREUX = 0.8f;
	public static float COEF_SPIT_SEUIL_LONGUEUR = 15f;
	public static float COEF_SPIT_PUISSANCE_CREUX_MIN = 8f; // le spit est plus violent si le creux est trÃ¨s Ã©lÃ©vÃ©
	/// <summary>
	/// A zone's summed hollow maps linearly from MIN to MAX onto spit power, clamped to 0.1..1.
	/// </summary>
	public static float COEF_SPIT_PUISSANCE_CREUX_MAX = 80f;
	public static float COEF_SPIT_LONGUEUR_MIN = 3f;
	public static float COEF_SPIT_LONGUEUR_MAX = 6f;
	public static float COEF_SPIT_VITESSE_MIN = 15f;
	public static float COEF_SPIT_VITESSE_MAX = 18f;

	/// <summary>
	/// One entry per resol step along the wave width.
	/// </summary>
	protected float[] __sampledHeights;
	protected float[] __sampledHollow;
	protected float[] __sampledThickness;
	protected float[,] __sampledYPoses; 	// [colomnIdx][boneIdx] [0:-20m; 1:-8m; 2:-2.57m; 3:wave; 4:wave - lip/3.1; 5:wave - lip; 6:wave - lip - foam; 7:wave - lip - end tube]
	protected float[] __flatteningStart;  // useful for the wave to get crushed style
	/// <summary>
	/// Set 20 m below __flatteningStart, which itself sits 3 m below the lip end.
	/// </summary>
	protected float[] __flatteningEnd;
	protected YRWaveModel __waveModel;
	protected float __resol;
	protected int __nbPoints;
	protected List<YRSpit> __spits; // trie des spits en sortie de vague

	// __________________________________________________
	// INIT METHODS

	public YRWave( YRWaveModel _model, float _resol, float _width , float _angle )
	{
		__waveModel = _model;
		__resol = _resol;
		// Columns cover 0..width inclusive: width 100 with resol 0.5 gives 201 points.
		__nbPoints = (int) (_width/_resol) + 1;
		__sampledHeights = new float[__nbPoints];
		__sampledHollow = new float[__nbPoints];
		__sampledThickness = new float[__nbPoints];
		__sampledYPoses = new float[__nbPoints, YRWaveData.NB_POSES + 2];
		__flatteningStart = new float[__nbPoints];
		__flatteningEnd = new float[__nbPoints];
	}

	/// <summary>
	/// Needs at least two key points ordered by x, since the first two are read before the loop.
	/// </summary>
	public void generate(List<YRKeyPoint> _keyPoints)
	{
		int indexOfKeyPointToUse = 0;
		YRKeyPoint keyPointA = _keyPoints[indexOfKeyPointToUse];
		YRKeyPoint keyPointB = _keyPoints[indexOfKeyPointToUse+1];
		
		for( int i=0; i<__nbPoints; i++ )
		{
			float x = i*__resol;

			// Past the last key point A and B both become that point, so the equal-x branch holds
			// its values; before the first key point coef goes negative and values extrapolate.
			while ( x>keyPointB.x && indexOfKeyPointToUse<_keyPoints.Count-1 )
			{
				indexOfKeyPointToUse++;
				keyPointA = _keyPoints[indexOfKeyPointToUse];
				if ( indexOfKeyPointToUse+1 < _keyPoints.Count )
				{
					keyPointB = _keyPoints[indexOfKeyPointToUse+1];	
				}
			}

			float coef;
			// Equal x on both key points takes A's values instead of dividing by zero.
			if ( keyPointB.x==keyPointA.x )
			{
				coef=0;
			}
			else
			{
				coef = ( (x - keyPointA.x)/(keyPointB.x - keyPointA.x) ) ;
			}
			
			__sampledHeights[i] = keyPointA.height * (1-coef) + keyPointB.height*(coef);
			__sampledHollow[i] = keyPointA.hollow * (1-coef) + keyPointB.hollow*(coef);
			__sampledThickness[i] = keyPointA.lipThickness * (1-coef) + keyPointB.lipThickness*(coef);

			if ( __sampledHeights[i] < 0 || __sampledHeights[i] < 0 )
			{
				Debug.Log( "BUUUUUG : " + x + " / " + coef + " / " + keyPointB.x + " / " + keyPointA.x );
			}

			// Only crest y (column 3) is interpolated; the other pose columns are derived from it
			// later.
			__sampledYPoses[i,3] = keyPointA.y * (1-coef) + keyPointB.y*(coef);
		}

		// Order matters: calculateBreakingPoints offsets the smoothed crest y, and calculateSpits
		// reads the lip-end column 5 it writes.
		smoothData();
		smoothDataY();
		calculateBreakingPoints();
		calculateSpits();
	}

	public void calculateSpits()
	{
		List<YRSpit> resultatSpits = new List<YRSpit>();

		// detection of ends of the highest parts of the wave
		float oldY = __sampledYPoses[0,3];
		float currentY = 0;
		float deltaY = 0;
		float[] deltaWaveY = new float[__nbPoints];
		// deltaWaveY[i-1] is the crest drop from column i-1 to i; its last entry stays 0.
		for( int i=1; i<__nbPoints; i++ )
		{
			currentY = __sampledYPoses[i,3];
			deltaY = oldY-currentY;
			deltaWaveY[i-1] = deltaY;
			oldY=currentY;
		}

		// lissage
		float nbVals = 9f;
		// Triangular window of 9: borne 4, weights 1..5..1 summing to 25, which equals coefMult.
		int borne = Mathf.FloorToInt(nbVals / 2f);
		float coefMult = (borne+1)*(borne+1);

		float[] newDeltaWaveY = new float[__nbPoints];
		for( int i=0 ; i<borne; i++)
		{
			newDeltaWaveY[i] =deltaWaveY[i];
		}

		float val = 0;

		for ( int i = borne ; i < __nbPoints - borne; i++ ) 
		{
			val = 0;
			for ( int j = 0 ; j < nbVals ; j++ ) 
			{
				val += deltaWaveY[ i - borne + j ] * ( borne + 1 - Mathf.Abs( j - borne ));
			}
			val /= coefMult;
			newDeltaWaveY[ i ] = val;
		}

		// The last borne slopes are copied unsmoothed, like the first borne.
		for ( int i = __nbPoints - borne; i < __nbPoints-1; i++) 
		{
			newDeltaWaveY[i] =deltaWaveY[i];
		}

		// recuperation des zones à spit
		oldY = newDeltaWaveY[0];

		float seuilY = COEF_SPIT_SEUIL_Y;
		float seuilHollow = COEF_SPIT_SEUIL_CREUX;

		int currentZone = 0;
		Dictionary<int,YRWaveZone> zones = new Dictionary<int, YRWaveZone>();

		// recuperation des zones
		YRWaveZone zone = new YRWaveZone();
		zones.Add( currentZone,zone);

		zone.nbVals = 1;
		zone.creux = __sampledHollow[0];
		zone.debutPos = 0;
		zone.yDebut = __sampledYPoses[0,3];
		// A failing column closes the current zone at i-1 and opens a new one starting at i, so
		// every column lands in one zone and zone 0 starts at column 0.
		for( int i=1; i<__nbPoints; i++ )
		{
			currentY = newDeltaWaveY[i];
			deltaY = oldY-currentY;

			if ( Mathf.Abs( newDeltaWaveY[i] ) < seuilY && __sampledHollow[i] > seuilHollow )
			{
				zone = zones[currentZone];
				zone.nbVals ++;
				zone.creux += __sampledHollow[i];
			}
			else
			{
				zone = zones[currentZone];
				zone.finPos = i-1;
				zone.yFin = __sampledYPoses[i-1,5];
				// sens is 1 when the crest y at the zone start exceeds the lip-end y at its end,
				// otherwise -1.
				zone.sens = (zone.yDebut-zone.yFin)>0?1:-1;

				currentZone++;
				zone = new YRWaveZone();
				zones.Add( currentZone,zone);

				zone.debutPos = i;
				zone.nbVals = 1;
				zone.creux = __sampledHollow[i];
				zone.yDebut = __sampledYPoses[i,3];
			}

			oldY=currentY;
		}

		zone = zones[currentZone];
		zone.yFin = __sampledYPoses[deltaWaveY.Length-1,5];
		zone.finPos = deltaWaveY.Length-1;
		zone.sens = (zone.yDebut-zone.yFin)>0?1:-1;
		currentZone ++;

		// supression des spits trop courts
		float longueurMinSpit = COEF_SPIT_SEUIL_LONGUEUR/__resol;
		for ( int i=0; i<currentZone; i++)
		{
			zone = zones[i];
			if ( zone.nbVals >= longueurMinSpit)
			{
				float pos = zone.finPos;
				float y = zone.yFin;
				if (zone.sens==-1)
				{
					pos = zone.debutPos;
					y = zone.yDebut;
				}

				// The spit sits 8 m back from the chosen end against sens: finPos 100, resol 0.5,
				// sens 1 gives x = 42.
				float x = pos*__resol - zone.sens*8f;

				// zone.creux is a sum of hollows, not a mean: 30 columns of hollow 1 give
				// (30-8)/72 ≈ 0.31.
				float coefPower = (zone.creux-COEF_SPIT_PUISSANCE_CREUX_MIN)/(COEF_SPIT_PUISSANCE_CREUX_MAX-COEF_SPIT_PUISSANCE_CREUX_MIN);
				coefPower = Mathf.Clamp(coefPower,0.1f,1.0f);

				YRSpit spit = new YRSpit(x,y,coefPower,zone.sens);
				resultatSpits.Add(spit);
			}	
		}
		resultatSpits.Sort(new YRSpitComparer());

		__spits = resultatSpits;
		zones.Clear();
	}

	public void calculateBreakingPoints()
	{
		for( int i=0 ; i<__nbPoints ; i++ )
		{
			// Worked case: height 2, hollow 1 gives thickness 0.2, downDist = 2*0.2/4*4.17 ≈ 0.42,
			// foamDist = 2*0.8*3.125 = 5, tubeEndDist = 0.2^0.75*3 ≈ 0.90.
			float thickness = (__sampledHollow[i]/5f);
			float downDist = (__sampledHeights[i]*(thickness)/LIP_FALLING_SPEED) * SPEED_M_S;
			float foamDist = (__sampledHeights[i]*(1-thickness)) * FOAM_SPEED_M_S;
			float tubeEndDist = (Mathf.Pow(thickness,3/4f)) * END_TUBE_SPEED;

			float crushingDist = 3f;
			float nbMetersFlattenEnd = 20f;

			// Columns 0 to 2 sit above the crest y, columns 4 to 7 below it when these distances
			// are positive.
			__sampledYPoses[i,2] = __sampledYPoses[i,3] + NB_METERS_2_TO_3;
			__sampledYPoses[i,0] = __sampledYPoses[i,3] + NB_METERS_0_TO_1;
			__sampledYPoses[i,1] = __sampledYPoses[i,3] + NB_METERS_1_TO_2;
			__sampledYPoses[i,4] = __sampledYPoses[i,3] - downDist/POSE_4_RATIO;	// lip begin
			__sampledYPoses[i,5] = __sampledYPoses[i,3] - downDist; 		// lip end
			__sampledYPoses[i,6] = __sampledYPoses[i,3] - downDist - foamDist; 		// foam end
			__sampledYPoses[i,7] = __sampledYPoses[i,3] - downDist - tubeEndDist; 	// end tube

			__flatteningStart[i] = __sampledYPoses[i,5] - (crushingDist);
			__flatteningEnd[i] = __flatteningStart[i] - (nbMetersFlattenEnd);
		}	
	}

	/// <summary>
	/// Each interior column becomes the mean of the 25 columns centred on it; the first and last 12
	/// keep raw values. Temporary arrays make every average read unsmoothed neighbours.
	/// </summary>
	public void smoothData()
	{
		float nbVals = COEF_LISSAGE;
		int borne = (int)(nbVals / 2f);
		int startLoop = borne;
		int endLoop = __nbPoints-borne;
		
		float[] tmpSampledHeights = new float[__nbPoints];
		float[] tmpSampledHollow = new float[__nbPoints];
		float[] tmpSampledThickness = new float[__nbPoints];
		
		for( int i=startLoop; i<endLoop; i++ )
		{
			float newSampledH=0;
			float newSampledHollow=0;
			float newSampledT=0;
			for ( int j=-borne; j<=borne; j++ )
			{
				newSampledH += __sampledHeights[i-j];
				newSampledHollow += __sampledHollow[i-j];
				newSampledT += __sampledThickness[i-j];
			}
			tmpSampledHeights[i] = newSampledH / nbVals;
			tmpSampledHollow[i] = newSampledHollow / nbVals;
			tmpSampledThickness[i] = newSampledT / nbVals;
		}

		for( int i=startLoop; i<endLoop; i++ )
		{
			__sampledHeights[i] = tmpSampledHeights[i];
			__sampledHollow[i] = tmpSampledHollow[i];
			__sampledThickness[i] = tmpSampledThickness[i];
		}
	}

	/// <summary>
	/// Weighted mean of crest y with weights 1,2,3,4,5,4,3,2,1 summing to 25; the outer 4 columns
	/// on each side keep raw values.
	/// </summary>
	public void smoothDataY()
	{
		float nbVals = COEF_LISSAGE_Y;
		int borne = (int)(nbVals / 2f);
		int startLoop = borne;
		int endLoop = __nbPoints - borne;

		float newValeurY = 0;
		float somme = 0;

		float[] tmpSampledY = new float[__nbPoints];

		for( int i=startLoop; i<endLoop; i++ )
		{
			float newValeurY2 = 0;
			somme = 0;
			for ( int j=-borne; j<=borne; j++ )
			{
				newValeurY = ( (borne+1) - Mathf.Abs( j) );
				somme += newValeurY;
				newValeurY2 += __sampledYPoses[i-j,3] * newValeurY;
			}
			tmpSampledY[i] = newValeurY2 / somme;
		}

		for( int i=startLoop; i<endLoop; i++ )
		{
			__sampledYPoses[i,3] = tmpSampledY[i];
		}
	}

	// __________________________________________________
	// METHODS

	public float getHeight(int _xIndex) // IN METERS
	{
		return __sampledHeights[_xIndex];
	}

	public float getHollow(int _xIndex) // NORMALIZED
	{
		return __sampledHollow[_xIndex];
	}

	public float getThickness(int _xIndex)
	{
		return __sampledThickness[_xIndex];
	}

	public float getResol()
	{
		return __resol;
	}

	public float getYMax()
	{
		return __waveModel.getYMax();
	}
	
	public float getXForYMax()
	{
		return __waveModel.getXForYMax();
	}

	/// <summary>
	/// Finds the band between two adjacent pose columns that holds y and adds the fraction crossed.
	/// Between columns 0 and 1 the result is squeezed into 0.6..1: with crest c, y = c+14 gives
	/// 0.6+0.4*0.5 = 0.8.
	/// </summary>
	public float getPoseAndTime(int _xIndex, float _y)
	{
		float ret = 0;
		if ( __sampledYPoses[_xIndex,1] < _y ) //POSITION
		{
			ret=( __sampledYPoses[_xIndex,0] - _y ) / ( __sampledYPoses[_xIndex,0] - __sampledYPoses[_xIndex,1] ); // 0 first pose (begining), 1 second pose end 
			ret = (0.6f + 0.4f*ret);
			return ret;
		}
		else if ( __sampledYPoses[_xIndex,1] >= _y && __sampledYPoses[_xIndex,2] < _y ) 
		{
			ret=1 + ( __sampledYPoses[_xIndex,1] - _y ) / ( __sampledYPoses[_xIndex,1] - __sampledYPoses[_xIndex,2] ); // 1
			return ret;
		}
		else if ( __sampledYPoses[_xIndex,2] >= _y && __sampledYPoses[_xIndex,3] < _y ) 
		{
			// With crest c, y = c+1.285 gives 2 + 1.285/2.57 = 2.5.
			ret=2 + ( __sampledYPoses[_xIndex,2] - _y ) / ( __sampledYPoses[_xIndex,2] - __sampledYPoses[_xIndex,3] ); //2
			return ret;
		}
		else if ( __sampledYPoses[_xIndex,3] >= _y && __sampledYPoses[_xIndex,4] < _y ) 
		{
			ret=3 + ( __sampledYPoses[_xIndex,3] - _y ) / ( __sampledYPoses[_xIndex,3] - __sampledYPoses[_xIndex,4] ); //3
			return ret;
		}

		else if ( __sampledYPoses[_xIndex,4] >= _y && __sampledYPoses[_xIndex,5] < _y ) 
		{
			ret=4 + ( __sampledYPoses[_xIndex,4] - _y ) / ( __sampledYPoses[_xIndex,4] - __sampledYPoses[_xIndex,5] ); //4
			return ret;
		}

		else if ( __sampledYPoses[_xIndex,5] >= _y && __sampledYPoses[_xIndex,6] < _y ) 
		{
			ret=5 + ( __sampledYPoses[_xIndex,5] - _y ) / ( __sampledYPoses[_xIndex,5] - __sampledYPoses[_xIndex,6] ); //5
			return ret;
		}
		else if ( __sampledYPoses[_xIndex,YRWaveData.NB_POSES] >= _y  ) // au dessus de la vague => aucun effet
		{
			return YRWaveData.NB_POSES;
		}

		return 0; // en dessous (on vient d'arriver)
	}

	public float getEndTube(int _xIndex)
	{
		return __sampledYPoses[_xIndex,YRWaveData.NB_POSES + 1];
	}

	public float getTubeBegining(int _xIndex)
	{
		return __sampledYPoses[_xIndex,4];
	}

	/// <summary>
	/// Ramps from 0 at __flatteningStart to 1 twenty metres lower, eased, then capped at 0.6: y 10
	/// m below the start gives 0.5, eased to 0.5, so 0.3.
	/// </summary>
	public float getFlatteningCoef(int _xIndex, float _y)
	{
		float ret = (__flatteningStart[_xIndex] - _y) / (__flatteningStart[_xIndex] - __flatteningEnd[_xIndex]);
		ret = Mathf.Clamp01(ret);
		ret = easeInOutQuad(ret, 0f, 1f, 1f);
		ret *= 0.6f;
		return ret;
	}

	/// <summary>
	/// Rounds to the nearest column and clamps into range: resol 0.5 and x 10.3 give 21.
	/// </summary>
	public int getXIndex(float _x)
	{
		int ret = (int) ((_x/__resol)+0.5f);
		return Mathf.Clamp( ret, 0, __nbPoints-1 );
	}
	/// <summary>
	/// Rises linearly from 0 at the lip end to 1 at 1.5 m below it. Lower down the second formula
	/// holds it clamped at 1 until __flatteningStart, then drops it to 0 over 10 m; y 5 m under the
	/// start gives 0.5.
	/// </summary>
	public float getExploCoef(int _xIndex, float _y)
	{
		float ret = 2*(__sampledYPoses[_xIndex,5] - _y) / (__sampledYPoses[_xIndex,5] - __flatteningStart[_xIndex]);
	
		if ( ret < 0 ) 
		{
			ret = 0;
		}
		else if ( ret > 1 )
		{
			float value = 2*(__flatteningStart[_xIndex] - _y) / (__flatteningStart[_xIndex] - __flatteningEnd[_xIndex]);
			value = 1- value;
			value = Mathf.Clamp(value,0,1);
			ret = value;
		}
		return ret;
	}
	
	//----------------------
	// FAC EASEINGS
	//----------------------
	public float easeInOutQuad( float t, float b, float c, float d )
	{
		if ((t/=d*0.5f) < 1) return c*0.5f*t*t + b;
		float tempTIn=-c*0.5f;
		var ts = --t;
		return tempTIn * (ts * (ts-2) - 1) + b;
	}

	/// <summary>
	/// __spits is set only by calculateSpits, so this and getSpit need generate to have run.
	/// </summary>
	public int GetNbSpits()
	{
		return __spits.Count;
	}

	public YRSpit getSpit( int _index )
	{
		return __spits[_index];
	}
}
