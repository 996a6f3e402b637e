/*
 * Holds prefab references set in the inspector; this class has no behaviour.
 */
using UnityEngine;

public class PrefabPreloads : MonoBehaviour
{
	public GameObject[] preloads;
}
