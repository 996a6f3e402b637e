using UnityEngine;
using System.Collections;

public class ProjectileBuck : Projectile
{
  // need another prefab of projectile to spawn
  public Projectile projectilePrefab;

  private Projectile p1;
  private Projectile p2;

  private Vector3 dir1;
  private Vector3 dir2;

  void Start()
  {
    collideCount = 0;
    thisTransform = transform;
    thisRigidbody = rigidbody;

    StartCoroutine( DoFire() );
  }

  IEnumerator DoFire()
  {
    while( rigidbody.velocity == Vector3.zero )
    {
      yield return 0;
    }
    // instantiate two projectiles and send them off
    p1 = (Projectile)Instantiate( projectilePrefab, transform.position, Quaternion.identity );
    ProjectileManager.liveProjectiles.Add( p1 );
    dir1 = rigidbody.velocity.normalized;
    // rotate velocity vector slightly to the left
    dir1 = Quaternion.AngleAxis( 12.5f, Vector3.forward ) * dir1;

    p2 = (Projectile)Instantiate( projectilePrefab, transform.position, Quaternion.identity );
    ProjectileManager.liveProjectiles.Add( p2 );
    dir2 = rigidbody.velocity.normalized;
    // rotate velocity vector slightly to the right
    dir2 = Quaternion.AngleAxis( -12.5f, Vector3.forward ) * dir2;

    p1.rigidbody.AddForce( dir1 * ProjectileManager.projectileSpeed );
    p2.rigidbody.AddForce( dir2 * ProjectileManager.projectileSpeed );
  }
}
