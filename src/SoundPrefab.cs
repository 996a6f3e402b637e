/*
 * Plays this object's sound effect once and can remove the object when it ends.
 */
using UnityEngine;
using System.Collections;

public class SoundPrefab : MonoBehaviour
{
  public bool destroyOnFinish = true;

  IEnumerator Start()
  {
    SoundManager.PlaySoundFX( this.gameObject );
    if( destroyOnFinish )
    {
      // If sound effects are off, nothing plays, so isPlaying is false at once and the object is
      // destroyed without waiting a frame.
      while( audio.isPlaying )
      {
        yield return 0;
      }
      Destroy( gameObject );
    }
  }
}
