/*
 * Removes this button at start when OpenFeintController reports OpenFeint disabled.
 */
using UnityEngine;

public class OpenFeintButton : MonoBehaviour
{
    void Start()
    {
        if (!OpenFeintController.OpenFeintEnabled())
        {
            Destroy(gameObject);
        }
    }
}
