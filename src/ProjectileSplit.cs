/*
 * Projectile that splits on its first contact with anything outside layer 8. It spawns two
 * splitProjectile copies at ±45° about the z axis from its current direction, registers them as
 * live, pushes them with ProjectileManager.projectileSpeed, and then destroys itself.
 */
using UnityEngine;

public class ProjectileSplit : Projectile
{
  public Projectile splitProjectile;

  private bool hit = false;

  void OnCollisionEnter( Collision collision )
  {
    if( !hit )
    {
      if( collision.gameObject.layer != 8 )
      {
        // Set before spawning, so a second contact before Destroy takes effect cannot split again.
        hit = true;
        Instantiate( bouncePrefab, transform.position, Quaternion.identity );

        // instantiate two projectiles and send them off
        Projectile p1 = (Projectile)Instantiate( splitProjectile, transform.position, Quaternion.identity );
        ProjectileManager.liveProjectiles.Add( p1 );
        Vector3 dir1 = rigidbody.velocity.normalized;
        // rotate velocity vector slightly to the left
        dir1 = Quaternion.AngleAxis( 45, Vector3.forward ) * dir1;

        Projectile p2 = (Projectile)Instantiate( splitProjectile, transform.position, Quaternion.identity );
        ProjectileManager.liveProjectiles.Add( p2 );
        Vector3 dir2 = rigidbody.velocity.normalized;
        // rotate velocity vector slightly to the right
        dir2 = Quaternion.AngleAxis( -45, Vector3.forward ) * dir2;

        p1.rigidbody.AddForce( dir1 * ProjectileManager.projectileSpeed );
        p2.rigidbody.AddForce( dir2 * ProjectileManager.projectileSpeed );

        DestroyMe();
      }
    }
  }
}
