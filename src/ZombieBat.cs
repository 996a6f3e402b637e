/*
 * Flying zombie variant that follows an iTween path instead of walking, and on a kill hands its
 * place to a detached ragdoll before destroying itself. It registers with ZombieManager on Start
 * and starts flying in Startup. KillZombie scores and unregisters like the ground zombie but has
 * no armor or headshot handling. Save data stores the path shape and timing so SetData can rebuild
 * the path, which Startup then follows.
 */
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class ZombieBat : LevelSaveable
{
    public GameObject spatterEffect;
    private bool killStarted;
    private float killEnabledTime;
    private const float killDelayTime = 0.5f;
    public Transform[] pathDontEdit;
    public Transform[] zombiePath;
    public PackedSprite batImage;
    public GameObject batRagdoll;
    public float pathTime = 4.0f;
    public bool pingPongLoop = true;
    public iTween.EaseType pathEaseType = iTween.EaseType.linear;

    private void Awake()
    {
        killEnabledTime = Time.time + killDelayTime;
        // The ragdoll stays inactive until the kill, when it replaces the flying sprite.
        batRagdoll.SetActiveRecursively(false);
    }

    private void Start()
    {
        Vector3 pos = transform.position;
        pos.z = -0.1f;
        transform.position = pos;
        killStarted = false;
        ZombieManager.AddZombie(gameObject);
        EnableRagdoll(false);

        batImage.PlayAnim("fly");
    }

    public override void Startup()
    {
        // Follows zombiePath over pathTime seconds with pathEaseType, bouncing back and forth when
        // pingPongLoop is true and otherwise restarting from the first point.
        iTween.MoveTo(gameObject, iTween.Hash("movetopath", false, "path", zombiePath,
            "time", pathTime, "easetype", pathEaseType, "looptype", (pingPongLoop ? "pingPong" : "loop")));
    }

    public void EnableRagdoll(bool yes)
    {
        var bodies = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody body in bodies)
        {
            if (body != rigidbody)
            {
                body.isKinematic = !yes;
            }
        }
    }

    void OnTriggerEnter(Collider c)
    {
        // Uses the same filter as the ground zombie: layers 8, 14 and 10 are ignored, only layer 9
        // counts as a projectile, and the hitter must have a rigidbody.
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

    public bool KillZombie(bool fromAirStrike, float forceMag, Vector3 forceDir, Vector3 explosionPos, bool headShot, bool projectileKill, bool overrideKillTime = false,
        bool explosion = false)
    {
        if (Time.time < killEnabledTime && !overrideKillTime)
        {
            return false;
        }
        // Begin zombie death process.
        if (!killStarted)
        {
            // Guards against a second death sequence before the deferred Destroy at the end takes
            // effect.
            killStarted = true;
            EnableRagdoll(true);
            Instantiate(spatterEffect, explosionPos, Quaternion.identity);
            float force = forceMag * 15;
            var bodies = GetComponentsInChildren<Rigidbody>();
            foreach (Rigidbody body in bodies)
            {
                body.AddForceAtPosition(forceDir * force, explosionPos);
            }
            ZombieManager.RemoveZombie(gameObject);
            // Air strike kills play the sound without scoring.
            if (fromAirStrike)
            {
                SoundManager.PlaySoundFX(batRagdoll.gameObject);
            }
            else if (!projectileKill)
            {                
                SoundManager.PlaySoundFX(batRagdoll.gameObject);
                ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE_OBJECTHIT, explosionPos, true);
            }
            else
            {
                SoundManager.PlaySoundFX(batRagdoll.gameObject);
                ScoreManager.AddToScore(Prefs.SCORE_ZOMBIE, explosionPos, true);
            }
            Destroy(collider);
            // Stopping the path tween and unparenting the ragdoll before Destroy(gameObject) keeps
            // the ragdoll alive and in place once the bat is removed.
            iTween.Stop(gameObject);
            batRagdoll.SetActiveRecursively(true);
            batRagdoll.transform.parent = null;
            Destroy(gameObject);
        }
        return true;
    }

    void OnDrawGizmos()
    {
        iTween.DrawPath(zombiePath);
    }

    // Save and load stuff.
    public override Hashtable GetSaveData()
    {
        Hashtable h = base.GetSaveData();

        h.Add("pathEaseType", pathEaseType.ToString());
        h.Add("pathTime", pathTime);
        // Ping-pong is stored as 1 or 0. Each path point adds keys numbered by its index, so three
        // points give zpx0 through zpz2.
        h.Add("pathPingPong", pingPongLoop ? 1 : 0);

        h.Add("pathCount", zombiePath.Length);
        for (int i = 0; i < zombiePath.Length; i++)
        {
            h.Add("zpx" + i, zombiePath[i].position.x);
            h.Add("zpy" + i, zombiePath[i].position.y);
            h.Add("zpz" + i, zombiePath[i].position.z);
        }

        return h;
    }

    // Load this data.
    public override void SetData(Hashtable h)
    {
        base.SetData(h);

        // The ease type is saved by name and parsed ignoring case.
        pathEaseType = (iTween.EaseType)Enum.Parse(typeof(iTween.EaseType), (string)h["pathEaseType"], true);
        pathTime = float.Parse(h["pathTime"].ToString(), CultureInfo.InvariantCulture);
        pingPongLoop = int.Parse(h["pathPingPong"].ToString()) != 0;
        int count = int.Parse(h["pathCount"].ToString());
        zombiePath = new Transform[count];
        for (int i = 0; i < count; i++)
        {
            Vector3 setPos = new Vector3(
                float.Parse(h["zpx" + i].ToString(), CultureInfo.InvariantCulture),
                float.Parse(h["zpy" + i].ToString(), CultureInfo.InvariantCulture),
                float.Parse(h["zpz" + i].ToString(), CultureInfo.InvariantCulture));

            // Saved points are written into the pathDontEdit transforms, which then become the
            // path, so pathDontEdit needs at least pathCount entries.
            pathDontEdit[i].position = setPos;

            zombiePath[i] = pathDontEdit[i];
        }
    }
}
