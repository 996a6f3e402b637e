using UnityEngine;

/// <summary>
/// Any object that uses this script (main camera, traffic sign, etc) will destroy itself at start, if it is not mobile
/// </summary>
public class MobileOrMac : MonoBehaviour {
	public bool isMobile = true;
	
	void Awake () {
		if (!isMobile) {
			Destroy (gameObject);
		}
	}
}
