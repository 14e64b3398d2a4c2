using UnityEngine;

public class YRRiderMeshAvatar : MonoBehaviour {
	
	public SkinnedMeshRenderer m_body;
	public SkinnedMeshRenderer m_tshirt;
	public SkinnedMeshRenderer m_boardshort;
	
	public void init(YRRiderConfiguration _outfit)
	{
		if(_outfit == null)
		{return;}
		
		// set body texture
		m_body.material.mainTexture = YRLauncher.GetRiderTexture(_outfit.GetBodyTex());
		// set tshirt texture and active the gameObject
		if(_outfit.IsTShirtEquipped())
		{
			m_tshirt.material.mainTexture = YRLauncher.GetRiderTexture(_outfit.GetTShirtTex());
			m_tshirt.gameObject.SetActive(true);
		}
		else
		{// desequip
			m_tshirt.gameObject.SetActive(false);
		}
		
		// set boardshort texture and active the gameObject
		if(_outfit.IsBoardshortEquipped())
		{
			m_boardshort.material.mainTexture = YRLauncher.GetRiderTexture(_outfit.GetBoardshortTex());
			m_boardshort.gameObject.SetActive(true);
		}
		else
		{// desequip
			m_boardshort.gameObject.SetActive(false);
		}
	} // function init ()
}
