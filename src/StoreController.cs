/*
 * Runs the air-strike store. Buy requests show a please-wait overlay and start a purchase through
 * IABAndroid. The success and failure events, subscribed in Start and removed in OnDestroy, clear
 * that overlay again. A successful purchase adds the pack size to the air-strike count saved under
 * the key "air" and refreshes the on-screen count.
 */
using UnityEngine;
using moon.telvalio;

public class StoreController : MonoBehaviour
{
  public static StoreController instance;
  public GameObject pleaseWaitBackground;
  public SpriteText airStrikeRemaining;
  public GameObject storeButton;
  private bool pressEnabled = true;

  void Awake()
  {
    if( !instance )
    {
      instance = this;
    }
    pleaseWaitBackground.SetActiveRecursively( false );
  }

  void Start()
  {
    IABAndroid.purchaseSucceededEvent += PurchaseSucceeded;
    IABAndroid.purchaseFailedEvent += PurchaseFailed;
  }

  void OnDestroy()
  {
    IABAndroid.purchaseSucceededEvent -= PurchaseSucceeded;
    IABAndroid.purchaseFailedEvent -= PurchaseFailed;
  }

  private void PurchaseSucceeded( string productId )
  {
    // A product id that matches no known pack adds 0 but still refreshes the display and clears
    // the overlay.
    int pack = 0;
    if( productId == Prefs.IAP_5AIRSTRIKES )
      pack = 5;
    else if( productId == Prefs.IAP_10AIRSTRIKES )
      pack = 10;
    else if( productId == Prefs.IAP_50AIRSTRIKES )
      pack = 50;
    else if( productId == Prefs.IAP_100AIRSTRIKES )
      pack = 100;

    SetAirStrikeCount( AirStrikeCount() + pack );
    UpdateStrikeCount();
    EnableButtons();
  }

  private void PurchaseFailed( string productId )
  {
    EnableButtons();
  }

  public void ShowPanel()
  {
    pleaseWaitBackground.SetActiveRecursively( false );
  }

  public void DisableIAP()
  {
    if( storeButton )
    {
      Destroy( storeButton );
    }
  }

  public void Buy5AirStrikes()
  {
    SoundManager.PlaySoundFX( MainMenu.instance.buttonPressSound );
    // The overlay stays up until a purchase event calls EnableButtons.
    pleaseWaitBackground.SetActiveRecursively( true );

    pressEnabled = false;
    IABAndroid.purchaseProduct( "stupidzombies.5airstrikes3" );
  }

  public void Buy10AirStrikes()
  {
    SoundManager.PlaySoundFX( MainMenu.instance.buttonPressSound );
    pleaseWaitBackground.SetActiveRecursively( true );
    pressEnabled = false;
    IABAndroid.purchaseProduct( "stupidzombies.10airstrikes2" );
  }

  public void Buy50AirStrikes()
  {
    SoundManager.PlaySoundFX( MainMenu.instance.buttonPressSound );
    pleaseWaitBackground.SetActiveRecursively( true );
    pressEnabled = false;
    IABAndroid.purchaseProduct( "stupidzombies.50airstrikes3" );
  }

  public void Buy100AirStrikes()
  {
    SoundManager.PlaySoundFX( MainMenu.instance.buttonPressSound );
    pleaseWaitBackground.SetActiveRecursively( true );
    pressEnabled = false;
    IABAndroid.purchaseProduct( "stupidzombies.100airstrikes2" );
  }

  public void ShowOffers()
  {
    SoundManager.PlaySoundFX( MainMenu.instance.buttonPressSound );
    // The ad is hidden before the offers screen opens.
    AdController.HideAd();
    TapjoyAndroid.showOffers();
  }

  public void EnableButtons()
  {
    pressEnabled = true;
    pleaseWaitBackground.SetActiveRecursively( false );
  }

  /// <summary>
  /// The first read with no saved entry creates one holding 1 and saves it, so a new player starts
  /// with one air strike.
  /// </summary>
  public static int AirStrikeCount()
  {
    GRSavableInt airStrikeCount = GRSavableInt.Get( "air" );
    if( airStrikeCount == null )
    {
      airStrikeCount = new GRSavableInt();
      airStrikeCount.Value = 1;
      airStrikeCount.Save( "air" );
    }
    return airStrikeCount.Value;
  }

  /// <summary>
  /// Overwrites the saved count rather than adding to it; callers add to AirStrikeCount themselves.
  /// </summary>
  public static void SetAirStrikeCount( int newCount )
  {
    GRSavableInt airStrikeCount = GRSavableInt.Get( "air" );
    if( airStrikeCount == null )
    {
      airStrikeCount = new GRSavableInt();
    }

    airStrikeCount.Value = newCount;
    airStrikeCount.Save( "air" );
  }

  /// <summary>
  /// Does nothing when no StoreController has woken.
  /// </summary>
  public static void UpdateStrikeCount()
  {
    if( instance != null )
      instance.airStrikeRemaining.Text = string.Empty + AirStrikeCount();
  }
}
