/*
 * Destroys its own game object as soon as Awake runs.
 */
using UnityEngine;

public class IPhoneOrIPad : MonoBehaviour {	
	public bool iphoneOnly = false;
	
	void Awake () {
		Destroy (gameObject);
	}
}
