/*
 * A crate that breaks on the first hit from a layer 9 object. It spawns the break particles,
 * destroys the projectile unless it carries ProjectileCannonBall, and removes itself.
 */
using UnityEngine;

public class CrateBreakable : MonoBehaviour
{
    public GameObject breakParticlePrefab;

    void Start()
    {
        rigidbody.Sleep();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 9)
        {
            if (breakParticlePrefab)
            {
                Instantiate(breakParticlePrefab, transform.position, Quaternion.identity);
            }

            Projectile projectile = collision.gameObject.GetComponent<Projectile>();

            if (projectile)
            {
                // Cannon balls go on past the crate.
                if (projectile.GetComponent<ProjectileCannonBall>() == null)
                {
                    projectile.DestroyMe();
                }
            }

            Destroy(gameObject);
        }
    }
}
