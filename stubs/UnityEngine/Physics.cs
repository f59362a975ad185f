// Stand-in for Unity's engine: 2D circle physics for overlaps, rays and triggers, and a 3D
// Rigidbody that only spins. There are no solid collisions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        Vector2? _move;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        /// <summary>Takes effect at the next physics step.</summary>
        public void MovePosition(Vector2 position) { _move = position; }

        internal void Step()
        {
            if (_move.HasValue) position = _move.Value;
            _move = null;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        /// <summary>
        /// The offset is added in world units, not scaled or rotated by the transform as Unity
        /// does.
        /// </summary>
        internal Vector2 center { get { return (Vector2)transform.position + offset; } }
        internal virtual float worldRadius { get { return 0; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// Only the x scale counts here; Unity scales a circle by the larger of the absolute x and
        /// y scales.
        /// </summary>
        internal override float worldRadius { get { return radius * System.MathF.Abs(transform.lossyScale.x); } }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> _touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            return Engine.components.OfType<Collider2D>().Where(c => c.isActiveAndEnabled).ToList();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders().Where(c => Vector2.Distance(c.center, point) <= c.worldRadius + radius).ToArray();
        }

        /// <summary>Hits sorted by distance; a collider that holds the origin is hit at 0.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
        {
            direction = direction.normalized;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders())
            {
                Vector2 toCenter = c.center - origin;
                float along = toCenter.x * direction.x + toCenter.y * direction.y;
                float r = c.worldRadius, d = toCenter.magnitude;
                bool inside = d <= r;
                float side2 = d * d - along * along;
                float hit = inside ? 0 : along - System.MathF.Sqrt(System.MathF.Max(0, r * r - side2));
                if (inside || along > 0 && side2 <= r * r && hit <= distance)
                {
                    hits.Add(new RaycastHit2D { collider = c, distance = hit });
                }
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        /// <summary>Moves the bodies, then sends the trigger messages of pairs that start or stop touching.</summary>
        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.components.OfType<Rigidbody2D>().ToList()) body.Step();
            foreach (Rigidbody body in Engine.components.OfType<Rigidbody>().ToList()) body.Step();

            List<Collider2D> colliders = Colliders();
            Vector2[] centers = colliders.Select(c => c.center).ToArray();
            float[] radii = colliders.Select(c => c.worldRadius).ToArray();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            // Sweeps along the axis of the wider spread, so that only colliders whose spans overlap
            // on it are compared.
            bool alongY = centers.Length > 0 && centers.Max(c => c.y) - centers.Min(c => c.y) > centers.Max(c => c.x) - centers.Min(c => c.x);
            float[] low = centers.Select((c, i) => (alongY ? c.y : c.x) - radii[i]).ToArray();
            int[] order = Enumerable.Range(0, colliders.Count).OrderBy(i => low[i]).ToArray();
            for (int oi = 0; oi < order.Length; oi++)
            {
                int i = order[oi];
                for (int oj = oi + 1; oj < order.Length && low[order[oj]] < low[i] + 2 * radii[i]; oj++)
                {
                    int j = order[oj];
                    Collider2D a = colliders[System.Math.Min(i, j)], b = colliders[System.Math.Max(i, j)];
                    // Unlike Unity, no Rigidbody2D is needed on either object for trigger
                    // messages.
                    if ((a.isTrigger || b.isTrigger) && (object)a.gameObject != b.gameObject
                        && Vector2.Distance(centers[i], centers[j]) < radii[i] + radii[j])
                    {
                        touching.Add((a, b));
                    }
                }
            }
            // Only enter and exit are sent; Unity also sends OnTriggerStay2D on each step that a
            // pair keeps touching.
            foreach (var pair in touching.Where(p => !_touching.Contains(p)).ToList()) Message(pair, "OnTriggerEnter2D");
            foreach (var pair in _touching.Where(p => !touching.Contains(p)).ToList()) Message(pair, "OnTriggerExit2D");
            _touching = touching;
        }

        static void Message((Collider2D a, Collider2D b) pair, string message)
        {
            if (pair.a == null || pair.b == null) return;
            foreach (MonoBehaviour m in pair.a.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(m, message, pair.b);
            foreach (MonoBehaviour m in pair.b.gameObject.GetComponents<MonoBehaviour>()) Engine.Send(m, message, pair.a);
        }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>A 3D body that only spins: torque, angular velocity and its limit.</summary>
    public class Rigidbody : Component
    {
        public float maxAngularVelocity = 7;
        public Vector3 angularVelocity;
        Vector3 _acceleration;

        public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
        {
            // The mode is ignored and the torque acts as angular acceleration with no inertia,
            // whereas Unity's default Force mode divides by the body's inertia. There is also no
            // angular drag.
            _acceleration += transform.rotation * torque;
        }

        internal void Step()
        {
            angularVelocity += _acceleration * Time.fixedDeltaTime;
            _acceleration = Vector3.zero;
            if (angularVelocity.magnitude > maxAngularVelocity)
            {
                angularVelocity = angularVelocity.normalized * maxAngularVelocity;
            }
            float degrees = angularVelocity.magnitude * Time.fixedDeltaTime * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(degrees, angularVelocity) * transform.rotation;
        }
    }
}
