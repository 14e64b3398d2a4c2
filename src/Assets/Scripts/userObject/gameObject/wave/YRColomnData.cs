/// <summary>
/// Describes one wave column at position x by its hollow, height and stateAndTime, plus the impact,
/// barrel-end, peak and foam positions derived from them. computeZonesValues fills the derived
/// fields by interpolating YRZonesData tables and converting the results to meters.
/// computeCurrentColomn builds an in-between column by blending every field of two neighbours, so
/// those neighbours need their derived fields filled first. The predicates read wave stages from
/// stateAndTime.
/// </summary>
public class YRColomnData {
	public float hollow;
	public float height;
	public float stateAndTime;
	
	public float x;
	// Computed at runtime in computeZonesValues().
	public float zImpact; 	// The place where the wave impacts when it falls.
	public float zFinImpact;
	public float zFinTube; 	// The place where the barrel ends.
	public float yMax; 		// The higher point of the colomn.
	public float zMousse;


	public YRColomnData( float _x, float _hollow, float _height, float _stateAndTime ) {
		x = _x;
		hollow = _hollow;
		height = _height;
		stateAndTime = _stateAndTime;
	}
	
	public YRColomnData() {
	}
	

    public void computeCurrentColomn( float _x, float columnWidth, YRColomnData _colomn1, YRColomnData _colomn2 ) {
        // tempFactor2 is the weight of _colomn1. With _colomn1.x = 0, _colomn2.x = 10, width 10
        // and _x = 3 it is 0.7, giving 70% column 1 and 30% column 2. An _x outside the pair, or a
        // width different from their spacing, extrapolates.
        float tempFactor2 = ( _colomn2.x - _x ) / columnWidth;
        float tempFactor1 = 1 - tempFactor2;
        x = _x;
        hollow 			= _colomn1.hollow 			* tempFactor2 + _colomn2.hollow 			* tempFactor1;
        height 			= _colomn1.height 			* tempFactor2 + _colomn2.height 			* tempFactor1;
        stateAndTime 	= _colomn1.stateAndTime 	* tempFactor2 + _colomn2.stateAndTime 	* tempFactor1;
        zImpact 		= _colomn1.zImpact 			* tempFactor2 + _colomn2.zImpact 			* tempFactor1;
        zFinImpact 		= _colomn1.zFinImpact		* tempFactor2 + _colomn2.zFinImpact 		* tempFactor1;
        zFinTube 		= _colomn1.zFinTube 		* tempFactor2 + _colomn2.zFinTube 		* tempFactor1;
        yMax 			= _colomn1.yMax 			* tempFactor2 + _colomn2.yMax 			* tempFactor1;
        zMousse 		= _colomn1.zMousse 			* tempFactor2 + _colomn2.zMousse 			* tempFactor1;
    }
    
    public void computeZonesValues() {
		float myTime = stateAndTime;
		// The time is clamped to the last pose for table lookups only; the foam step below still
		// uses the raw stateAndTime.
		if( stateAndTime > YRWaveData.NB_POSES - 1 )
			myTime = YRWaveData.NB_POSES - 1;
		
		int hollowInt = (int) hollow;
		int stateIdInt = (int)myTime;
		// Height is truncated down to a multiple of HEIGHT_RESOL and is not interpolated.
		int heightInt = (int)( height / YRWaveData.HEIGHT_RESOL );
		float height1 = heightInt * YRWaveData.HEIGHT_RESOL;
		
		float factor2 = ( myTime - stateIdInt );
		float factor1 = 1 - factor2;
		
		float hollowFactor2 = hollow - hollowInt;
		float hollowFactor1 = 1 - hollowFactor2;
		
		// Bilinear blend over state and hollow. With hollow 1.25 and time 2.5, states 2 and 3
		// weigh 0.5 each, hollow 1 weighs 0.75 and hollow 2 weighs 0.25.
		float impact1 = YRZonesData.getZImpact( hollowInt, stateIdInt, height1 ) * factor1 + YRZonesData.getZImpact( hollowInt, stateIdInt + 1, height1 ) * factor2;
		float impact2 = YRZonesData.getZImpact( hollowInt + 1, stateIdInt, height1 ) * factor1 + YRZonesData.getZImpact( hollowInt + 1, stateIdInt + 1, height1 ) * factor2;
		zImpact = ( impact1 * hollowFactor1 + impact2 * hollowFactor2 );
		
		float finImpact1 = YRZonesData.getZFinImpact( hollowInt, stateIdInt, height1 ) * factor1 + YRZonesData.getZFinImpact( hollowInt, stateIdInt + 1, height1 ) * factor2;
		float finImpact2 = YRZonesData.getZFinImpact( hollowInt + 1, stateIdInt, height1 ) * factor1 + YRZonesData.getZFinImpact( hollowInt + 1, stateIdInt + 1, height1 ) * factor2;
		zFinImpact = ( finImpact1 * hollowFactor1 + finImpact2 * hollowFactor2 );
		
		float finTube1 = YRZonesData.getZFinTube( hollowInt, stateIdInt, height1 ) * factor1 + YRZonesData.getZFinTube( hollowInt, stateIdInt + 1, height1 ) * factor2;
		float finTube2 = YRZonesData.getZFinTube( hollowInt + 1, stateIdInt, height1 ) * factor1 + YRZonesData.getZFinTube( hollowInt + 1, stateIdInt + 1, height1 ) * factor2;
		zFinTube = ( finTube1 * hollowFactor1 + finTube2 * hollowFactor2 );
		
		float yMax1 = YRZonesData.getYMax( hollowInt, stateIdInt, height1 ) * factor1 + YRZonesData.getYMax( hollowInt, stateIdInt + 1, height1 ) * factor2;
		float yMax2 = YRZonesData.getYMax( hollowInt + 1, stateIdInt, height1 ) * factor1 + YRZonesData.getYMax( hollowInt + 1, stateIdInt + 1, height1 ) * factor2;
		yMax = ( yMax1 * hollowFactor1 + yMax2 * hollowFactor2 );
		
		// Between states 5 and 6 the foam point slides from zImpact to zero: 5.25 gives 0.75 ×
		// zImpact, and 6 or more gives 0.
		if( stateAndTime >= 5) {
			factor2 = stateAndTime - 5;
			factor2 = UnityEngine.Mathf.Min( factor2, 1 );
			zMousse = zImpact - zImpact * factor2;
		} else {
			zMousse = zImpact;
		}
		
		
		// All derived fields end up in meters through WORLD_TO_METERS.
		zImpact *= YRWaveDisplay.WORLD_TO_METERS;
		zFinImpact *= YRWaveDisplay.WORLD_TO_METERS;
		zFinTube *= YRWaveDisplay.WORLD_TO_METERS;
		yMax *= YRWaveDisplay.WORLD_TO_METERS;
		zMousse *= YRWaveDisplay.WORLD_TO_METERS;	
	}
	
	/// <summary>
	/// The stages nest: the lip can hit from 4, the barrel starts at 4.5 and whitewash at 5.
	/// </summary>
	public bool lipCanHitYou() { return stateAndTime >= 4; }
	public bool barrelHasStarted() { return stateAndTime >= 4.5f; }
	public bool whiteWashHasStarted() { return stateAndTime >= 5; }
	public bool isRiderInBarrel( float _y ) { return _y >= zImpact; }
}
