/*
 * Grenade projectile that explodes on a trigger contact with layer 10 or 14, or on its third
 * counted collision. Explode kills zombies within radius 3 and then pushes every rigidbody in that
 * range. The exploded flag limits each grenade to a single blast.
 */
using UnityEngine;

public class ProjectileGrenade : Projectile
{
  public GameObject explosion;

  private float radius = 3;
  private float power = 750.0f;
  private bool exploded;

  void Start()
  {
    collideCount = 0;
    thisTransform = transform;
    thisRigidbody = rigidbody;
    maxCollideCount = 3;
  }

  void OnTriggerEnter( Collider collision )
  {
    if( collision.gameObject.layer == 10 || collision.gameObject.layer == 14 )
    {
      Explode();
      DestroyMe();
    }
  }

  /// <summary>
  /// Unlike the base class, this only turns the grenade to face its travel direction and never
  /// resets its speed, so impacts change the speed freely.
  /// </summary>
  void LateUpdate()
  {
    newVel = vel = thisRigidbody.velocity;
    vel.z = 0;
    thisTransform.LookAt( transform.position + vel );
  }

  void OnCollisionEnter( Collision collision )
  {
    // only count collisions that are at least collisionRate apart
    if( collision.gameObject.layer != 8 )
    {
      Instantiate( bouncePrefab, transform.position, Quaternion.identity );
    }
    if( Time.time > nextCollisionTime )
    {
      nextCollisionTime = Time.time + collisionRate;
      collideCount++;
    }

    if( collideCount >= maxCollideCount )
    {
      Explode();
      DestroyMe();
    }
  }

  void Explode()
  {
    // Destroy waits for the frame's end, so a second hit in the same frame must not explode again.
    if( exploded )
    {
      return;
    }
    exploded = true;
    Vector3 explosionPos = transform.position;
    Collider[] colliders = Physics.OverlapSphere( explosionPos, radius );

    if( explosion )
    {
      Instantiate( explosion, transform.position, Quaternion.identity );
    }

    // The first pass kills: layer 10 objects through Zombie and layer 14 objects through
    // ZombieWalk. Objects without that component are skipped.
    foreach( Collider hit in colliders )
    {
      // A collider destroyed since the overlap query tests false here and is skipped.
      if( !hit )
      {
        continue;
      }
      if( hit.gameObject.layer == 10 )
      {
        Zombie zombie = hit.gameObject.GetComponent<Zombie>();
        if( zombie )
        {
          zombie.DehingeBody( 3 );
          zombie.KillZombie( false, 0f, Vector2.zero, zombie.transform.position, false, false, false, true );
        }
      }
      else if( hit.gameObject.layer == 14 )
      {
        ZombieWalk zombieWalk = hit.gameObject.GetComponent<ZombieWalk>();
        if( zombieWalk )
        {
          zombieWalk.KillZombie( false, hit, 0f, Vector2.zero, zombieWalk.transform.position, false, true, true );
        }
      }
    }

    // Forces are applied in a second pass, so every kill in range has already run.
    foreach( Collider hit in colliders )
    {
      if( !hit )
      {
        continue;
      }

      if( hit.rigidbody )
      {
        // A force of 750 falls off with distance to zero at radius 3, with an upward modifier of
        // 0.1.
        hit.rigidbody.AddExplosionForce( power, explosionPos, radius, .1f );
      }
    }
  }
}
