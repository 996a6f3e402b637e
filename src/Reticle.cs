/*
 * Screen reticle whose visibility is faded with iTween. isFadingIn records the last fade direction
 * requested, not whether the tween has finished, which lets callers avoid restarting a fade-in.
 */
using UnityEngine;

public class Reticle : MonoBehaviour
{
  private Transform thisTransform;
  private bool isFadingIn;
  void Awake()
  {
    thisTransform = transform;
    // Hidden at once in two ways: an instant tween to alpha 0 and a direct write of alpha 0 to the
    // material.
    iTween.FadeTo( gameObject, 0, 0 );
    isFadingIn = false;

    Color c = renderer.material.color;
    c.a = 0;
    renderer.material.color = c;
  }

  public void SetPos( Vector3 pos )
  {
    // Keeps the reticle's own depth and takes only x and y from the caller.
    pos.z = thisTransform.position.z;
    thisTransform.position = pos;
  }

  public void FadeIn()
  {
    isFadingIn = true;
    iTween.FadeTo( gameObject, 1, .5f );
  }

  public void FadeOut()
  {
    isFadingIn = false;
    iTween.FadeTo( gameObject, 0, .5f );
  }

  public void FadeOutFast()
  {
    isFadingIn = false;
    iTween.FadeTo( gameObject, 0, 0f );
  }

  public bool IsFadingIn()
  {
    return isFadingIn;
  }
}
