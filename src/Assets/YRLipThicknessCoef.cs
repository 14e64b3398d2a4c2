/*
 * Builds two per-bone coefficient tables, THICKNESS_COEFS_X and THICKNESS_COEFS_Y, each sized
 * YRWaveData.NB_BONES. Init must run before either table is read, because until then both are
 * null. Each table is first written as a literal array inside Init and then copied in from index
 * 0.
 */
using System;

public class YRLipThicknessCoef
{
	public static float[] THICKNESS_COEFS_Y;
	public static float[] THICKNESS_COEFS_X;
	
	public static float MAX_X = 0.4f;
	public static float MAX_Y = 0.2f;
	
	public static void Init () {
		// Each call to Init replaces both arrays, so references taken before the call keep the old
		// tables.
		YRLipThicknessCoef.THICKNESS_COEFS_X = new float[YRWaveData.NB_BONES];
		YRLipThicknessCoef.THICKNESS_COEFS_Y = new float[YRWaveData.NB_BONES];
		
		// Both literal arrays hold 50 entries. CopyTo throws if NB_BONES is below 50, and any
		// slots past 50 stay 0. Entries scaled by MAX_X or MAX_Y are evaluated when Init runs, so
		// 0.50f * MAX_X becomes 0.2, and a later change to MAX_X takes effect only after another
		// Init.
		float[] coefsX = new float[]
		{
			//OLD
			0.0f,  
			0.0f,      
			0.0f,          
			0.0f, 
			0.0f, 
			0.0f,  
			0.0f,
			0.0f,
			0.0f, 
			0.0f, 
			 
			0.0f,
			0.0f,
			0.0f, 
			0.0f, 
			0.0f,  
			0.0f,
			0.0f,           
			0.0f,  
			0.0f,       
			0.0f, 
			
			0.0f, 
			0.0f, 
			0.0f, 
			0.0f,
			0.0f,
			0.0f,           
			0.0f,          
			1.0f, 
			0.83f,  
			0.67f,  
			
			0.50f,
			0.0f,
			0.0f,  
			0.0f,   
			0.0f,
			
			//RIGHT
			0.0f * MAX_X,     
			0.17f * MAX_X, 
			0.33f * MAX_X,
			0.50f * MAX_X,
			0.67f * MAX_X,
			0.83f * MAX_X,
			1.0f * MAX_X,    
			0.50f * MAX_X,  
			0.0f * MAX_X,    
			0.0f,
			0.0f,
			 
			0.0f,
			0.0f,
			0.0f,
			0.0f
		};
		
		float[] coefsY = new float[]
		{
			//OLD
			0.0f,  
			0.0f,      
			0.0f,          
			0.0f, 
			0.0f, 
			0.0f,  
			0.0f,
			0.0f,
			0.0f, 
			0.0f, 
			
			0.0f,
			0.0f,
			0.0f, 
			0.0f, 
			0.0f,  
			0.0f,
			0.0f,           
			0.0f,  
			0.0f,       
			0.0f, 
			
			0.0f, 
			0.0f, 
			0.0f, 
			0.0f,
			0.0f,
			0.0f,           
			0.0f,          
			1.0f, 
			0.83f,  
			0.67f,  
			
			0.50f,
			
			//FRONT
			0.09f * MAX_Y,  
			0.18f * MAX_Y,      
			0.27f * MAX_Y,          
			0.36f * MAX_Y, 
			0.45f * MAX_Y, 
			0.55f * MAX_Y,   
			0.64f * MAX_Y, 
			0.73f * MAX_Y, 
			0.82f * MAX_Y, 
			0.91f * MAX_Y, 
			
			1.0f * MAX_Y,      
			0.50f * MAX_Y,  
			0.0f * MAX_Y,    
			0.0f,
			0.0f,
			0.0f,
			0.0f,
			0.0f,
			0.0f,
		};
		
		coefsX.CopyTo(YRLipThicknessCoef.THICKNESS_COEFS_X, 0);
		coefsY.CopyTo(YRLipThicknessCoef.THICKNESS_COEFS_Y, 0);
	}
}
