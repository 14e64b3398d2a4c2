/*
 * Scrolls the ocean texture sideways by shifting its main texture offset every frame.
 */
using UnityEngine;

public class YRWorldMapOcean : MonoBehaviour {

	public float m_scrollSpeed = 0.5f;
	protected Material __material;

	/* ****************************************** */
	// LIFECYCLE
	/* ****************************************** */
	public void Awake()
	{
		__material = GetComponent<Renderer>().material;
	}

	public void Update()
	{
		// The offset wraps within 0 to 1; at 3 seconds with a speed of 0.5, 3 × 0.5 = 1.5, which
		// gives 0.5.
		float offset = Time.time * m_scrollSpeed % 1;
		__material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
	}
}
