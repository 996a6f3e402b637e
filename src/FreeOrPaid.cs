using UnityEngine;
/// <summary>
/// Any object that uses this script (main camera, traffic sign, etc) will destroy itself at start, if it is not the free version
/// </summary>
public class FreeOrPaid : MonoBehaviour {
	public bool isFree = true;
	
	void Awake () {
		if (!isFree) { 
			Destroy (gameObject);
		}
	}
}
