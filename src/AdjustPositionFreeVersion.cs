using UnityEngine;

/// <summary>
/// Set the pos same as full version, but with offset from original
/// </summary>
public class AdjustPositionFreeVersion : MonoBehaviour {
	public Vector3 posOffset = Vector3.zero;
	
	void Awake () {
		Vector3 newpos = transform.position;
		newpos += posOffset;
		transform.position = newpos;
	}
}
