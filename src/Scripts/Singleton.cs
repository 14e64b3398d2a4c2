using UnityEngine;

//! MonoBehaviour base with one instance: the one in the scene, found once and cached, or created on a new GameObject
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T __instance;

	public static T Instance
	{
		get
		{
			if (__instance == null)
			{
				__instance = (T)FindObjectOfType(typeof(T));
				if (__instance == null)
				{
					GameObject go = new GameObject("(singleton) " + typeof(T).Name);
					__instance = go.AddComponent<T>();
					DontDestroyOnLoad(go);
				}
			}
			return __instance;
		}
	}
}
