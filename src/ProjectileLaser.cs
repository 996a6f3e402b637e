/*
 * Projectile subclass that adds no behaviour of its own.
 */
using UnityEngine;

public class ProjectileLaser : Projectile
{
}
