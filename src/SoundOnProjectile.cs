/*
 * Plays this object's sound effect when it collides with a layer 9 object.
 */
using UnityEngine;

public class SoundOnProjectile : MonoBehaviour
{
  void OnCollisionEnter( Collision collision )
  {
    if( collision.gameObject.layer == 9 )
    {
      SoundManager.PlaySoundFX( this.gameObject );
    }
  }
}
