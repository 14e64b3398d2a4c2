/// <summary>
/// Represents a four-corner wave face. Set computes its centre, an averaged unit normal and a
/// sideways direction once; these are then used to project points onto the face and to report its
/// tilt angles.
/// </summary>
public class YRQuadFace3D {
	protected UnityEngine.Vector3 __normal;
	protected UnityEngine.Vector3 __xDirector;
	protected UnityEngine.Vector3 __pt1;
	protected UnityEngine.Vector3 __pt2;
	protected UnityEngine.Vector3 __pt3;
	protected UnityEngine.Vector3 __pt4;
	protected UnityEngine.Vector3 __center;
	
	public YRQuadFace3D() {}

    public YRQuadFace3D( UnityEngine.Vector3 _pt1, UnityEngine.Vector3 _pt2, UnityEngine.Vector3 _pt3, UnityEngine.Vector3 _pt4 ) { Set( _pt1, _pt2, _pt3, _pt4 ); }

    public void Set (UnityEngine.Vector3 _pt1, UnityEngine.Vector3 _pt2, UnityEngine.Vector3 _pt3, UnityEngine.Vector3 _pt4 ) {
        __pt1 = _pt1;
        __pt2 = _pt2;
        __pt3 = _pt3;
        __pt4 = _pt4;

        // The normal averages the two triangles pt1-pt2-pt3 and pt4-pt3-pt2. xDirector is built
        // only from cross products with forward, so it stays perpendicular to the z axis.
        __center = ( __pt1 + __pt2 + __pt3 + __pt4 ) * 0.25f;

		UnityEngine.Vector3 dir1 = __pt2 - __pt1;
		UnityEngine.Vector3 dir2 = __pt3 - __pt1;

		__normal = UnityEngine.Vector3.Cross( dir1, dir2 );

		__xDirector = UnityEngine.Vector3.Cross( __normal, UnityEngine.Vector3.forward );
		
		dir1 = __pt3 - __pt4;
		dir2 = __pt2 - __pt4;
		
		__normal += UnityEngine.Vector3.Cross( dir1, dir2 );
		__normal.Normalize();
		
		__xDirector += UnityEngine.Vector3.Cross( __normal, UnityEngine.Vector3.forward );
		__xDirector.Normalize();
    }

	public UnityEngine.Vector3 GetPositionOnPlane (UnityEngine.Vector3 worldPosition ) {
        UnityEngine.Vector3 vFY = __pt2 - __pt1;
        UnityEngine.Vector3 vFZ = __pt3 - __pt1;
        UnityEngine.Vector3 vPosFace = worldPosition-__pt1;
        // Each axis is solved separately: the y offset is measured along pt1→pt2 and the z offset
        // along pt1→pt3.
        float factY = vPosFace.y / vFY.y;
        float factZ = vPosFace.z / vFZ.z;
        UnityEngine.Vector3 onFacePosition = vFY * factY + vFZ * factZ;
        return ( __pt1 + onFacePosition );
	}
	
	public UnityEngine.Vector2 getInclinaison() {
		UnityEngine.Vector2 returnVect = new UnityEngine.Vector2();
		
		float x = __normal.x;
		float z = __normal.z;
		float y = __normal.y;
		
		// Tilt of the normal in degrees: an upward normal (0,1,0) gives (0,0), and (0,0.71,0.71)
		// gives x = 45.
		returnVect.x = UnityEngine.Mathf.Atan2( z, y ) * 57.29578f;
		returnVect.y = UnityEngine.Mathf.Atan2( x, y ) * 57.29578f;
		returnVect.y *= -1;
		
		return returnVect;
	}

	public UnityEngine.Vector3 getCenter() { return __center; }
}
