using UnityEngine;

/// <summary>
/// Attach this to a game object if the game object is only for certain devices.
/// </summary>
public class AvailableDeviceType : MonoBehaviour {
	public bool deleteWithNoIAP;
	public bool deleteWithAllStar;
	public bool deleteWithNoAllStar;
	public bool iPhoneOK = true;
	public bool iPadOK = true;
	public bool osxOK = true;
	public bool androidOK = true;
	
	void Awake () {
		if(!androidOK){
			Destroy (this.gameObject);
		}
		if(deleteWithNoAllStar){
			Destroy (this.gameObject);
		}
	}
}
