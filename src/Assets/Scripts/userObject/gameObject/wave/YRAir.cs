/// <summary>
/// Holds a rider's launch state when leaving the wave and predicts where and how the rider lands. A
/// constructor stores the launch position, speed, pitch and yaw. predictLanding then steps a
/// gravity arc from riderInitWavePos in 0.02 s increments. It maps each sample into wave
/// coordinates and asks YRWaveCtrl for the face there, stopping once the rider is under that face
/// and below the start height, or at zero height. The landing yaw comes from the trick's end
/// rotation, using the same formula as setPredictedRotationY.
/// </summary>
public class YRAir {
	public float rotationX0;
	public float rotationY0;
	public float rotationZ0;
	public float v0;
	public float factY;
	public float vZ;

	public float x0;
	public float y0;
	public float z0;
	public float x1;
	public float y1;
	public float z1;
	
	public float dt;


    public float predictedDt;
    public float predictedX;
    public float predictedY;
    public float predictedZ;
    public float predictedRotX;
    public float predictedRotY;
    public float predictedRotZ;
	
	public UnityEngine.Quaternion realQuaternion;

	public float predictedHighestPoint;
	public float oldVY;

	public float realRotationX0;
	public float realRotationY0;
	public float realRotationZ0;
	
	public UnityEngine.Vector3 riderInitWavePos;


    public YRAir( float _x0, float _y0, float _z0, float _v0, float _vZ, float _rotX, float _rotY, float _rotZ, UnityEngine.Vector3 _realRots, UnityEngine.Quaternion _realQuat  ) {
		x0 = _x0;
		y0 = _y0;
		z0 = _z0;
		v0 = _v0;
		factY = 1;
		vZ = _vZ;
		rotationX0 = _rotX;
		rotationY0 = _rotY;
		rotationZ0 = _rotZ;
		realRotationX0 = _realRots.x;
		realRotationY0 = _realRots.y;
		realRotationZ0 = _realRots.z;
		realQuaternion = _realQuat;
		dt = 0;
	}
	
	/// <summary>
	/// Only this constructor sets riderInitWavePos, the start point of predictLanding, and it takes
	/// factY from _vY instead of 1.
	/// </summary>
	public YRAir( float _x0, float _y0, float _z0, float _v0, float _vY, float _vZ, float _rotX, float _rotY, float _rotZ, UnityEngine.Vector3 _realRots, UnityEngine.Quaternion _realQuat, UnityEngine.Vector3 riderInitWavePos  )
	{
		x0 = _x0;
		y0 = _y0;
		z0 = _z0;
		v0 = _v0;
		factY = _vY;
		vZ = _vZ;
		rotationX0 = _rotX;
		rotationY0 = _rotY;
		rotationZ0 = _rotZ;
		realRotationX0 = _realRots.x;
		realRotationY0 = _realRots.y;
		realRotationZ0 = _realRots.z;
		realQuaternion = _realQuat;
		dt = 0;

		this.riderInitWavePos = riderInitWavePos;
	}
	
    //------------------------------------------------------------------------//
	public void predictLanding( YRWaveCtrl _waveCtrl, bool _goingLeft, float _trickRotYEnd ) {
		float dt0 = 0.02f;
		bool found = false;
		
		predictedDt = 0;
		
		predictedX = riderInitWavePos.x;
		predictedY = riderInitWavePos.y;
		predictedZ = riderInitWavePos.z;
		
		
		
		System.Collections.Generic.List<UnityEngine.Vector3> tab = new System.Collections.Generic.List<UnityEngine.Vector3>();
		

        int vxDirection = 0;
		// rotationY0 in degrees picks the horizontal sign: 270 or -10 give +1, while 90 gives -1.
		if( rotationY0 < 0d || rotationY0 > 180d )
			vxDirection = 1;
		else
			vxDirection = -1;

        float rotX0Rad = rotationX0 * 0.017453292f;
        float vx = v0 * UnityEngine.Mathf.Cos( rotX0Rad ) * vxDirection;
        // Abs keeps the vertical launch upward whatever the pitch sign, and factY scales it.
        float vy = v0 * UnityEngine.Mathf.Abs( UnityEngine.Mathf.Sin( rotX0Rad ) ) * factY;
		
		while( !found ) {
			predictedDt += dt0;
			predictedX = riderInitWavePos.x + vx * predictedDt;
			
			// predictedY minus the start height equals tempVy times t with g = 9.8, so tempVy
			// turns negative exactly when the rider drops below the start height. The -4.9t² term
			// also drives predictedY down to zero, which ends the loop.
			float tempVy = -4.9f * predictedDt + vy;
			if( tempVy < 0 && oldVY >= 0 ){
				predictedHighestPoint = predictedDt;
			}
			
			predictedY = riderInitWavePos.y + tempVy * predictedDt;
			oldVY = tempVy;
			
			predictedZ = riderInitWavePos.z - vZ * predictedDt * YRWaveDisplay.METERS_TO_WORLD;
			predictedZ = UnityEngine.Mathf.Max( 0.01f, predictedZ );
			
			UnityEngine.Vector3 waveCoord = UnityEngine.Vector3.zero;
			YRQuadFace3D _quadFace = null;
			
			if( predictedY <= 0 ) {
				predictedY = 0.01f;
				found = true;
			} else  {
				waveCoord = new UnityEngine.Vector3( predictedX, predictedY, predictedZ );
				
				// Wave space swaps axes: wave x advances with vZ and wave z with vx, both scaled
				// by METERS_TO_WORLD.
				waveCoord.x = x0 - vZ * predictedDt * YRWaveDisplay.METERS_TO_WORLD;
				waveCoord.y = predictedY * YRWaveDisplay.METERS_TO_WORLD;
				waveCoord.z = z0 - vx * predictedDt * YRWaveDisplay.METERS_TO_WORLD;

                tab.Add(waveCoord);
				
				_quadFace = _waveCtrl.GetFace( waveCoord );
				
				if( _quadFace != null ) {
					float localY = waveCoord.y - _quadFace.getCenter().y;		
					
					// Landing needs the rider at or under the face centre and below the launch
					// height, so early samples near the takeoff point don't count.
					if( localY <= 0 && predictedY < riderInitWavePos.y ) {
						found = true;
					}
				}
			}
		}
		
		// We don't know the final rotation for these axis, we just have to rotate the rider to the wave orientation.
		predictedRotX = 0;
		predictedRotZ = 0;
		
		// For Y axis, we know the rotation we wanted to finish ( the trick end rotation ).
		if( _goingLeft ) {
            // Example: a trick ending at 30 gives 240 going left and 120 going right.
            predictedRotY = 270f - _trickRotYEnd;
        }
        else {
            predictedRotY = 90.0f + _trickRotYEnd;
        }

	}
	
	public void setPredictedRotationY( float _rotY, bool _goingLeft ) {
		if( _goingLeft ) {
            predictedRotY = 270f - _rotY;
        }
        else {
            predictedRotY = 90f + _rotY;
        }
	}
}
