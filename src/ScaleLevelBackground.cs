/*
 * On Awake, for screens whose width over height exceeds 1.62, pushes the side objects outward and
 * widens the top and bottom ones. Narrower screens are left unchanged.
 */
using UnityEngine;

public class ScaleLevelBackground : MonoBehaviour
{
	public Transform leftObject;
	public Transform rightObject;
	public Transform topObject;
	public Transform bottomObject;
	
	void Awake()
	{
		float scale = Screen.width / (Screen.height * 1.0f);
		
		if(scale > 1.62f)
		{
			Vector3 pos = leftObject.position;
			pos.x = -16.18f;
			leftObject.position = pos;
			
			pos = rightObject.position;
			pos.x = 16.18f;
			rightObject.position = pos;
			
			Vector3 scl = leftObject.localScale;
			// The left object's x and z scale are kept and copied to the right object too.
			scl.y = 1.7f;
			leftObject.localScale = scl;
			rightObject.localScale = scl;
			
			scl = new Vector3(1.15f, 1f, 1f);
			topObject.localScale = scl;
			bottomObject.localScale = scl;
		}
	}
}
