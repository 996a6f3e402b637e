/*
 * Breaks this mirror the first time a non-laser object on layer 9 hits it. It spawns the explosion
 * and may destroy the projectile too.
 */
using UnityEngine;

public class Mirror : MonoBehaviour
{
	public GameObject explosion;
	private bool exploded;
	public bool stopBulletOnBreak = true;
	
	// Use this for initialization
	void Start ()
	{
		exploded = false;
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.layer == 9)
		{
			ProjectileLaser pl = collision.gameObject.GetComponent<ProjectileLaser>();
			// Laser projectiles are ignored here, and a layer 9 object without a Projectile passes
			// null, which still breaks the mirror.
			if(pl == null)
			{
				Projectile p = collision.gameObject.GetComponent<Projectile>();
				BreakMirror(p);
			}
		}
	}
	
	private void BreakMirror(Projectile projectile)
	{
		// The flag keeps multiple hits from spawning several explosions.
		if(!exploded)
		{
			exploded = true;
			if(explosion)
			{
				Instantiate(explosion, transform.position, Quaternion.identity);
			}

			// Cannonballs keep flying, and so do all projectiles when stopBulletOnBreak is false.
			if(stopBulletOnBreak && projectile && projectile.GetComponent<ProjectileCannonBall>() == null)
			{
				projectile.DestroyMe();
			}
			Destroy(gameObject);
		}
	}
}
