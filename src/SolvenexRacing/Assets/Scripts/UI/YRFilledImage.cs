/*
 * Holds a list of UI images whose fill amounts start at zero through init and are then set one at
 * a time by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YRFilledImage: MonoBehaviour
{
	public List<Image> m_filledImages;

	public YRFilledImage()
	{
		
	}

	public void init()
	{
		for(int i=0; i<m_filledImages.Count; i++) {
			m_filledImages[i].fillAmount = 0f;
		}
	}

	public void setFilledAmount(int _index, float _value)
	{
		// _index must be within the bounds of m_filledImages.
		m_filledImages[_index].fillAmount = _value;
	}
}
