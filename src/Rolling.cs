/*
 * Drives a rolling body on each physics step, but only while the Prop fetched in Start reports
 * activeProp.
 */
using UnityEngine;

public class Rolling : MonoBehaviour
{
    public float moveForce;
    public float gravity;
    public Prop prop;

    void Start()
    {
        prop = GetComponent(typeof(Prop)) as Prop;
    }

    void FixedUpdate()
    {
        if (prop.activeProp)
        {
            rigidbody.AddForce(gravity * Vector3.down * Time.fixedDeltaTime);
            // Torque is divided by |velocity.x| + 0.1, so at rest it is 10 × moveForce × dt, and
            // it fades as the body speeds up.
            rigidbody.AddTorque(new Vector3(0, 0, moveForce * Time.fixedDeltaTime / (Mathf.Abs(rigidbody.velocity.x) + 0.1f)));
        }
    }

    void Update()
    {
    }
}
