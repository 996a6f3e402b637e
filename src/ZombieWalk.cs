/*
 * A zombie that walks to and fro over walkDistance in walkTime once the level starts. A projectile
 * in its body trigger, its ZombieHead, a grenade or an air strike kills it as Zombie dies:
 * it stops, falls as a ragdoll, spatters, takes the hit force and scores.
 */
using UnityEngine;

/// <summary>
/// Start registers the zombie with ZombieManager and holds its limbs kinematic, and Startup later
/// sets the to-and-fro tween. OnTriggerEnter turns a touch by another body into KillZombie's
/// arguments. Every kill route meets in KillZombie, which killStarted lets run only once. The kill
/// unregisters the zombie and removes its head, its collider and this script, leaving the limp body
/// in the scene.
/// </summary>
public class ZombieWalk : LevelSaveable
{
    public GameObject spatterEffect;
    public ZombieHead zombieHead;
    public float walkDistance = 3.0f;
    public float walkTime = 3.0f;
    private bool killStarted;

    void Start()
    {
        killStarted = false;
        ZombieManager.AddZombie(gameObject);
        EnableRagdoll(false);
    }

    public override void Startup()
    {
        // The far end is walkDistance along world X from wherever the zombie stands when Startup
        // runs, and ping-pong swings it between those two points.
        Vector3 end = transform.position + new Vector3(walkDistance, 0, 0);
        iTween.MoveTo(gameObject, iTween.Hash("position", end, "time", walkTime, "looptype", iTween.LoopType.pingPong, "easetype", iTween.EaseType.linear));
    }

    public void EnableRagdoll(bool yes)
    {
        foreach (Rigidbody body in GetComponentsInChildren<Rigidbody>())
        {
            // The body on this object itself is left as it is, so only the limbs switch.
            if (body != rigidbody)
            {
                body.isKinematic = !yes;
            }
        }
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer != 8 && c.gameObject.layer != 14 && c.gameObject.layer != 10 && c.gameObject.rigidbody)
        {
            KillZombie(false, null, c.gameObject.rigidbody.velocity.magnitude, c.gameObject.rigidbody.velocity.normalized, collider.ClosestPointOnBounds(c.transform.position), c.gameObject.layer == 9, false);
        }
    }

    public void KillZombie(bool fromAirStrike, Collider hitCollider, float forceMag, Vector3 forceDir, Vector3 explosionPos, bool projectileKill, bool headShot, bool explosion = false)
    {
        if (killStarted)
        {
            return;
        }
        killStarted = true;
        iTween.Stop(gameObject);
        EnableRagdoll(true);
        Instantiate(spatterEffect, explosionPos, Quaternion.identity);
        // A hit collider with its own body takes the whole push; otherwise every body of the
        // zombie takes it, the root included.
        Rigidbody[] bodies = (hitCollider && hitCollider.rigidbody) ? new Rigidbody[] { hitCollider.rigidbody } : GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody body in bodies)
        {
            // For example, forceMag 4 along (1,0,0) adds (60,0,0) at explosionPos to each chosen
            // body.
            body.AddForceAtPosition(forceDir * forceMag * 15, explosionPos);
        }
        ZombieManager.RemoveZombie(gameObject);
        SoundManager.PlaySoundFX(gameObject);
        if (!fromAirStrike)
        {
            ScoreManager.AddToScore(projectileKill ? (headShot ? Prefs.SCORE_ZOMBIE_HEADSHOT : Prefs.SCORE_ZOMBIE) : Prefs.SCORE_ZOMBIE_OBJECTHIT, explosionPos, true);
        }
        if (zombieHead)
        {
            Destroy(zombieHead.gameObject);
        }
        Destroy(collider);
        Destroy(this);
    }
}
