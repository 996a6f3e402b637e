/*
 * Singleton that keeps the current score in a GRSavableInt and counts the displayed text up toward
 * it. It spawns point popups for known award values and compares the score with a saved best under
 * a caller-given id. Popup prefabs are loaded in Awake from the small-screen folder or the normal
 * one. The static methods all go through instance, so a ScoreManager must have woken first.
 */
using UnityEngine;
using moon.telvalio;

public class ScoreManager : MonoBehaviour
{
  private float UPDATE_AMOUNT = 6000;
  public static ScoreManager instance;
  public SpriteText scoreText;
  private GRSavableInt score;
  private Object points250;
  private Object points1000;
  private Object points1500;
  private Object points2000;
  private Object points3000;
  private int displayValue;

  void Awake()
  {
    // Only the first ScoreManager becomes the instance; later ones still load and reset their own
    // fields.
    if( !instance )
    {
      instance = this;
    }

    if( App.IsSmallScreen() )
    {
      points250 = Resources.Load( "_small/Points250" );
      points1000 = Resources.Load( "_small/Points1000" );
      points1500 = Resources.Load( "_small/Points1500" );
      points2000 = Resources.Load( "_small/Points2000" );
      points3000 = Resources.Load( "_small/Points3000" );
    }
    else
    {
      points250 = Resources.Load( "Points250" );
      points1000 = Resources.Load( "Points1000" );
      points1500 = Resources.Load( "Points1500" );
      points2000 = Resources.Load( "Points2000" );
      points3000 = Resources.Load( "Points3000" );
    }

    score = new GRSavableInt();
    score.Value = 0;
    displayValue = 0;
    instance.scoreText.Text = instance.score.Value + string.Empty;
  }

  void OnDestroy()
  {
    points250 = null;
    points1000 = null;
    points1500 = null;
    points2000 = null;
    points3000 = null;
  }

  // show point text in local position based on the num
  public static void AddToScore( int num, Vector3 pos, bool showPoints )
  {
    instance.score.Value += num;

    if( showPoints )
    {
      // Popups are placed at z = -4 whatever depth the caller passed.
      pos.z = -4;
      // A popup appears only when num exactly equals one of the Prefs score values. Any other
      // amount is still added to the score, but shows nothing.
      if( num == Prefs.SCORE_CRATE )
      {
        Instantiate( instance.points250, pos, Quaternion.identity );
      }
      else if( num == Prefs.SCORE_ZOMBIE )
      {
        Instantiate( instance.points1000, pos, Quaternion.identity );
      }
      else if( num == Prefs.SCORE_ZOMBIE_OBJECTHIT )
      {
        Instantiate( instance.points1500, pos, Quaternion.identity );
      }
      else if( num == Prefs.SCORE_ZOMBIE_HEADSHOT )
      {
        Instantiate( instance.points2000, pos, Quaternion.identity );
      }
      else if( num == Prefs.SCORE_EXTRA_BULLET )
      {
        Instantiate( instance.points3000, pos, Quaternion.identity );
      }
    }
  }

  /// <summary>
  /// The display climbs by UPDATE_AMOUNT per second, capped at the gap. At deltaTime 0.016 the step
  /// is 96, and a gap of 50 is closed in one frame.
  /// </summary>
  public void LateUpdate()
  {
    int newval = instance.score.Value;
    if( displayValue < newval )
    {
      int amount = (int)( UPDATE_AMOUNT * Time.deltaTime );
      int difference = newval - displayValue;
      if( amount > difference )
        amount = difference;

      displayValue += amount;
      instance.scoreText.Text = displayValue + string.Empty;
    }
  }

  /// <summary>
  /// The test is strictly greater, so tying the saved best is not a new high score.
  /// </summary>
  public static bool IsHighscore( string saveId )
  {
    int highscore = GetHighScore( saveId );
    if( instance.score.Value > highscore )
    {
      return true;
    }
    return false;
  }

  /// <summary>
  /// Saves the current score under saveId only when it beats the stored best, and reports whether
  /// it did.
  /// </summary>
  public static bool SubmitScore( string saveId )
  {
    if( IsHighscore( saveId ) )
    {
      instance.score.Save( saveId );
      return true;
    }
    return false;
  }

  public static int GetScore()
  {
    return instance.score.Value;
  }

  public static int GetHighScore( string saveId )
  {
    // With no saved entry, the value of a freshly constructed GRSavableInt is returned.
    GRSavableInt gr = GRSavableInt.Get( saveId );
    if( gr == null )
    {
      gr = new GRSavableInt();
    }
    return gr.Value;
  }
}
