/*
 * Head hitbox that forwards hits to a Zombie or ZombieWalk as possible headshots. It re-arms only
 * when the Zombie refuses the kill.
 */
using UnityEngine;

public class ZombieHead : MonoBehaviour
{
    public Zombie zombie;
    public ZombieWalk zombieWalk;
    private bool triggered;

    private void Awake()
    {
        triggered = false;
    }

    void OnTriggerEnter(Collider c)
    {
        if (!triggered)
        {
            if (c.gameObject.layer != 8 && c.gameObject.layer != 14 && c.gameObject.layer != 10)
            {
                triggered = true;
                // Only a layer 9 hit is both a projectile kill and a headshot; any other layer
                // counts as neither.
                bool projKill = false;
                bool headShot = true;
                if (c.gameObject.layer == 9)
                {
                    projKill = true;
                }
                else
                {
                    headShot = false;
                }
                // This stays true when the hitter has no rigidbody or the ZombieWalk branch runs,
                // so the component is destroyed in those cases too.
                bool killResult = true;
                if (zombie)
                {
                    if (c.gameObject.rigidbody)
                    {
                        killResult = zombie.KillZombie(false, c.gameObject.rigidbody.velocity.magnitude, c.gameObject.rigidbody.velocity.normalized, collider.ClosestPointOnBounds(c.transform.position), headShot, projKill);
                    }
                }
                else if (zombieWalk)
                {
                    if (c.gameObject.rigidbody)
                    {
                        zombieWalk.KillZombie(false, c, c.gameObject.rigidbody.velocity.magnitude, c.gameObject.rigidbody.velocity.normalized, collider.ClosestPointOnBounds(c.transform.position), projKill, headShot);
                    }
                }
                if (killResult) Destroy(this);
                else
                {
                    // A false result from Zombie, caused by armor absorbing the hit or by the kill
                    // delay, re-arms the head for the next hit.
                    triggered = false;
                }
            }
        }
    }
}
