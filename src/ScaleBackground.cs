/*
 * Waits one frame, then enlarges this object by 15% when width over height exceeds 1.62; 16:9
 * gives 1.78.
 */
using UnityEngine;
using System.Collections;

public class ScaleBackground : MonoBehaviour
{
	// Use this for initialization
	IEnumerator Start ()
	{
		yield return 0;
		
		float scale = Screen.width / (Screen.height * 1.0f);
		
		if(scale > 1.62f)
		{
			transform.localScale *= 1.15f;
		}
	}
}
