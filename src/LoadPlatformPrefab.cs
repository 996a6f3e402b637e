/*
 * Instantiates the Resources prefab named by the android field at this object's position and
 * rotation, as a sibling of this object.
 */
using UnityEngine;

public class LoadPlatformPrefab : MonoBehaviour
{
	public string android = "";
	public string androidCenter = "";
	public string iphone = "";
	public string mac = "";
	
	// Use this for initialization
	void Awake ()
	{
		LoadPrefab(android);
	}
	
	private void LoadPrefab(string prefabName)
	{
		// An empty name loads nothing.
		if(prefabName != "")
		{
			GameObject prefab = (GameObject)Instantiate(Resources.Load(prefabName), transform.position, transform.rotation);
			prefab.transform.parent = transform.parent;
		}
	}
}
