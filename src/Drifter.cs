/*
 * Gives the body a random start velocity in the x-y plane and a random spin about z, each centred
 * on zero.
 */
using UnityEngine;

public class Drifter : MonoBehaviour
{
    public float initVelocityRange = 10;
    public float initAngularVelocityRange = 5;

    void Start()
    {
        // Each part lies within ±range/2, so the default 10 gives -5 to 5.
        rigidbody.velocity = new Vector3(Random.Range(-initVelocityRange * 0.5f, initVelocityRange * 0.5f),
            Random.Range(-initVelocityRange * 0.5f, initVelocityRange * 0.5f), 0);

        rigidbody.angularVelocity = new Vector3(0, 0, Random.Range(-initAngularVelocityRange * 0.5f, initAngularVelocityRange * 0.5f));
    }

    void Update()
    {
    }
}
