/*
 * Holds a 2D offset per bone for every pose and hollow in flat static arrays, and turns blended
 * offsets into a rotation and a scale for each bone. InitTranslates must run before any getter or
 * setter, because it allocates the arrays and then calls initData to fill them. GetRotation,
 * GetScale and GetData each blend four stored offsets, first between two poses by _currentTime and
 * then between two hollows by _currentCreux. They pass the result to GetRotateFromTranslate and
 * GetScaleFromTranslate. The getters write their computed index into the shared static fields
 * indexX and indexY.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class YRWaveData
{
	protected static string TAG = "[YRWaveData] - ";
    public static int NB_BONES = 50;
    public static int NB_POSES = 6;
    public static int NB_HOLLOW = 6;
    public static int NB_COLUMNS = 40;
    public static float MAX_HEIGHT = 10;
    public static float HEIGHT_RESOL = 0.1f;
	public static Dictionary<string, float> dico = new Dictionary<string, float>();
	
	public static float[] TRANSLATE_X;
	public static float[] TRANSLATE_Y;
	public static float[] TRANSLATE_X_ECRASEMENT;
	public static float[] TRANSLATE_Y_ECRASEMENT;
	public static void InitTranslates()
	{
		// Layout is pose-major, then hollow, then bone: 50 * 6 * 6 = 1800 slots per axis.
		TRANSLATE_X = new float[NB_BONES*NB_HOLLOW*NB_POSES];
		TRANSLATE_Y = new float[NB_BONES*NB_HOLLOW*NB_POSES];
		// The ecrasement arrays hold one value per bone, with no pose or hollow dimension.
		TRANSLATE_X_ECRASEMENT = new float[NB_BONES];
		TRANSLATE_Y_ECRASEMENT = new float[NB_BONES];
		initData();
	}
	
	public static float GetTranslateX(int _numBone, int _numHollow, int _numPose)
	{
		// Example: bone 3, hollow 2, pose 1 gives 50*6*1 + 50*2 + 3 = 403. Indices are not
		// range-checked, so a bone, hollow or pose out of range either throws or reads another
		// slot.
		indexX = NB_BONES*NB_HOLLOW*_numPose + NB_BONES*_numHollow + _numBone;
		return TRANSLATE_X[indexX];
	}
	public static float GetTranslateY(int _numBone, int _numHollow, int _numPose)
	{
		indexY = NB_BONES*NB_HOLLOW*_numPose + NB_BONES*_numHollow + _numBone;
		return TRANSLATE_Y[indexY];
	}
	
	public static Vector3 GetRotation(int _numBone, float _currentTime, float _currentCreux, int _pose1, int _pose2, int _hollow1, int _hollow2)
	{
		Vector3 _rot;
		
		// _currentTime weights pose2; 0 yields pose1 only, 1 yields pose2 only, and 0.25 yields
		// 0.75*pose1 + 0.25*pose2.
		float unitePose = 1-_currentTime;
		float indexX1 = GetTranslateX(_numBone, _hollow1, _pose1)* unitePose + GetTranslateX(_numBone, _hollow1, _pose2)*_currentTime;
		float indexY1 = GetTranslateY(_numBone, _hollow1, _pose1)* unitePose + GetTranslateY(_numBone, _hollow1, _pose2)*_currentTime;
		
		float indexX2 = GetTranslateX(_numBone, _hollow2, _pose1)* unitePose + GetTranslateX(_numBone, _hollow2, _pose2)*_currentTime;
		float indexY2 = GetTranslateY(_numBone, _hollow2, _pose1)* unitePose + GetTranslateY(_numBone, _hollow2, _pose2)*_currentTime;
			
		// The same linear blend is applied across hollows, so four stored offsets feed one final
		// vector.
		float uniteCreux = 1-_currentCreux;
		float indexXCreux = indexX1 * uniteCreux + indexX2*_currentCreux;
		float indexYCreux = indexY1 * uniteCreux + indexY2*_currentCreux;
			
		_rot = GetRotateFromTranslate(indexXCreux, indexYCreux);
		return _rot;
	}
	
	
	
	public static Vector3 GetScale(int _numBone, float _currentTime, float _currentCreux, int _pose1, int _pose2, int _hollow1, int _hollow2)
	{
		Vector3 _scale;
		
		float unitePose = 1-_currentTime;
		float indexX1 = GetTranslateX(_numBone, _hollow1, _pose1)* unitePose + GetTranslateX(_numBone, _hollow1, _pose2)*_currentTime;
		float indexY1 = GetTranslateY(_numBone, _hollow1, _pose1)* unitePose + GetTranslateY(_numBone, _hollow1, _pose2)*_currentTime;
		
		float indexX2 = GetTranslateX(_numBone, _hollow2, _pose1)* unitePose + GetTranslateX(_numBone, _hollow2, _pose2)*_currentTime;
		float indexY2 = GetTranslateY(_numBone, _hollow2, _pose1)* unitePose + GetTranslateY(_numBone, _hollow2, _pose2)*_currentTime;
			
		float uniteCreux = 1-_currentCreux;
		float indexXCreux = indexX1 * uniteCreux + indexX2*_currentCreux;
		float indexYCreux = indexY1 * uniteCreux + indexY2*_currentCreux;
			
		_scale = GetScaleFromTranslate(indexXCreux, indexYCreux);
		return _scale;
	}
	
	
	/// <summary>
	/// Computes the blend once and returns [0] rotation and [1] scale, matching GetRotation and
	/// GetScale called separately.
	/// </summary>
	public static Vector3[] GetData(int _numBone, float _currentTime, float _currentCreux, int _pose1, int _pose2, int _hollow1, int _hollow2)
	{
		Vector3[] _datas = new Vector3[2];
		
		float unitePose = 1-_currentTime;
		float indexX1 = GetTranslateX(_numBone, _hollow1, _pose1)* unitePose + GetTranslateX(_numBone, _hollow1, _pose2)*_currentTime;
		float indexY1 = GetTranslateY(_numBone, _hollow1, _pose1)* unitePose + GetTranslateY(_numBone, _hollow1, _pose2)*_currentTime;
		
		float indexX2 = GetTranslateX(_numBone, _hollow2, _pose1)* unitePose + GetTranslateX(_numBone, _hollow2, _pose2)*_currentTime;
		float indexY2 = GetTranslateY(_numBone, _hollow2, _pose1)* unitePose + GetTranslateY(_numBone, _hollow2, _pose2)*_currentTime;
			
		float uniteCreux = 1-_currentCreux;
		float indexXCreux = indexX1 * uniteCreux + indexX2*_currentCreux;
		float indexYCreux = indexY1 * uniteCreux + indexY2*_currentCreux;
			
		_datas[0] = GetRotateFromTranslate(indexXCreux, indexYCreux);
		_datas[1] = GetScaleFromTranslate(indexXCreux, indexYCreux);	
			
		return _datas;
	}
	
	
	public static Vector3 GetRotateFromTranslate(float _trX, float _trY)
	{
		Vector3 _rot = new Vector3();
			
		float angle;
		// Atan only covers -90 to 90 degrees, so 180 is added when x is negative to reach the left
		// half-plane, and 57.2957795 converts radians to degrees. For (-1, 1): atan(-1) is -45,
		// plus 180 gives 135. A zero x gives 180 whatever y is.
		if (_trX == 0)
			angle = 180;
		else if (_trX < 0 && _trY >= 0)
			angle = 180 + 57.2957795f*Mathf.Atan(_trY/_trX);
		else if (_trX < 0 && _trY < 0)
			angle = 180 + 57.2957795f*Mathf.Atan(_trY/_trX) ;
		else
			angle = 57.2957795f*Mathf.Atan(_trY/_trX);
			
		// Only z carries the computed angle, negated; y stays at 180.
		_rot.x = 0;
		_rot.y = 180;
		_rot.z = -angle;
			
		return _rot;
	}
	
	
	
	public static Vector3 GetScaleFromTranslate (float _trX, float _trY)
 	{
		Vector3 _sca = new Vector3();
		
		float x = _trX*_trX;
		float y = _trY*_trY;
		
        float hip = Mathf.Sqrt(x+y);
        float factor =0.5f;
        // Uniform x and y scale is half the offset length: (3, 4) has length 5, giving 2.5.
        float factorWidth = hip*factor;
		
		// A zero-length offset is replaced by a tiny scale instead of zero.
		if (factorWidth == 0)
			factorWidth = 0.0001f;
		_sca.x =factorWidth;
		_sca.y =factorWidth;
		_sca.z =1;
		
		return _sca;
		
	}
	
	protected static void setTranslateX(int _numBone, int _numHollow, int _numPose, float _value)
	{
		// Uses the same index formula as the getters; the two must stay identical or reads and
		// writes diverge.
		int index = NB_BONES*NB_HOLLOW*_numPose + NB_BONES*_numHollow + _numBone;
		TRANSLATE_X[index] = _value;
	}
	protected static void setTranslateY(int _numBone, int _numHollow, int _numPose, float _value)
	{
		int index = NB_BONES*NB_HOLLOW*_numPose + NB_BONES*_numHollow + _numBone;
		TRANSLATE_Y[index] = _value;

	}
	
	protected static void setTranslateXEcrasement(int _bone, float _trX)
	{
		TRANSLATE_X_ECRASEMENT[_bone] = _trX;
	}
	protected static void setTranslateYEcrasement(int _bone, float _trY)
	{
		TRANSLATE_Y_ECRASEMENT[_bone] = _trY;
	}
	
	
	public static float GetTranslateXEcrasement(int _bone)
	{
		return TRANSLATE_X_ECRASEMENT[_bone];
	}
	public static float GetTranslateYEcrasement(int _bone)
	{
		return TRANSLATE_Y_ECRASEMENT[_bone];
	}

	static string s;
	/// <summary>
	/// Scratch index written by GetTranslateX; indexY plays the same role for GetTranslateY.
	/// </summary>
	static int indexX;
	static float tX;
	static int indexY;
}
