/*
 * Gives on/off switches for sound effects and music, persisted in PlayerPrefs and cached in static
 * fields as UNKNOWN, SOUND_ON or SOUND_OFF. Play and Stop helpers act on an object's AudioSource
 * only while the matching switch reads on. The setters write the preference and the cache
 * together, so later reads skip PlayerPrefs.
 */
using UnityEngine;
using moon.telvalio;

public class SoundManager : MonoBehaviour
{
  public static SoundManager instance;

  private const int UNKNOWN = 0;
  private const int SOUND_ON = 1;
  private const int SOUND_OFF = 2;

  static int soundfxValue = 0;
  static int musicValue = 0;

  static string PREF_SOUND_EFFECTS = "psndfx";
  static string PREF_MUSIC = "pmusic";

  void Awake()
  {
    // Only the first instance resets the caches to UNKNOWN.
    if( !instance )
    {
      instance = this;
      soundfxValue = UNKNOWN;
      musicValue = UNKNOWN;
    }
  }

  public static void PlaySoundFX( GameObject obj )
  {
    if( obj.audio )
    {
      if( SoundFX() )
      {
        obj.audio.Play();
      }
    }
  }

  /// <summary>
  /// A stop is issued only while sound effects read on.
  /// </summary>
  public static void StopSoundFX( GameObject obj )
  {
    if( obj.audio )
    {
      if( SoundFX() )
      {
        obj.audio.Stop();
      }
    }
  }

  public static bool SoundFX()
  {
    bool isOn = true;
    // With no stored preference, this returns true but leaves the cache UNKNOWN, so each later
    // call checks PlayerPrefs again.
    if( soundfxValue == UNKNOWN )
    {
      if( PlayerPrefs.HasKey( PREF_SOUND_EFFECTS ) )
      {
        // Any stored value other than 1 means off.
        isOn = PlayerPrefs.GetInt( PREF_SOUND_EFFECTS ) == 1;
        if( isOn )
        {
          soundfxValue = SOUND_ON;
        }
        else
        {
          soundfxValue = SOUND_OFF;
        }
      }
    }
    else
    {
      if( soundfxValue == SOUND_ON )
      {
        isOn = true;
      }
      else
      {
        isOn = false;
      }
    }
    return isOn;
  }

  public static void SetSoundFX( bool on )
  {
    PlayerPrefs.SetInt( PREF_SOUND_EFFECTS, on ? 1 : 0 );
    if( on )
    {
      soundfxValue = SOUND_ON;
    }
    else
    {
      soundfxValue = SOUND_OFF;
    }
  }

  public static void PlayMusic( GameObject obj )
  {
    if( obj.audio )
    {
      if( GetMusic() )
      {
        obj.audio.Play();
      }
    }
  }

  public static void StopMusic( GameObject obj )
  {
    if( obj.audio )
    {
      if( GetMusic() )
      {
        obj.audio.Stop();
      }
    }
  }

  public static bool GetMusic()
  {
    bool isOn = true;
    if( musicValue == UNKNOWN )
    {
      if( PlayerPrefs.HasKey( PREF_MUSIC ) )
      {
        isOn = PlayerPrefs.GetInt( PREF_MUSIC ) == 1;
      }

      // Unlike SoundFX, this caches the result even with no stored key, so music defaults to on
      // and stays cached.
      if( isOn )
      {
        musicValue = SOUND_ON;
      }
      else
      {
        musicValue = SOUND_OFF;
      }
    }
    else
    {
      if( musicValue == SOUND_ON )
      {
        isOn = true;
      }
      else
      {
        isOn = false;
      }
    }
    return isOn;
  }

  public static void SetMusic( bool on )
  {
    PlayerPrefs.SetInt( PREF_MUSIC, on ? 1 : 0 );

    if( on )
    {
      musicValue = SOUND_ON;
    }
    else
    {
      musicValue = SOUND_OFF;
    }
  }
}
