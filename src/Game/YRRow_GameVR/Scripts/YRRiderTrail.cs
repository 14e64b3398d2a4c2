/*
 * Draws a trail behind the rider as a LineRenderer whose points are taken from the wave mesh. Each
 * updateTrail call places the trail at the camera's Z offset, can record the rider's current
 * column and line, and then rebuilds the line. Three parallel lists hold each point's column, line
 * and age, and every method that changes them changes all three together.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRRiderTrail : MonoBehaviour {

	public YRWaveMeshCtrl	m_waveMesh;
	public LineRenderer		m_trailUp;

	protected List<float>	__ptsColumns = new List<float>();
	protected List<float>	__ptsLines = new List<float>();
	protected List<float>	__ptsDT = new List<float>();

	public float	m_distanceThreshold 		= 1.0f;
	public float	m_maxDT 					= 3.0f;
	public float	m_speedUp					= 10.0f;
	public float	m_tilingPerSegment 			= 1.0f;
	
	
	void Awake() 
	{
		transform.localScale = m_waveMesh.transform.localScale;
	}


	public void reset()
	{
		__ptsColumns.Clear();
		__ptsLines.Clear();
		__ptsDT.Clear();
	}


	public void updateTrail(float _dt, float _offsetZCam, float _firstColumn, float _columnIndex, float _lineIndex, bool _addPoint = true)
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, _offsetZCam);
		
		if (_addPoint)
		{
			addPoint(_columnIndex, _lineIndex);
		}	
		
		redrawTrail(_dt, _firstColumn);
	}



	protected void redrawTrail(float _dt, float _firstColumn)
	{
		List<Vector3>	currentTrailPts = new List<Vector3>();
		
		// On each redraw, every point still drawn advances by _dt * m_speedUp lines; with the
		// default speed of 10 and a _dt of 0.02, that is 0.2 lines.
		float firstLineIndex = _dt * m_speedUp;
		
		// Get points from columns and lines
		for (int i = (__ptsColumns.Count - 1); i >= 0; i--)
		{
			// Points are walked newest first, and the walk stops at the first point whose age
			// reaches m_maxDT, so points behind it are neither aged nor drawn.
			__ptsDT[i] += _dt;
			if (__ptsDT[i] >= m_maxDT)
				break;
			
			// Columns are stored as given and are made relative to _firstColumn only when the
			// trail is drawn.
			float columnIndex = __ptsColumns[i] - _firstColumn;				
			__ptsLines[i] += firstLineIndex;
			
			if (__ptsLines[i] > 28.0f)
				__ptsLines[i] = 28.0f;
			
			Vector3 v = m_waveMesh.getVertice(columnIndex, __ptsLines[i]);
			// A zero vertex ends the trail at that point, even if older points remain.
			if (v == Vector3.zero)
				break;
			
			currentTrailPts.Add(v);				
		}				
		
		setPointsToLine(m_trailUp, currentTrailPts);
	}


	protected void setPointsToLine(LineRenderer _line, List<Vector3> _pts)
	{
		// If there are not enough points to use the line ,we hide it
		if (_pts.Count >= 2)
		{
			_line.SetVertexCount(_pts.Count);				
			_line.SetPositions(_pts.ToArray());
			_line.gameObject.SetActive(true);
			
			// The texture repeats m_tilingPerSegment times per segment; for example, 5 points with
			// a tiling of 1 give a scale of 4.
			float n = (_pts.Count - 1) * m_tilingPerSegment;				
			_line.material.SetTextureScale("_MainTex", new Vector2(n, 1.0f));
		}
		else		
		{
			_line.gameObject.SetActive(false);
		}
	}


	protected void addPoint(float _columnIndex, float _lineIndex)
	{
		// If the new column lies within m_distanceThreshold of the point before the last one, the
		// last point is replaced instead of a new one being added. For example, with stored
		// columns 10 and 10.4 and a threshold of 1, a new 10.7 overwrites 10.4 and resets its age.
		if (__ptsColumns.Count >= 2)
		{
			float dist = Mathf.Abs(_columnIndex - __ptsColumns[__ptsColumns.Count - 2]);	
			if (dist < m_distanceThreshold)
			{
				__ptsColumns[__ptsColumns.Count - 1] = _columnIndex;
				__ptsLines[__ptsColumns.Count - 1] = _lineIndex;
				__ptsDT[__ptsColumns.Count - 1] = 0.0f;

				return;
			}
		}
		
		__ptsColumns.Add(_columnIndex);		
		__ptsLines.Add(_lineIndex);
		__ptsDT.Add(0.0f);
	}
}
