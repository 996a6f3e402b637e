/*
 * A persistent singleton that creates the OpenFeint facade in Start and guards every call through
 * it. Calls do nothing in the editor or when OpenFeintEnabled is false. Score submits also need a
 * logged-in user. The static methods use the facade built in Start, so they must run after it.
 */
using UnityEngine;

public class OpenFeintController : MonoBehaviour
{
    private const string appName = "Stupid Zombies";
    private const string key = "YOUR_OPENFEINT_PRODUCT_KEY";
    private const string secret = "YOUR_OPENFEINT_PRODUCT_SECRET";
    private const string id = "YOUR_OPENFEINT_APP_ID";
    private static OpenFeintFacade openFeint;

    private static OpenFeintController instance;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        if (OpenFeintEnabled())
        {
            openFeint = new OpenFeintFacade();
            Init();
        }
    }

    public static void Init()
    {
        if (!Application.isEditor && OpenFeintEnabled())
        {
            // Init goes ahead only while no user is logged in and the facade is not yet
            // initialised, so repeat calls do nothing.
            if (!openFeint.isUserLoggedIn() && !openFeint.isInitialized())
            {
                try
                {
                    openFeint.Init(appName, key, secret, id, 0);
                }
                catch
                {
                    // A failed Init is only logged, and ReportScore will still skip while no user
                    // is logged in.
                    Debug.Log("XXX OpenFeint Error");
                }
            }
        }
    }

    public static void ReportScore(int score, string leaderboard)
    {
        if (!Application.isEditor && OpenFeintEnabled() && openFeint.isUserLoggedIn())
        {
            openFeint.SubmitScore(leaderboard, score);
        }
    }

    public static void ViewDashboard()
    {
        if (!Application.isEditor && OpenFeintEnabled())
        {
            openFeint.OpenDashboard();
        }
    }

    public static bool OpenFeintEnabled()
    {
        // This always returns true, so the guards above depend only on the editor check and login
        // state.
        return true;
    }
}
