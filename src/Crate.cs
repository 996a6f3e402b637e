/*
 * When a layer 9 object hits this crate, calls DestroyMe on its Projectile, if it has one; the
 * crate itself stays.
 */
using UnityEngine;

public class Crate : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == 9)
        {
            Projectile projectile = collision.gameObject.GetComponent<Projectile>();

            if (projectile)
            {
                projectile.DestroyMe();
            }
        }
    }
}
