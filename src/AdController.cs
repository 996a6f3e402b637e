/*
 * Keeps one ad controller across scene loads. It creates the Mobclix banner once, and any code can
 * show or hide it through static calls.
 */
using UnityEngine;

public class AdController : MonoBehaviour
{
    private static AdController instance;

    public static bool isLandscape = true;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            InitAds();
            DontDestroyOnLoad(this);
        }
        else
        {
            // A copy from a later scene is removed at once, so the banner is never created twice.
            DestroyImmediate(gameObject);
        }
    }

    private static void InitAds()
    {
        float density = MobclixAndroid.getScreenDensity();
        // x is half the screen width minus 160 × density, which centres a banner 320 × density
        // wide.
        MobclixAndroid.createBanner(MobclixAndroidAd.SMALL, (Screen.width / 2) - (160 * density), Screen.height - (50 * density));
    }

    public static void ShowAd()
    {
        MobclixAndroid.hideBanner(false);
    }

    public static void HideAd()
    {
        MobclixAndroid.hideBanner(true);
    }
}
