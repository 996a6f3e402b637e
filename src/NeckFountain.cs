/*
 * Each PlayParticleEffect call turns emission on for 1.5 seconds; overlapping calls stop at the
 * earliest timer.
 */
using UnityEngine;
using System.Collections;

public class NeckFountain : MonoBehaviour
{
	private ParticleEmitter pe;
	
	void Awake()
	{
		pe = gameObject.GetComponent<ParticleEmitter>();
	}
	
	public void PlayParticleEffect()
	{
		StartCoroutine(DoPlay());
	}
	
	IEnumerator DoPlay()
	{
		pe.emit = true;
		
		yield return new WaitForSeconds(1.5f);
		
		pe.emit = false;
	}
}
