/*
 * Treats screens of at most 153600 pixels (width × height) as small.
 */
using UnityEngine;

public class App : MonoBehaviour
{
    public static bool IsSmallScreen()
    {
        return (Screen.width * Screen.height <= 153600);
    }
}
