/*
 * Stand-in for Unity's physics: plain bodies without gravity (mass 1, forces change the velocity
 * at once by force x fixedDeltaTime), axis-aligned box colliders in the x-y plane, trigger and
 * collision enter with the velocity reflected on the axis of least overlap, a layer collision
 * matrix, OverlapSphere and Raycast along the ray's direction.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float mass = 1;

        public void AddForce(Vector3 force)
        {
            velocity += force * Time.fixedDeltaTime / mass;
        }

        /// <summary>
        /// The position is ignored and no torque results, unlike Unity, which spins the body when
        /// the force is off its centre of mass.
        /// </summary>
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            AddForce(force);
        }

        /// <summary>
        /// Divides by mass alone, where Unity scales torque by the body's inertia tensor.
        /// </summary>
        public void AddTorque(Vector3 torque)
        {
            angularVelocity += torque * Time.fixedDeltaTime / mass;
        }

        public void AddExplosionForce(float power, Vector3 centre, float radius)
        {
            AddExplosionForce(power, centre, radius, 0);
        }

        // The centre is lowered by upwardsModifier, so the push also lifts.
        public void AddExplosionForce(float power, Vector3 centre, float radius, float upwardsModifier)
        {
            centre.y -= upwardsModifier;
            Vector3 away = transform.position - centre;
            away.z = 0;
            float distance = away.magnitude;
            if (distance < radius)
            {
                AddForce(away.normalized * power * (1 - distance / radius));
            }
        }

        public void Sleep()
        {
            velocity = Vector3.zero;
            angularVelocity = Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public Vector3 size = Vector3.one;
        public bool isTrigger;
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.gameObject.rigidbody)
                    {
                        return t.gameObject.rigidbody;
                    }
                }
                return null;
            }
        }

        internal Vector3 Extent(int axis)
        {
            Vector3 c = transform.position;
            float half = (axis == 0 ? size.x : size.y) / 2;
            float mid = axis == 0 ? c.x : c.y;
            return new Vector3(mid - half, mid + half);
        }

        public Vector3 ClosestPointOnBounds(Vector3 point)
        {
            Vector3 ex = Extent(0);
            Vector3 ey = Extent(1);
            return new Vector3(Mathf.Clamp(point.x, ex.x, ex.y), Mathf.Clamp(point.y, ey.x, ey.y), transform.position.z);
        }
    }

    public class HingeJoint : Component
    {
    }

    public class Collision
    {
        public Collider collider;

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }

        public Transform transform
        {
            get { return collider.transform; }
        }

        public Rigidbody rigidbody
        {
            get { return collider.attachedRigidbody; }
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform
        {
            get { return collider.transform; }
        }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        private static bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        private static List<Collider> Live()
        {
            List<Collider> live = new List<Collider>();
            foreach (GameObject go in Engine.Active())
            {
                Collider c = go.collider;
                if (c && c.enabled)
                {
                    live.Add(c);
                }
            }
            return live;
        }

        private static float Overlap(Collider a, Collider b, int axis)
        {
            Vector3 ea = a.Extent(axis);
            Vector3 eb = b.Extent(axis);
            return Math.Min(ea.y, eb.y) - Math.Max(ea.x, eb.x);
        }

        private static bool Moving(Collider c)
        {
            Rigidbody body = c.attachedRigidbody;
            return body && !body.isKinematic;
        }

        internal static void Step()
        {
            foreach (GameObject go in Engine.Active())
            {
                Rigidbody body = go.rigidbody;
                if (body && !body.isKinematic)
                {
                    go.transform.position += body.velocity * Time.fixedDeltaTime;
                }
            }
            List<Collider> live = Live();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i];
                    Collider b = live[j];
                    float ox = Overlap(a, b, 0);
                    float oy = Overlap(a, b, 1);
                    // Skips every pair under the same root, where Unity skips only colliders that
                    // share one rigidbody. A pair needs a non-kinematic body here, so a kinematic
                    // trigger never fires against a static collider, which it does in Unity. Only
                    // enter messages are sent, with no stay or exit.
                    if (ox <= 0 || oy <= 0 || ignored[a.gameObject.layer, b.gameObject.layer]
                        || a.transform.root == b.transform.root || !(Moving(a) || Moving(b)))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                    {
                        Enter(a, b, ox < oy ? 0 : 1);
                    }
                }
            }
            touching = now;
        }

        private static void Enter(Collider a, Collider b, int axis)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendTo(a.gameObject, "OnTriggerEnter", b);
                Engine.SendTo(b.gameObject, "OnTriggerEnter", a);
                return;
            }
            Reflect(a, b, axis);
            Reflect(b, a, axis);
            Engine.SendTo(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
            Engine.SendTo(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
        }

        // Turns the body's velocity on the axis away from the other collider.
        private static void Reflect(Collider self, Collider other, int axis)
        {
            if (!Moving(self))
            {
                return;
            }
            Rigidbody body = self.attachedRigidbody;
            Vector3 v = body.velocity;
            Vector3 d = self.transform.position - other.transform.position;
            if (axis == 0)
            {
                v.x = Math.Abs(v.x) * (d.x < 0 ? -1 : 1);
            }
            else
            {
                v.y = Math.Abs(v.y) * (d.y < 0 ? -1 : 1);
            }
            body.velocity = v;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, -1);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            List<Collider> found = new List<Collider>();
            foreach (Collider c in Live())
            {
                Vector3 closest = c.ClosestPointOnBounds(position);
                closest.z = position.z;
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Vector3.Distance(closest, position) <= radius)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit { distance = float.MaxValue };
            foreach (Collider c in Live())
            {
                Vector3 ex = c.Extent(0);
                Vector3 ey = c.Extent(1);
                // The hit distance is the z gap to the collider's centre, not the length travelled
                // along the ray, and the point is found by scaling the direction by that gap,
                // unlike Unity's true ray distance.
                float along = c.transform.position.z - ray.origin.z;
                Vector3 p = ray.origin + ray.direction * along;
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && along >= 0 && along <= distance && along < hit.distance
                    && p.x >= ex.x && p.x <= ex.y && p.y >= ey.x && p.y <= ey.y)
                {
                    hit = new RaycastHit { collider = c, point = p, distance = along };
                }
            }
            return hit.collider != null;
        }
    }
}
