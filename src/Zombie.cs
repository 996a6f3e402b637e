/*
 * Runs a sprite zombie's life and death. It registers with ZombieManager on Start and stays a
 * kinematic ragdoll while idle. On a qualifying hit, KillZombie either strips armor or turns the
 * zombie into a physics ragdoll, scores the kill and unregisters it. Body triggers call KillZombie
 * without a headshot and ZombieHead calls it with one; a false result means the hit was absorbed.
 * Kills are refused for half a second after Awake unless forced.
 */
using UnityEngine;
using System.Collections;

public class Zombie : MonoBehaviour
{
    private const string bloodyAnim = "Bloody";
    private const string idleAnim = "Idle";

    public GameObject spatterEffect;
    public PackedSprite headSprite;
    public PackedSprite torsoSprite;
    public HingeJoint headJoint;
    public HingeJoint[] bodyJoints;
    public PackedSprite[] bloodyClothes;
    public ZombieHead zombieHead;
    private bool killStarted;
    public NeckFountain bloodParticle;
    private float killEnabledTime;
    private const float killDelayTime = 0.5f;
    public bool hasArmor;
    public Rigidbody[] armor;
    public Rigidbody helmet;
    public GameObject staticArmor;

    private void Awake()
    {
        // Kills are blocked until this time, so contacts right at spawn cannot kill unless
        // overrideKillTime is set.
        killEnabledTime = Time.time + killDelayTime;
        if (hasArmor)
        {
            // Loose armor pieces stay hidden until BreakStaticArmor swaps them in for staticArmor.
            foreach (Rigidbody body in armor)
            {
                body.gameObject.active = false;
            }
        }
    }

    private IEnumerator Start()
    {
        Vector3 pos = transform.position;
        pos.z = -0.1f;
        transform.position = pos;
        killStarted = false;
        ZombieManager.AddZombie(gameObject);
        EnableRagdoll(false);
        // A random delay of 0 to 1.2 seconds keeps zombies' idle animations out of step.
        float animDelay = Random.Range(0, 1.2f);
        yield return new WaitForSeconds(animDelay);
        headSprite.PlayAnim(idleAnim);
        torsoSprite.PlayAnim(idleAnim);
    }

    public void EnableRagdoll(bool yes)
    {
        var bodies = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody body in bodies)
        {
            // GetComponentsInChildren also returns this object's own rigidbody, which is skipped
            // so only the limb bodies change.
            if (body != rigidbody)
            {
                body.isKinematic = !yes;
            }
        }
    }

    void OnTriggerEnter(Collider c)
    {
        // Layers 8, 14 and 10 never kill. Layer 9 marks a projectile kill and any other layer an
        // object hit. The hitter needs a rigidbody to supply the force.
        if (c.gameObject.layer != 8 && c.gameObject.layer != 14 && c.gameObject.layer != 10)
        {
            bool projKill = true;
            if (c.gameObject.layer != 9) projKill = false;
            if (c.gameObject.rigidbody)
            {
                KillZombie(false, c.gameObject.rigidbody.velocity.magnitude, c.gameObject.rigidbody.velocity.normalized, collider.ClosestPointOnBounds(c.transform.position), false, projKill);
            }
        }
    }

    private void BreakStaticArmor(float power, Vector3 explosionPos)
    {
        // The active check makes this run once; later calls find staticArmor off and do nothing.
        if (staticArmor.active)
        {
            staticArmor.active = false;
            foreach (Rigidbody body in armor)
            {
                body.gameObject.active = true;
                body.isKinematic = false;
                body.transform.parent = null;
                body.AddExplosionForce(power, explosionPos, 2, 0.7f);
            }
        }
    }

    public bool KillZombie(bool fromAirStrike, float forceMag, Vector3 forceDir, Vector3 explosionPos, bool headShot, bool projectileKill, bool overrideKillTime = false,
        bool explosion = false)
    {
        if (Time.time < killEnabledTime && !overrideKillTime)
        {
            return false;
        }
        // First deal w/ armor.
        if (fromAirStrike && hasArmor)
        {
            // An air strike strips the helmet and body armor together and clears hasArmor, so the
            // kill below proceeds. For example, forceMag 4 gives arForce 60.
            float arForce = forceMag * 15;
            helmet.isKinematic = false;
            helmet.transform.parent = null;
            helmet.AddExplosionForce(arForce, explosionPos, 2, 0.5f);
            BreakStaticArmor(arForce, explosionPos);
            hasArmor = false;
        }
        if (hasArmor && !explosion)
        {
            float arForce = forceMag * 15;
            // A headshot on a still-attached helmet only knocks it off and returns false. Once the
            // helmet is loose, the next headshot breaks the body armor and falls through to the
            // kill.
            if(headShot && helmet.isKinematic)
            {
                helmet.isKinematic = false;
                helmet.transform.parent = null;
                helmet.AddExplosionForce(arForce, explosionPos, 2, 0.5f);
                SoundManager.PlaySoundFX(helmet.gameObject);
                return false;
            }
            else if(headShot)
            {
                BreakStaticArmor(arForce, explosionPos);
            }
            // A body hit on intact body armor only breaks it and returns false. hasArmor stays
            // true, so later body hits pass this check once staticArmor is off.
            if(!headShot && staticArmor.active)
            {
                BreakStaticArmor(arForce, explosionPos);
                SoundManager.PlaySoundFX(helmet.gameObject);
                return false;
            }
        }
        else if (hasArmor && explosion)
        {
            float arForce = forceMag * 15;
            BreakStaticArmor(arForce, explosionPos);
        }

        // Begin zombie death process.
        if (!killStarted)
        {
            // This flag stops the death sequence from running twice before the deferred Destroy
            // calls take effect; any later call just returns true.
            killStarted = true;
            // The ragdoll is enabled before the push so the limb bodies are no longer kinematic
            // and react to forceMag times 15, applied at the hit point.
            EnableRagdoll(true);
            Instantiate(spatterEffect, explosionPos, Quaternion.identity);
            float force = forceMag * 15;
            var bodies = GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody body in bodies)
            {
                body.AddForceAtPosition(forceDir * force, explosionPos);
            }
            foreach (PackedSprite s in bloodyClothes)
            {
                s.PlayAnim(bloodyAnim);
            }
            ZombieManager.RemoveZombie(gameObject);
            // Air strike kills give no score. Projectile headshots score SCORE_ZOMBIE_HEADSHOT and
            // pop the head off. Object hits score SCORE_ZOMBIE_OBJECTHIT and pop the head only on
            // a head hit. Other projectile hits score SCORE_ZOMBIE.
            if (fromAirStrike)
            {
                SoundManager.PlaySoundFX(gameObject);
            }
            else if (headShot && projectileKill)
            {
                SoundManager.PlaySoundFX(headSprite.gameObject);
                Destroy(headJoint);
                if (bloodParticle)
                {
                    bloodParticle.PlayParticleEffect();
                }
                ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE_HEADSHOT, explosionPos, true);
            }
            else if (!projectileKill)
            {
                if (headShot)
                {
                    Destroy(headJoint);
                    if (bloodParticle)
                    {
                        bloodParticle.PlayParticleEffect();
                    }
                }
                SoundManager.PlaySoundFX(gameObject);
                ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE_OBJECTHIT, explosionPos, true);
            }
            else
            {
                SoundManager.PlaySoundFX(gameObject);
                ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE, explosionPos, true);
            }
            if (zombieHead)
            {
                Destroy(zombieHead.gameObject);
            }
            // Removing the collider and this component stops further triggers and kill calls on
            // the corpse.
            Destroy(collider);
            Destroy(this);
        }
        return true;
    }

    public void DehingeBody(int odds)
    {
        int len = bodyJoints.Length;
        for (int i = 0; i < len; i++)
        {
            // The int Random.Range excludes 5, so rand runs from 0 to 4. With odds 2, each joint
            // is removed with a 3 in 5 chance; below 0 none are removed, and at 4 or more all are.
            int rand = Random.Range(0, 5);
            if (rand <= odds)
            {
                Destroy(bodyJoints[i]);
            }
        }
    }
}
