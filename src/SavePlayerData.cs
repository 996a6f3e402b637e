/*
 * Stores ints under a key hashed by GRHash, with each value XORed with saveMask. Reading XORs
 * again to restore the value, and a missing key reads as 0.
 */
using UnityEngine;

public class SavePlayerData : MonoBehaviour
{
  private static int saveMask = 9944321;

  public static void SetInt( string id, int val )
  {
    PlayerPrefs.SetInt( GRHash.GetHash( id ), val ^ saveMask );
  }

  public static int GetInt( string id )
  {
    string goodHash = GRHash.GetHash( id );
    if( PlayerPrefs.HasKey( goodHash ) )
      return ( PlayerPrefs.GetInt( goodHash ) ^ saveMask );
    else
      return 0;
  }

  /// <summary>
  /// Strings use the plain id as the key and are stored unmasked.
  /// </summary>
  public static void SetString( string id, string val )
  {
    PlayerPrefs.SetString( id, val );
  }

  public static string GetString( string id )
  {
    return PlayerPrefs.GetString( id );
  }
}
