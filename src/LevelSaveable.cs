/*
 * Base component for level-editor objects. GetSaveData stores the object name and its world
 * position and rotation quaternion as separate entries, and SetData reads the same keys back and
 * applies them. Subclasses can override all three virtual members to save more.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

#pragma warning disable 414 // suppress warnings about unused fields

/// <summary>
/// Used in level editor
/// </summary>
public class LevelSaveable : MonoBehaviour {
	public virtual void Startup () {

	}
	
	public virtual Hashtable GetSaveData () {
		Hashtable save_hash = new Hashtable();
		
		save_hash.Add("prefabname", gameObject.name);
		save_hash.Add("posx", transform.position.x);
		save_hash.Add("posy", transform.position.y);
		save_hash.Add("posz", transform.position.z);
		save_hash.Add("quatx", transform.rotation.x);
		save_hash.Add("quaty", transform.rotation.y);
		save_hash.Add("quatz", transform.rotation.z);
		save_hash.Add("quatw", transform.rotation.w);

		return save_hash;
	}

	public virtual void SetData(Hashtable h)
	{
        // Each value goes through ToString and is parsed with the invariant culture. This accepts
        // boxed floats or strings like "1.5" on any device locale, while a missing key fails on
        // null.
        Vector3 pos = new Vector3(float.Parse(h["posx"].ToString(), CultureInfo.InvariantCulture), 
		                          float.Parse(h["posy"].ToString(), CultureInfo.InvariantCulture), 
		                          float.Parse(h["posz"].ToString(), CultureInfo.InvariantCulture));
		transform.position = pos;

		Quaternion quat = new Quaternion( float.Parse(h["quatx"].ToString(), CultureInfo.InvariantCulture), 
		                                 float.Parse(h["quaty"].ToString(), CultureInfo.InvariantCulture), 
		                                 float.Parse(h["quatz"].ToString(), CultureInfo.InvariantCulture), 
		                                 float.Parse(h["quatw"].ToString(), CultureInfo.InvariantCulture));
		transform.rotation = quat;
	}
}
