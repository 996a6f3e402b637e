/*
 * Static game center calls report no service and no authenticated player. AuthenticateLocalPlayer
 * only clears isFirstStart, and the score and leaderboard calls do nothing. Any instance in a
 * scene destroys itself on Awake.
 */
using UnityEngine;

public class GRGameCenter : MonoBehaviour
{
    public static bool isFirstStart = false;
    private static GRGameCenter grGameCenter = null;

    void Awake()
    {
        DestroyImmediate(gameObject);
    }

    public static bool IsGameCenterAvailable()
    {
        return false;
    }

    public static void AuthenticateLocalPlayer()
    {
        isFirstStart = false;
    }

    public static bool IsPlayerAuthenticated()
    {
        return false;
    }

    public static string PlayerIdentifier()
    {
        return string.Empty;
    }

    public static void ReportScore(int score, string categoryId)
    {
    }

    public static void ShowLeaderboard()
    {
    }
}
