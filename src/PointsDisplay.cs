/*
 * Pops up from zero scale in 0.5 seconds, shrinks over one second after a two-second delay, then
 * destroys itself.
 */
using UnityEngine;

public class PointsDisplay : MonoBehaviour
{
	void Awake()
	{
		gameObject.transform.localScale = Vector3.zero;
	}
	
	// Use this for initialization
	void Start ()
	{
		iTween.ScaleTo(gameObject, Vector3.one, 0.5f);
		
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.zero, "time", 1f, "delay", 2f, "oncomplete", "DestroyPoints"));
	}
	
	public void DestroyPoints()
	{
		Destroy(gameObject);
	}
}
