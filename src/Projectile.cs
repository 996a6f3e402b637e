/*
 * Keeps a fired physics body at a fixed speed, turns it to face its direction of travel in the XY
 * plane, and removes it after a set number of collisions. Subclasses replace Start to change these
 * limits. DestroyMe unregisters the projectile from ProjectileManager.liveProjectiles before
 * destroying it.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
  protected int collideCount = 0;
  public GameObject tail;
  public GameObject bouncePrefab;
  protected int maxCollideCount = 10;
  public float projectileSpeed = 25;
  protected Transform thisTransform;
  protected Rigidbody thisRigidbody;
  protected Vector3 vel = Vector3.zero;
  protected float nextCollisionTime = 0;
  protected float collisionRate = .005f;
  protected Vector3 newVel;

  /// <summary>
  /// Caches the transform and rigidbody that LateUpdate relies on. Subclasses repeat these
  /// assignments in their own Start.
  /// </summary>
  void Start()
  {
    collideCount = 0;
    thisTransform = transform;
    thisRigidbody = rigidbody;
  }

  public void PlayFireSound()
  {
    SoundManager.PlaySoundFX( this.gameObject );

  }
  void OnCollisionEnter( Collision collision )
  {
    // only count collisions that are at least collisionRate apart
    if( collision.gameObject.layer != 8 )
    {
      Instantiate( bouncePrefab, transform.position, Quaternion.identity );
    }
    // A contact within collisionRate (0.005 s) of the last counted one is not counted, though the
    // bounce effect above still spawns for it.
    if( Time.time > nextCollisionTime )
    {
      nextCollisionTime = Time.time + collisionRate;
      collideCount++;
    }

    if( collideCount >= maxCollideCount )
    {
      DestroyMe();
    }
  }

  public void DestroyMe()
  {
    if( tail )
    {
      // Unparenting keeps the tail object alive when the projectile's own object is destroyed.
      tail.transform.parent = null;
    }
    ProjectileManager.RemoveLiveProjectile( this );
    Destroy( gameObject );
  }

  void LateUpdate()
  {
    // Speed is reset every frame: a velocity of (3,4,0) normalizes to (0.6,0.8,0) and becomes
    // (15,20,0) at speed 25, while a zero velocity stays zero.
    newVel = vel = thisRigidbody.velocity;
    thisRigidbody.velocity = newVel.normalized * projectileSpeed;
    vel.z = 0;
    thisTransform.LookAt( transform.position + vel );
  }
}
