/*
 * Projectile variant with at most five counted collisions and speed 12.
 */
using UnityEngine;

public class ProjectileCannonBall : Projectile
{
  void Start()
  {
    collideCount = 0;
    thisTransform = transform;
    thisRigidbody = rigidbody;

    maxCollideCount = 5;
    projectileSpeed = 12;
  }
}
