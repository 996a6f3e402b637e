/*
 * Moves this object to the origin, then instantiates the small or the large background prefab from
 * Resources, chosen by App.IsSmallScreen. The copy is placed at z 1.1 and parented under this
 * object.
 */
using UnityEngine;

public class MainMenuLoadBackground : MonoBehaviour
{
	public string smallBackground;
	public string largeBackground;
	
	
	void Awake ()
	{
		transform.position = Vector3.zero;
		
		GameObject thisBackground;
		Object prefabToInstantiate;
		Vector3 pos = new Vector3(0,0,1.1f);
		
		if(App.IsSmallScreen())
		{
			prefabToInstantiate = Resources.Load(smallBackground);
			thisBackground = (GameObject)Instantiate(prefabToInstantiate, pos, Quaternion.identity);
		}
		else
		{
			prefabToInstantiate = Resources.Load(largeBackground);
			thisBackground = (GameObject)Instantiate(prefabToInstantiate, pos, Quaternion.identity);
		}
		
		// Drops the local reference to the loaded asset; the instance is unaffected.
		prefabToInstantiate = null;
		
		thisBackground.transform.parent = this.transform;
	}
}
