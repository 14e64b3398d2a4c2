using System.Collections.Generic;
using UnityEngine;

public class YRWaveLip : MonoBehaviour
{
	protected const int POOL_SIZE = 5;

	// --- PUBLIC ---
	public YRWaveMeshCtrl m_waveMesh;
	public GameObject m_lineTemplate;

	[Range(0, 5)]
	public float m_breakingThreshold = 1f;

	[Range(0, 1)]
	public float m_widthMin = .01f;
	[Range(0, 1)]
	public float m_widthMax = .05f;

	public Color m_colorMin = Color.white;
	public Color m_colorMax = Color.white;

	public float m_tilingPerSegment = 1f;

	public int m_boneIndexMin = 28;
	public int m_boneIndexMax = 32;

	// --- PROTECTED ---
	protected List<LineRenderer> __lines;
	protected YRWaveLipChunk __currentChunk;

	public YRWaveLip()
	{
		__lines = new List<LineRenderer>();
		__currentChunk = new YRWaveLipChunk();
	}

	private void Awake()
	{
		initPool();
	}

	protected void destroyPool()
	{
		for (int i = 0; i < __lines.Count; i++)
		{
			Destroy(__lines[i]);
		}
		__lines.Clear();
	}

	protected void initPool()
	{
		for (int i = 0; i < POOL_SIZE; i++)
		{
			addLine();
		}
		m_lineTemplate.SetActive(false);
	}

	protected void addLine()
	{
		GameObject newLineObj = Instantiate(m_lineTemplate);
		newLineObj.name = "lip_line_" + __lines.Count;
		newLineObj.layer = gameObject.layer;
		newLineObj.transform.parent = gameObject.transform;
		LineRenderer newLineRenderer = newLineObj.GetComponent<LineRenderer>();
		__lines.Add(newLineRenderer);
	}

	public void updateLip(float _offsetZCam, float[] _stateAndTimes)
	{
		// set wave-lip position on Z axis to cam's Z offset
		transform.localPosition = new Vector3(0f, 0f, _offsetZCam);

		// clear current breaking
		__currentChunk.reset();

		int currentLine = 0;
		Vector3 v;
		int boneId;
		bool addSucceeded = false;
		for (int i = 0; i < m_waveMesh.getNbColumns(); i++)
		{
			// solve breaking time
			if (_stateAndTimes[i] > 5f)
			{
				_stateAndTimes[i] = 5f;
			}

			// test point is in breaking state
			if (_stateAndTimes[i] >= m_breakingThreshold)
			{
				boneId = m_boneIndexMax - Mathf.RoundToInt((m_boneIndexMax - m_boneIndexMin) * _stateAndTimes[i] / 5f);

				// get 3d position of this breaking point
				v = m_waveMesh.GetVerticePosition(i, boneId);

				// try to add this point to chunk
				addSucceeded = __currentChunk.tryToAddPoint(_stateAndTimes[i], v);
				
				if (!addSucceeded)
				{
					// failed to add: current chunk not continue on this point so flush current chunk line and start a new chunk
					setLine(currentLine, __currentChunk);
					currentLine++;
					__currentChunk.startMerge(_stateAndTimes[i], v);
				}
			}
			else if (__currentChunk.isValid())
			{
				// current point is not breaking so flush current/valid breaking
				setLine(currentLine, __currentChunk);
				currentLine++;
				__currentChunk.reset();
			}
		}

		// flush last chunk if valid
		if (__currentChunk.isValid())
		{
			setLine(currentLine, __currentChunk);
			currentLine++;
		}

		// deactivate remaining lines
		for (int i = currentLine; i < __lines.Count; i++)
		{
			__lines[i].gameObject.SetActive(false);
		}
	}

	protected void setLine(int _index, YRWaveLipChunk _chunk)
	{
		// ensure we have a line to set
		if (_index >= __lines.Count)
		{
			addLine();
		}

		float startBreaking = _chunk.getBreakingStart();
		float stopBreaking = _chunk.getBreakingStop();

		// convert to 0-1 range
		float normalizedStart = Mathf.Clamp01((startBreaking - m_breakingThreshold) / (5f - m_breakingThreshold));
		float normalizedStop = Mathf.Clamp01((stopBreaking - m_breakingThreshold) / (5f - m_breakingThreshold));

		// setup width
		float startWidth = Mathf.Lerp(m_widthMin, m_widthMax, normalizedStart);
		float stopWidth = Mathf.Lerp(m_widthMin, m_widthMax, normalizedStop);
		__lines[_index].SetWidth(startWidth, stopWidth);

		// setup color
		Color startColor = Color.Lerp(m_colorMin, m_colorMax, normalizedStart);
		Color stopColor = Color.Lerp(m_colorMin, m_colorMax, normalizedStop);
		__lines[_index].SetColors(startColor, stopColor);

		// setup positions
		Vector3[] points = _chunk.getPoints();
		__lines[_index].SetVertexCount(points.Length);
		__lines[_index].SetPositions(points);

		// activate this line
		__lines[_index].gameObject.SetActive(true);

		// modify the texture scale relative to segment length (i.e.: number of points in this line)
		float xTiling = (points.Length - 1) * m_tilingPerSegment;
		__lines[_index].material.SetTextureScale("_MainTex", new Vector2(xTiling, 1f));
	}
}
