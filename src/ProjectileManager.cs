/*
 * Holds the player's queue of projectile prefabs, shows one HUD sprite per unfired shot, and turns
 * mouse input into aiming and firing. Holding the button aims the arm and reticle wherever the
 * screen ray hits layer 12. Releasing it spawns projectiles[projectileIndex] at shootPoint, pushes
 * it toward the touch point and removes that shot's HUD sprite. liveProjectiles tracks every
 * projectile in flight, including split children. When projectileCount reaches zero, Level is told
 * to start listening for bullets.
 */
using UnityEngine;
using System.Collections;

public class ProjectileManager : MonoBehaviour
{
  public static Projectile[] projectiles;
  public static int projectileCount;
  private static PackedSprite[] sprites;
  private float widthOffset = 0;
  private float widthBuffer = -.25f;
  public const float projectileSpeed = 15000.0f;
  public Transform shootPoint;
  private static int projectileIndex = 0;
  public Transform armJoint;
  public Reticle reticule;
  public PackedSprite playerArm;
  private Vector3 reticuleOffset;
  /// <summary>
  /// The raycast only hits layers 12 and 13, giving a mask of 4096 + 8192 = 12288. A layer 12 hit
  /// aims and fires; a layer 13 hit only hides the reticle.
  /// </summary>
  private int fireTouchMask = ( 1 << 12 ) + ( 1 << 13 );
  private Vector3 hudBulletPos;
  public static ArrayList liveProjectiles;
  private Vector3 armRot;

  [HideInInspector]
  public RaycastHit touchHit;

  public static bool canShootBullet = true;

  /// <summary>
  /// Each frame with pauseUpdate above zero decrements it and skips all input, so a value of 3
  /// skips three frames.
  /// </summary>
  public static int pauseUpdate = 0;

  /// <summary>
  /// Resets the shared static state for a new round. projectiles must already be assigned here,
  /// because its length sizes sprites and projectileCount.
  /// </summary>
  void Start()
  {
    // off so you can't fire when you can't see
    canShootBullet = false;

    hudBulletPos = BulletStartPos.instance.transform.position;
    reticuleOffset = new Vector3( -2, 1, 0 );
    projectileIndex = 0;
    liveProjectiles = new ArrayList();
    sprites = new PackedSprite[projectiles.Length];
    projectileCount = projectiles.Length;

    for( int i = 0; i < projectiles.Length; ++i )
    {
      sprites[i] = SetImageToDisplay( projectiles[i].gameObject.name + "Image" );
    }
  }

  void OnDestroy()
  {
    for( int i = 0; i < projectiles.Length; ++i )
    {
      projectiles[i] = null;
    }
  }

  /// <summary>
  /// Lays HUD sprites out in a row from hudBulletPos. Each call moves the next slot by height +
  /// widthBuffer: a sprite of height 1 puts the next one 0.75 further along x.
  /// </summary>
  private PackedSprite SetImageToDisplay( string imagename )
  {
    string resName = imagename;
    if( Level.isSmallScreen )
    {
      resName = "_small/" + imagename;
    }
    GameObject projectileHUD = (GameObject)Instantiate( Resources.Load( resName ) );
    PackedSprite spriteRenderer = projectileHUD.GetComponentInChildren<PackedSprite>();
    spriteRenderer.transform.parent = transform;
    Vector3 pos = hudBulletPos;
    pos.x += widthOffset;
    spriteRenderer.transform.position = pos;
    spriteRenderer.transform.rotation = transform.rotation;
    widthOffset += spriteRenderer.height + widthBuffer;
    return spriteRenderer;
  }

  /// <summary>
  /// Moves every remaining sprite left by one slot, then destroys the sprite of the shot just fired
  /// and advances projectileIndex. Slot 0 therefore belongs to the first shot fired.
  /// </summary>
  private void RemoveProjectile()
  {
    for( int i = 0; i < sprites.Length; ++i )
    {
      if( sprites[i] )
      {
        Vector3 pos = sprites[i].transform.position;
        pos.x -= ( sprites[i].height + widthBuffer );
        sprites[i].transform.position = pos;
      }
    }

    Destroy( sprites[projectileIndex].gameObject );
    ++projectileIndex;
    --projectileCount;
    if( projectileCount == 0 )
    {
      if( Level.instance )
        Level.instance.ListenForBullets();
    }
  }

  /// <summary>
  /// index counts from the next unfired shot, not from the start of the array.
  /// </summary>
  public static Vector3 GetHUDProjectilePosition( int index )
  {
    return sprites[projectileIndex + index].transform.position;
  }

  public static int GetShotCount()
  {
    return projectileIndex;
  }

  public static void RemoveLiveProjectile( Projectile p )
  {
    liveProjectiles.Remove( p );
  }

  public static bool LiveProjectiles()
  {
    if( liveProjectiles.Count > 0 )
      return true;
    else
      return false;
  }

  public static void ShotsDone()
  {
    canShootBullet = false;
  }

  public static int StartProjectileCount()
  {
    return projectiles.Length;
  }

  void Update()
  {
    // pause updates if someone touches another zombie or just after an airstrike
    if( pauseUpdate > 0 )
    {
      --pauseUpdate;
      return;
    }

    // don't fire a projectile while time is slow
    if( Time.timeScale < 1 )
      return;

    if( !canShootBullet )
    {
      if( reticule.IsFadingIn() )
        reticule.FadeOut();
      return;
    }

    if( Input.GetMouseButtonDown( 0 ) )
    {
      reticule.FadeIn();
    }

    if( Input.GetMouseButton( 0 ) )
    {
      Ray touch = Camera.main.ScreenPointToRay( Input.mousePosition );
      Vector3 touchPosition = touch.origin + reticuleOffset;
      touchPosition.z = shootPoint.position.z;

      // check to make sure we only look based on touches on the screen
      if( Physics.Raycast( touch, out touchHit, 100, fireTouchMask ) )
      {
        if( touchHit.transform.gameObject.layer == 12 )
        {
          if( !reticule.IsFadingIn() )
            reticule.FadeIn();

          reticule.SetPos( touchPosition );
          // when looking left right
          if( touchPosition.x > armJoint.position.x )
          {
            armJoint.LookAt( touchPosition );
            armRot = armJoint.eulerAngles;
            armRot.y = 90;
            armRot.z = 0;
            armJoint.eulerAngles = armRot;
          }
          // when looking up or down, disable left right input
          else
          {
            // To the left and above, the arm points straight up at pitch -90. To the left and
            // below, the arm keeps its last rotation.
            if( touchPosition.y > armJoint.position.y )
            {
              armRot.x = -90;
              armRot.y = 90;
              armRot.z = 0;
              armJoint.eulerAngles = armRot;
            }
          }
        }
        else
        {
          reticule.FadeOutFast();
        }
      }
      else
      {
        reticule.FadeOutFast();
      }
    }

    // launch projectile
    if( Input.GetMouseButtonUp( 0 ) )
    {
      reticule.FadeOut();

      // Every prefab has been fired, so a release does nothing beyond fading the reticle.
      if( projectileIndex >= projectiles.Length )
      {
        return;
      }

      Ray touch = Camera.main.ScreenPointToRay( Input.mousePosition );

      Vector3 touchPosition = touch.origin + reticuleOffset;

      touchPosition.z = shootPoint.position.z;

      // check to make sure we only look based on touches on the screen
      if( Physics.Raycast( touch, out touchHit, 100, fireTouchMask ) )
      {
        if( touchHit.transform.gameObject.layer == 12 )
        {
          Projectile newProjectile = (Projectile)Instantiate( projectiles[projectileIndex], shootPoint.position, Quaternion.identity );
          liveProjectiles.Add( newProjectile );
          // The direction runs from the arm joint to the touch point, and the push always uses the
          // constant force of 15000.
          Vector3 dir = ( touchPosition - armJoint.transform.position ).normalized;
          newProjectile.rigidbody.AddForce( dir * projectileSpeed );
          newProjectile.PlayFireSound();
          RemoveProjectile();

          playerArm.PlayAnim( "reload" );
          // The manager's own sound plays only while shots remain.
          if( projectileCount > 0 )
            SoundManager.PlaySoundFX( gameObject );
        }
      }
    }
  }
}
