/*
 * Stand-ins for the Android plugins: Mobclix ads, Flurry analytics, Tapjoy offers and the
 * OpenFeint facade (it initialises; nobody is ever logged in). Each call prints what it does.
 */
using System;

/// <summary>
/// Each call only prints a line; getScreenDensity gives a fixed 1 and isUserLoggedIn a fixed false,
/// where the Android plugins ask the device and the service.
/// </summary>
public enum MobclixAndroidAd
{
    SMALL
}

public static class MobclixAndroid
{
    public static float getScreenDensity()
    {
        return 1f;
    }

    public static void createBanner(MobclixAndroidAd size, float x, float y)
    {
        Console.WriteLine("ads: banner " + size + " created at " + x + ", " + y);
    }

    public static void hideBanner(bool hide)
    {
        Console.WriteLine(hide ? "ads: banner hidden" : "ads: banner shown");
    }
}

public static class FlurryAndroid
{
    public static void onStartSession(string apiKey)
    {
        Console.WriteLine("analytics: session started");
    }

    public static void onEndSession()
    {
        Console.WriteLine("analytics: session ended");
    }
}

public static class TapjoyAndroid
{
    public static void showOffers()
    {
        Console.WriteLine("offers: offer wall opened");
    }

    public static void getTapPoints()
    {
        Console.WriteLine("offers: tap points refreshed");
    }
}

public class OpenFeintFacade
{
    private bool initialized;

    public bool isUserLoggedIn()
    {
        return false;
    }

    public bool isInitialized()
    {
        return initialized;
    }

    public void Init(string name, string key, string secret, string id, int flags)
    {
        initialized = true;
        Console.WriteLine("OpenFeint: initialised");
    }

    public void SubmitScore(string leaderboard, int score)
    {
        Console.WriteLine("OpenFeint: score " + score + " to " + leaderboard);
    }

    public void OpenDashboard()
    {
        Console.WriteLine("OpenFeint: dashboard opened");
    }
}
