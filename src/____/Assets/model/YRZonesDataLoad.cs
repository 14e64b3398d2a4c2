using UnityEngine;

public partial class YRZonesData {

	//! Zones of a column, from the wave profile (world units, as high as the wave): the lip lands at the height of its tip (z_impact),
	//! its splash reaches a quarter of the way up to the top (z_fin_impact), the tube ends half way (z_fin_tube), y_max is the top of the face.
	public static void loadZonesBodyboard(){
		int nbHeights = Mathf.RoundToInt(YRWaveData.MAX_HEIGHT/YRWaveData.HEIGHT_RESOL)+1;
		for(int hollow = 0; hollow < YRWaveData.NB_HOLLOW; hollow++){
			for(int pose = 1; pose < YRWaveData.NB_POSES; pose++){
				Vector2[] profile = YRWaveData.getProfile(hollow/5f, pose);
				float tip = profile[YRWaveData.LIP_BONE].y;
				float top = 0f;
				for(int j = 1; j <= YRWaveData.LIP_BONE; j++) top = Mathf.Max(top, profile[j].y);
				
				for(int h = 0; h < nbHeights; h++){
					float height = h*YRWaveData.HEIGHT_RESOL;
					int index = getIndex(hollow, pose, height);
					Z_IMPACT[index] = tip*height;
					Z_FIN_IMPACT[index] = Mathf.Lerp(tip, top, 0.25f)*height;
					Z_FIN_TUBE[index] = Mathf.Lerp(tip, top, 0.5f)*height;
					Y_MAX[index] = top*height;
				}
			}
		}
	}
	
	public static void loadZonesSurf(){
		loadZonesBodyboard();
	}
}
