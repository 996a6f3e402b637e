/*
 * Keeps one persistent object that starts a Flurry session on first load and ends it on quit;
 * later copies destroy themselves.
 */
using UnityEngine;

public class FlurryLoad : MonoBehaviour
{
    private static FlurryLoad instance;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY");
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void OnApplicationQuit()
    {
        FlurryAndroid.onEndSession();
    }
}
