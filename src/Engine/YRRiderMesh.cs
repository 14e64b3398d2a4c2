/*
 * Represents one named rider mesh version that holds a low-poly and a high-poly avatar plus extra
 * outfit objects. init shows it, activates one avatar and passes the outfit to that avatar and to
 * every cached object.
 */
using UnityEngine;

public class YRRiderMesh : MonoBehaviour
{

	public string m_name;
	public YRRiderMeshAvatar m_lowPoly;
	public YRRiderMeshAvatar m_highPoly;
	
	protected YRRiderMeshObject[] __objects;

	void Awake ()
	{
		__objects = GetComponentsInChildren<YRRiderMeshObject>(true);
	}
	
	public void init (YRRiderConfiguration _outfit, bool _useLowPoly = true)
	{
		if (_outfit == null) {
			return;
		}
		
		// If the object started inactive, activating it first also runs Awake, which fills
		// __objects before the loop.
		gameObject.SetActive (true);
		m_lowPoly.gameObject.SetActive (_useLowPoly);
		m_highPoly.gameObject.SetActive (!_useLowPoly);
		
		if (_useLowPoly) {
			m_lowPoly.init (_outfit);	
		} else {
			m_highPoly.init (_outfit);
		}
		
		for(int i=0 ; i<__objects.Length ; i++)
		{
			__objects[i].init(_outfit);
		}
	} // function init ()

	public void hide ()
	{
		gameObject.SetActive (false);
	} // function hide ()

	public string getName ()
	{
		return m_name;
	} // function getName ()
}
