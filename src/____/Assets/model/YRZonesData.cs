/*
 * Holds four zone tables (impact, end of impact, end of tube, max height), each a flat float array
 * indexed by hollow, pose and height. One of the Init methods must run first: it sizes all four
 * arrays alike, then its load routine fills them for the getters to read.
 */
using UnityEngine;

public partial class YRZonesData {

	public static float[] Z_IMPACT;
	public static float[] Z_FIN_IMPACT;
	public static float[] Z_FIN_TUBE;
	public static float[] Y_MAX;
	public static string log = string.Empty;
	
	//z_impact,z_fin_impact,z_fin_tube,y_max
	
	public static void InitZonesBodyboard(){
		// Counts height steps including zero; e.g. MAX_HEIGHT 3 and HEIGHT_RESOL 0.5 give 7.
		int nbHeights = Mathf.RoundToInt(YRWaveData.MAX_HEIGHT/YRWaveData.HEIGHT_RESOL)+1;
		Z_IMPACT = new float[YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*nbHeights];
		Z_FIN_IMPACT = new float[YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*nbHeights];
		Z_FIN_TUBE = new float[YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*nbHeights];
		Y_MAX = new float[YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*nbHeights];	
		
		loadZonesBodyboard();
	}
	
	public static void InitZonesSurf(){
		int nbHeights = Mathf.RoundToInt(YRWaveData.MAX_HEIGHT/YRWaveData.HEIGHT_RESOL)+1;
		Z_IMPACT = new float[YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*nbHeights];
		Z_FIN_IMPACT = new float[YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*nbHeights];
		Z_FIN_TUBE = new float[YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*nbHeights];
		Y_MAX = new float[YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*nbHeights];	
		
		loadZonesSurf();
	}
	
	protected static int getIndex(int _hollow, int _pose, float _height){
		int hInt = Mathf.RoundToInt(_height/YRWaveData.HEIGHT_RESOL);
		// Height-major layout with pose shifted down by one; e.g. NB_HOLLOW 3, NB_POSES 4, height
		// step 2, pose 2, hollow 1 gives 3*3*2+3*1+1 = 22.
		int index = YRWaveData.NB_HOLLOW*(YRWaveData.NB_POSES-1)*hInt+YRWaveData.NB_HOLLOW*(_pose-1)+_hollow;
		return index;
	}
	
	public static float getZImpact(int _hollow, int _pose, float _height){
		// Poses 0 and 1 yield 0 without reading the table.
		if(_pose-2<0) return 0f;
		int index = getIndex(_hollow,_pose,_height);
		
		return Z_IMPACT[index];
	}
	
	public static float getZFinImpact(int _hollow, int _pose, float _height){
		if(_pose-2<0) return 0f;
		int index = getIndex(_hollow,_pose,_height);
		return Z_FIN_IMPACT[index];
	}
	
	
	public static float getZFinTube(int _hollow, int _pose, float _height){
		// Pose 0 is read as pose 1, and pose 1 then falls back to the impact table.
		if(_pose==0) _pose = 1;
		int index = getIndex(_hollow,_pose,_height);
		if(_pose-2<0) return Z_IMPACT[index];
		return Z_FIN_TUBE[index];
	}
	
	public static float getYMax(int _hollow, int _pose, float _height){
		// Pose 0 would give a negative pose offset, so it returns 0 instead.
		if(_pose==0) return 0f;
		int index = getIndex(_hollow,_pose,_height);
		return Y_MAX[index];
	}
	
}
