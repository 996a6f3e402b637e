/*
 * Deactivates its object and all children as soon as it wakes.
 */
using UnityEngine;

public class DeactivateOnAwake : MonoBehaviour
{
    void Awake()
    {
        gameObject.SetActiveRecursively(false);
    }
}
