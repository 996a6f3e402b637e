/*
 * On Awake, shifts this object's world position by androidOffset; MoveByOffset adds any offset.
 */
using UnityEngine;

public class MoveObjectByPlatform : MonoBehaviour
{
	public Vector3 androidOffset;
	public Vector3 iphoneOffset;
	public Vector3 macOffset;
		
	// Use this for initialization
	void Awake ()
	{
		MoveByOffset(androidOffset);
	}
	
	public void MoveByOffset(Vector3 offset)
	{
		Vector3 pos = transform.position;
		pos += offset;
		transform.position = pos;
	}
}
