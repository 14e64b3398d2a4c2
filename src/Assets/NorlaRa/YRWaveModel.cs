/*
 * Reads a wave description from XML into padded, zero-based key points plus color parameters, then
 * builds randomized YRWave instances from them. loadWaveFromXML must run first: it creates
 * __params before setWaveParams appends to it, and it sets __keyPoints, __random, __windCoef,
 * __bottomType and __deltaHeight, which generateWave reads. Each generateWave call copies the key
 * points, adds smoothed random offsets, scales the heights and re-sorts the points by x. It then
 * lowers each hollow by the wind and hands the points to YRWave.generate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;


/*
* modele de vague mathématique
*/

	
public class YRWaveModel
{
	//attribut représentant les points clés
	protected YRKeyPoint[] __keyPoints = null;
	protected float __waveAngle = 0.0f;
	protected float __waveWidth = 0.0f;
	protected float __yMax = 0.0f; 
	protected float __xForYMax = 0.0f; 
	protected float __resolution = 0.0f; 
	protected float __xDepart = 0.0f;
	protected float __xDepartTow = 0.0f;
	protected float __random = 0.0f;
	protected float __maxHeight = 0.0f;
	protected float __deltaHeight = 0.0f;
	
	protected List<YRWaveParam> __params;
	protected float 			__windCoef;
	protected int               __bottomType;
	
	/// <summary>
	/// Bottom type codes. loadWaveFromXML sets __random only for these two values, while ApplyWind
	/// treats every non-sand value as reef.
	/// </summary>
	protected static int SAND_BOTTOM = 0;
	protected static int REEF_BOTTOM = 1;
	public static float WAVE_MIN_HEIGHT = 0.2f;
	protected static float MAX_RANDOM = 5.0f;
	protected static float MAX_DELTA_H = 0.1f;
	protected static float SAND_MIN_RANDOM = 3.0f;
	protected static float SAND_MAX_RANDOM = 5.0f;
	protected static float REEF_MIN_RANDOM = 2.0f;
	protected static float REEF_MAX_RANDOM = 4.0f;
	protected static float SAND_MAX_DECREASE = 3.5f;
	protected static float REEF_MAX_DECREASE = 2.5f;
	
	protected static float HACK_OFFSET_Y = 10.0f;
	protected int __breakingWay;

	
	public YRWaveModel(float _resol)
	{
		__resolution = _resol;
	}
	
	public void loadWaveFromXML(string _xmlText, float _windCoef, int _bottomType, float _deltaHeight)
	{                                           
		// Converts a percentage to a factor: 100 gives 1.0. This factor later multiplies each
		// inner key point's height, so 0 drops all of them to WAVE_MIN_HEIGHT.
		__deltaHeight = _deltaHeight * 0.01f;
		__bottomType = _bottomType;
		__windCoef = _windCoef;
		__params = new List<YRWaveParam>();
		
		
		// Wave points
		XmlDocument docIn=new XmlDocument();
		// With no XmlResolver, external DTDs or entities referenced by the text are not fetched
		// during parsing.
		docIn.XmlResolver = null;
		docIn.LoadXml(_xmlText);
		XmlNode root = docIn.DocumentElement;
		
		XmlNodeList nodes = root.SelectNodes("/answer/wave");
		XmlNode node0 = (XmlNode)nodes.Item(0);
		XmlAttributeCollection attributes = node0.Attributes;
		
		// Mathf.Lerp clamps _windCoef to [0,1], so sand with a coefficient of 0.5 gives __random
		// 4. Other bottom types keep the previous __random, which is 0 on a fresh model.
		if(_bottomType == SAND_BOTTOM)
		{
			__random = Mathf.Lerp(SAND_MIN_RANDOM, SAND_MAX_RANDOM, _windCoef);
		}
		else if(_bottomType == REEF_BOTTOM)
		{
			__random = Mathf.Lerp(REEF_MIN_RANDOM, REEF_MAX_RANDOM, _windCoef);
		}

		__waveAngle = 0.0f;
		__maxHeight = 0.0f;
		// Default read
		
		setWaveParams(_xmlText);
		
		nodes = root.SelectNodes("/answer/wave/key_point");
		int len = nodes.Count;
		
		YRKeyPoint[] tmpPoints = new YRKeyPoint[len];	
		__yMax = 0;

		XmlNode node;

		for(int i=0; i<len; i++)
		{
			node = (XmlNode)nodes.Item(i);
			attributes = node.Attributes;

			// __random is passed to each key point. The other fields are filled from the
			// attributes below.
			tmpPoints[i] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
			

			tmpPoints[i].x = float.Parse(attributes.GetNamedItem("x").InnerText, CultureInfo.InvariantCulture);
			tmpPoints[i].y = float.Parse(attributes.GetNamedItem("y").InnerText, CultureInfo.InvariantCulture)+HACK_OFFSET_Y;
			
			if(tmpPoints[i].y > __yMax)
			{
				__yMax = tmpPoints[i].y;
			}
			
			tmpPoints[i].height = float.Parse(attributes.GetNamedItem("h").InnerText, CultureInfo.InvariantCulture);
			// Heights below 0.2 are raised to 0.2 before __maxHeight is taken, so __maxHeight is
			// at least 0.2 whenever any point exists.
			if(tmpPoints[i].height < WAVE_MIN_HEIGHT)
			{
				tmpPoints[i].height = WAVE_MIN_HEIGHT;
			}
			
			if(tmpPoints[i].height >= __maxHeight)
			{
				__maxHeight = tmpPoints[i].height;
			}
			tmpPoints[i].hollow = float.Parse(attributes.GetNamedItem("hollow").InnerText, CultureInfo.InvariantCulture);
			tmpPoints[i].lipThickness = 1f;
			// The lip attribute is optional; when it is absent the thickness is 1.
			if(attributes.GetNamedItem("lip") != null)
			{
				tmpPoints[i].lipThickness = float.Parse(attributes.GetNamedItem("lip").InnerText, CultureInfo.InvariantCulture);
			}
			// If several points have is_start 1, the last one wins. If none has it, __xDepart
			// keeps its earlier value.
			int isStart = int.Parse(attributes.GetNamedItem("is_start").InnerText);
			if(isStart == 1)
			{
				__xDepart = tmpPoints[i].x;
			}
		}

		// On crée une vague plus large qui va englober toute la surface de vue
		__keyPoints = new YRKeyPoint[len+4];
		
		// Two flat points of minimum height go 100 and 10 units before the first parsed point, and
		// two more go after the last one. This assumes the XML lists at least one point and lists
		// them by ascending x; with no points, tmpPoints[0] throws.
		__keyPoints[0] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
		__keyPoints[0].x = tmpPoints[0].x - 100;
		__keyPoints[0].y = HACK_OFFSET_Y;
		__keyPoints[0].height = WAVE_MIN_HEIGHT;
		__keyPoints[0].hollow = 0;
		__keyPoints[0].lipThickness = 1f;
		
		__keyPoints[1] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
		__keyPoints[1].x = tmpPoints[0].x - 10;
		__keyPoints[1].y = HACK_OFFSET_Y;
		__keyPoints[1].height = WAVE_MIN_HEIGHT;
		__keyPoints[1].hollow = 0;
		__keyPoints[1].lipThickness = 1f;
		
		for(int i=0; i<len; i++)
		{
			__keyPoints[i+2] = tmpPoints[i];
		}
		
		__keyPoints[len+2] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
		__keyPoints[len+2].x = tmpPoints[len-1].x + 10;
		__keyPoints[len+2].y = HACK_OFFSET_Y;
		__keyPoints[len+2].height = WAVE_MIN_HEIGHT;
		__keyPoints[len+2].hollow = 0;
		__keyPoints[len+2].lipThickness = 1f;
		
		__keyPoints[len+3] = new YRKeyPoint(__random, 0, 0, 0, 0, 0);
		__keyPoints[len+3].x = tmpPoints[len-1].x + 100;
		__keyPoints[len+3].y = HACK_OFFSET_Y;
		__keyPoints[len+3].height = WAVE_MIN_HEIGHT;
		__keyPoints[len+3].hollow = 0;
		__keyPoints[len+3].lipThickness = 1f;
		
		len += 4;
		
		// Shifts every x so that the outer left padding point sits at 0. For example, a first
		// parsed x of 30 puts that padding point at -70, so 70 is added everywhere and the parsed
		// point lands at 100.
		float minX = __keyPoints[0].x; // first is min
		for(int i = 0; i < len; ++i)
		{
			__keyPoints[i].x -= minX;
		}
	
		__xDepart -= minX;
		
		// After the shift, the width is the x of the last padding point. Continuing the example, a
		// last parsed x of 500 gives 600 + 70 = 670.
		__waveWidth = __keyPoints[len-1].x;
		
		nodes = root.SelectNodes("/answer/color/param");
		for(int i=0; i<nodes.Count; i++)
		{
			node = (XmlNode)nodes.Item(i);
			attributes = node.Attributes;
			string name = attributes.GetNamedItem("name").InnerText;
			string val = attributes.GetNamedItem("value").InnerText;
			string type = attributes.GetNamedItem("type").InnerText;
			YRWaveParam ycp = new YRWaveParam(type, name, val);
			__params.Add(ycp);
		}
		
		// breaking_way is optional and defaults to 0.
		__breakingWay = 0;
		
		XmlNode waveNode = root.SelectSingleNode("/answer/wave");
		if(waveNode != null && waveNode.Attributes["breaking_way"] != null)
		{
			__breakingWay = int.Parse(waveNode.Attributes["breaking_way"].Value);
		}
	}

	/*
	 * creates a wave from the model's key points
	 * @return the wave while needs a mesh reorganisation.
	 */
	public YRWave generateWave()
	{
		// ApplyWind changes only the new point objects returned by GetRandomizedKeyPoints, so
		// __keyPoints stay unchanged between calls.
		YRWave wave = new YRWave(this, __resolution, __waveWidth, __waveAngle);
		List<YRKeyPoint> points = GetRandomizedKeyPoints();
		
		ApplyWind(points);			
		wave.generate(points);
			
		return wave;
	}
	
	public void ApplyWind(List<YRKeyPoint> _points)
	{
		float wind;
		// Wind lowers every point's hollow, padding points included, by up to 3.5 on sand or 2.5
		// otherwise. With _windCoef 1 on sand, a hollow of 4 drops to 0.5 and is then raised to
		// the floor of 1.
		if(__bottomType == SAND_BOTTOM)
		{
			wind = Mathf.Lerp(0, SAND_MAX_DECREASE, __windCoef);
		}
		else //__bottomType == REEF_BOTTOM
		{
			wind = Mathf.Lerp(0, REEF_MAX_DECREASE, __windCoef);
		}
		for (int i = 0; i < _points.Count; i++) 
		{
			YRKeyPoint point = _points[i];
			point.hollow -= wind;
			if(point.hollow <= 1)
			{
				point.hollow = 1;
			}
		}
	}
	
	public List<YRKeyPoint> GetRandomizedKeyPoints()
	{
		List<YRKeyPoint> newKeyPoints = new List<YRKeyPoint>(__keyPoints.Length);
		
		// The random spread scales with __random: a value of 4 gives 4/5*0.1 = 0.08. globalDelta
		// is then a single value in [-0.08, 0.08], shared by every point of this wave.
		float maxDeltaHeight = __random / MAX_RANDOM * MAX_DELTA_H;
		float additionalHeight = __deltaHeight;
		
		float globalDelta = UnityEngine.Random.Range(- maxDeltaHeight, maxDeltaHeight);
		
		float[] vars_x = new float[__keyPoints.Length];
		float[] vars_y = new float[__keyPoints.Length];
		float[] vars_hollow = new float[__keyPoints.Length];
		
		for(int i = 0; i < __keyPoints.Length; i++)
		{
			// Works on new YRKeyPoint objects built from the stored ones. randomizeX, randomizeY
			// and randomizeHollow return the per-point offsets that are smoothed below.
			YRKeyPoint p = new YRKeyPoint(__keyPoints[i]);
			vars_x[i] = p.randomizeX();
			vars_y[i] = p.randomizeY();
			vars_hollow[i] = p.randomizeHollow();
			
			newKeyPoints.Add(p);
		}
		
		float[] rand_x = new float[__keyPoints.Length];
		float[] rand_y = new float[__keyPoints.Length];
		float[] rand_hollow = new float[__keyPoints.Length];
		
		int mediumWidth = 5; // because optimization (y not a variable here, i don't know)
		int halfMediumWidth = (int)(mediumWidth / 2.0f);
		
		float mediumVar_x = 0.0f;
		float mediumVar_y = 0.0f;
		float mediumVar_hollow = 0.0f;
		
		float t = 0.0f;
		
		float t_zoubit = 0.0f;
		
		// This is a plain five-point moving average, because the second assignment to t_zoubit
		// replaces the tent weight; every weight is 1 and t ends at 5. Only indices 2 to Count-3
		// are filled, which skips the two padding points on each side.
		for(int i = halfMediumWidth; i < newKeyPoints.Count - halfMediumWidth; i++) 
		{
			mediumVar_x = 0.0f;
			mediumVar_y = 0.0f;
			mediumVar_hollow = 0.0f;
			t = 0.0f;
			for(int j = 0; j < mediumWidth; j++) 
			{
				t_zoubit = halfMediumWidth + 1 - Mathf.Abs(j - halfMediumWidth);
				t_zoubit = 1;
				t += t_zoubit;
				mediumVar_x += vars_x[i - halfMediumWidth + j] * t_zoubit;
				mediumVar_y += vars_y[i - halfMediumWidth + j] * t_zoubit;
				mediumVar_hollow += vars_hollow[i - halfMediumWidth + j] * t_zoubit;
			}
			rand_x[i] = mediumVar_x / t;
			rand_y[i] = mediumVar_y / t;
			rand_hollow[i] = mediumVar_hollow / t;
		}
		
		// Point i receives the average centred on i-2. The first two slots of the rand arrays are
		// never written and stay 0. The padding points get no offset, no hollow cap and no height
		// scaling.
		for(int i = halfMediumWidth; i < newKeyPoints.Count - halfMediumWidth; i++) 
		{
			newKeyPoints[i].x += rand_x[i - halfMediumWidth];
		    newKeyPoints[i].y += rand_y[i - halfMediumWidth];
			newKeyPoints[i].hollow += rand_hollow[i - halfMediumWidth];
			
			if(newKeyPoints[i].hollow > 5)
				newKeyPoints[i].hollow = 5;
			
			
			// Example: a height of 1.5 with _deltaHeight 120 becomes 1.8, and a globalDelta of
			// 0.05 then makes it 1.89. Results under 0.2 are raised to 0.2.
			newKeyPoints[i].height *= additionalHeight;
			
			newKeyPoints[i].height += newKeyPoints[i].height * globalDelta;
			
			if(newKeyPoints[i].height < WAVE_MIN_HEIGHT)
			{
				newKeyPoints[i].height = WAVE_MIN_HEIGHT;
			}
		}
		
		
		YRKeyPoint tmp = null;
	    YRKeyPoint tmp2 = null;
		
		int list_change = 0;
		// A bubble sort by x, repeated until a pass makes no swap. It is needed because the random
		// x offsets can reorder neighbouring points.
		do
		{
			list_change = 0;
			tmp = newKeyPoints[0];
			for(int i= 0; i < __keyPoints.Length - 1; i++)
			{
				tmp = newKeyPoints[i];
				tmp2 = newKeyPoints[i+1];
				if(tmp.x > tmp2.x)
				{
					newKeyPoints[i] = tmp2;
					newKeyPoints[i+1] = tmp;
					list_change++;
				}
			}
		}while(list_change > 0);
		

		return newKeyPoints;
	}
	
	/*
	 * @return the maximal height y of the keypoints
	 */
	public float getYMax()
	{
		// The stored value includes HACK_OFFSET_Y, because it is taken from the offset y values,
		// and it is never below 0.
		return __yMax;
	}
	
	/*
	 * @return the x of the height y of the keypoints
	 */
	public float getXForYMax()
	{
		return __xForYMax; //y equals to yMax
	}
	
	/*
	 * @return the width of the wave
	 */
	public float getWidth()
	{
		return __waveWidth;
	}
	
	public float getXDepart()
	{
		// Measured after the shift, so it is relative to the left padding point.
		return __xDepart;
	}
	
	/*
	 * @return the maximal height of the keypoints
	 */
	public float getMaxHeight()
	{
		return __maxHeight;
	}

	public void setWaveParams(string _xmlParams)
	{
		XmlDocument docIn=new XmlDocument();
		docIn.XmlResolver = null;
		docIn.LoadXml(_xmlParams);
		XmlNode root = docIn.DocumentElement;
		XmlAttributeCollection attributes;
		
		// Matches param elements with type color anywhere in the document, unlike the
		// /answer/color/param query in loadWaveFromXML.
		XmlNodeList nodes = root.SelectNodes("//param[@type='color']");
		for(int i=0; i<nodes.Count; i++)
		{
			attributes = nodes.Item(i).Attributes;
			string name = attributes.GetNamedItem("name").InnerText;
			string val = attributes.GetNamedItem("value").InnerText;
			string type = attributes.GetNamedItem("type").InnerText;
			YRWaveParam ycp = new YRWaveParam(type, name, val);
			__params.Add(ycp);
		}
	}
	
	public List<YRWaveParam> getWaveParams()
	{
		return __params;
	}

	public int GetBreakingWay()
	{
		return __breakingWay;
	}
	

}
