/*
 * Holds a showOnLocked flag, which is false unless set in the Inspector.
 */
using UnityEngine;

public class FreeVersionChapter3Lock : MonoBehaviour
{
    public bool showOnLocked = false;

    void OnEnable()
    {
    }
}
