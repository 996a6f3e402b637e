using UnityEngine;

public class Windmill : MonoBehaviour
{
    public GameObject rotor;

    private void Awake()
    {
        rotor.transform.position = Vector3.zero;
    }
}
