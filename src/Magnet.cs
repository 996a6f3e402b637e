/*
 * Each physics step applies an explosion force of power to every rigidbody in the layer mask
 * within radius; the negative default pulls them inward.
 */
using UnityEngine;

public class Magnet : LevelSaveable {
	private Transform thisTransform;
	
	public float radius = 6f;
	public float power = -5000f;
	private int projectileLayer = 512;
	
	void Awake () {
		thisTransform = transform;
	}
	
	void FixedUpdate () {
		Collider[] hitColliders = Physics.OverlapSphere(thisTransform.position, radius, projectileLayer);
        foreach (Collider hit in hitColliders) {
			if(!hit) continue;
			
			if (hit.rigidbody) {
				hit.rigidbody.AddExplosionForce(power, thisTransform.position, radius, 0f);
			}
        }
	}
}
