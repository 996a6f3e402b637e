/*
 * Exposes the first instance to wake through a static field for other scripts.
 */
using UnityEngine;

public class BulletStartPos : MonoBehaviour
{
    public static BulletStartPos instance;

    void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }
}
