/*
 * Snaps the rotor to its parent's origin when the windmill wakes.
 */
using UnityEngine;

public class Windmill : MonoBehaviour
{
    public GameObject rotor;

    private void Awake()
    {
        rotor.transform.localPosition = Vector3.zero;
    }
}
