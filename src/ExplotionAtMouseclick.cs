/*
 * On each left click, pushes every rigidbody gathered at Start away from the clicked world point.
 */
using UnityEngine;

public class ExplotionAtMouseclick : MonoBehaviour
{
    private Rigidbody[] rigidbodies;
    public float force;
    public float radius;

    void Start()
    {
        // The list is collected once, so rigidbodies created later are not pushed.
        rigidbodies = FindObjectsOfType(typeof(Rigidbody)) as Rigidbody[];
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos = Input.mousePosition;
            // ScreenToWorldPoint needs a depth, and 1 puts the point one unit in front of the main
            // camera.
            mousePos.z = 1.0f;
            Vector3 mouseClickPos = Camera.main.ScreenToWorldPoint(mousePos);

            foreach (Rigidbody rigidbody in rigidbodies)
            {
                rigidbody.AddExplosionForce(force, mouseClickPos, radius);
            }
        }
    }
}
