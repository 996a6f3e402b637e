/*
 * Keeps the first instance; any later one destroys its whole GameObject on Awake.
 */
using UnityEngine;

public class OnlyOneInstance : MonoBehaviour
{
	static private OnlyOneInstance instance;
	
	void Awake ()
	{
		if(instance)
		{
			Destroy(gameObject);
		}
		else
		{
			instance = this;
		}
	}
}
