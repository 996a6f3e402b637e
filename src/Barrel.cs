/*
 * An explosive barrel. A hit from a layer 9 object, or a delayed call from another barrel, runs
 * Explode, which acts only once. It kills any Zombie or ZombieBat on layer 10 within radius and
 * sets nearby barrels to blow 0.25 s later. It also pushes every rigidbody in range, destroys the
 * projectile if there is one, and removes the barrel. The exploded flag stops a barrel from
 * blowing up twice in a chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Barrel : MonoBehaviour
{
    public GameObject explosion;

    private bool exploded;

    public float radius = 3.5f;
    public float power = 1500.0f;
    public bool drawExplosionRadius = true;

    void Start()
    {
        exploded = false;
        // The barrel starts asleep, so it stays still until a collision or force wakes it.
        rigidbody.Sleep();
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 9)
        {
            Projectile projectile = collision.gameObject.GetComponent<Projectile>();
            // The colliding object may have no Projectile; Explode then gets null and destroys no
            // projectile.
            Explode(projectile);
        }
    }

    public void Explode(Projectile projectile, float delayTime)
    {
        StartCoroutine(DoExplode(projectile, delayTime));
    }

    private System.Collections.IEnumerator DoExplode(Projectile projectile, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        Explode(projectile);
    }

    private void Explode(Projectile projectile)
    {
        if (!exploded)
        {
            // The flag is set first, so any later call, such as a delayed one from a neighbouring
            // barrel, does nothing.
            exploded = true;

            Vector3 epos = transform.position;
            // All hits are gathered once, before any kills, chain calls or forces.
            Collider[] hitColliders = Physics.OverlapSphere(epos, radius);

            if (explosion)
            {
                Instantiate(explosion, transform.position, Quaternion.identity);
            }

            foreach (Collider hit in hitColliders)
            {
                // Entries that Unity's bool test reports as gone are skipped.
                if (!hit)
                {                   
                    continue;
                }

                if (hit.gameObject.layer == 10)
                {
                    // Kill Zombie
                    Zombie zombie = hit.gameObject.GetComponent<Zombie>();
                    if (zombie)
                    {
                        zombie.KillZombie(false, 0.0f, Vector2.zero, zombie.transform.position, false, false, false, true);
                    }
                    else
                    {
                        ZombieBat zombieBat = hit.gameObject.GetComponent<ZombieBat>();
                        if (zombieBat)
                        {
                            zombieBat.KillZombie(false, 0.0f, Vector2.zero, zombieBat.transform.position, false, false, false, true);
                        }
                    }
                }
                else
                {
                    // Hit Barrel, explode after a short delay
                    Barrel barrel = hit.gameObject.GetComponent<Barrel>();
                    if (barrel)
                    {
                        // Neighbouring barrels go off 0.25 s later, so a cluster blows up in a
                        // quick sequence, not in one frame.
                        barrel.Explode(null, 0.25f);
                    }
                }
            }

            // A second pass pushes every hit body, with an upward modifier of 3 that also lifts
            // it.
            foreach (Collider hit in hitColliders)
            {
                if (!hit)
                {
                    continue;
                }

                if (hit.rigidbody)
                {
                    hit.rigidbody.AddExplosionForce(power, epos, radius, 3.0f);
                }
            }

            if (projectile)
            {
                projectile.DestroyMe();
            }

            Destroy(gameObject);
        }
    }

    void OnDrawGizmos()
    {
        // When drawExplosionRadius is on, the blast radius is drawn in the Scene view.
        if (drawExplosionRadius)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, radius);
        }
    }
}
