/*
 * Empty component; it adds no behaviour of its own.
 */
using UnityEngine;

public class SetStartScreenResolution : MonoBehaviour {
}
