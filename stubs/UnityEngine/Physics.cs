// Stand-in for the Unity engine: 2D physics with box colliders only. Bodies fall and take forces,
// are pushed out of static solids, and colliders that meet get trigger and collision messages.
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1;
        public float mass = 1;
        internal Vector2 force;

        /// <summary>Applied over the next physics step.</summary>
        public void AddForce(Vector2 force) => this.force = this.force + force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>The first Rigidbody2D on this object or a parent.</summary>
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>The box around the transform's position, scaled by lossyScale.</summary>
        internal (Vector2 min, Vector2 max) Box
        {
            get
            {
                Vector2 center = transform.position, scale = transform.lossyScale;
                var half = new Vector2(Mathf.Abs(size.x * scale.x) / 2, Mathf.Abs(size.y * scale.y) / 2);
                return (center + half * -1, center + half);
            }
        }
    }

    public class Collision2D
    {
        /// <summary>The other object.</summary>
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit2D
    {
        /// <summary>Null when nothing is hit.</summary>
        public Collider2D collider;
        public float distance;
    }

    public static class Physics2D
    {
        const float Touch = 1e-3f;
        internal static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new();

        static List<BoxCollider2D> Colliders() => Engine.Objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();

        /// <summary>The nearest solid collider along the ray; triggers and colliders holding the origin are skipped.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            var hit = new RaycastHit2D();
            float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y);
            foreach (var c in Colliders().Where(c => !c.isTrigger))
            {
                var (min, max) = c.Box;
                // Unity, with Physics2D.queriesStartInColliders at its default of true, reports a
                // collider holding the origin at distance 0.
                if (origin.x >= min.x && origin.x <= max.x && origin.y >= min.y && origin.y <= max.y)
                    continue;
                float near = 0, far = float.MaxValue;
                if (Slab(origin.x, direction.x / length, min.x, max.x, ref near, ref far)
                    && Slab(origin.y, direction.y / length, min.y, max.y, ref near, ref far)
                    && (hit.collider == null || near < hit.distance))
                    hit = new RaycastHit2D { collider = c, distance = near };
            }
            return hit;
        }

        static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
        {
            if (direction == 0)
                return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }

        /// <summary>Skipped while time is stopped.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            if (dt == 0)
                return;
            var colliders = Colliders();
            // Only colliders with no Rigidbody2D act as solids, so two bodies pass through each
            // other; Unity's solver also separates bodies from one another.
            var walls = colliders.Where(c => !c.isTrigger && c.attachedRigidbody == null).ToList();
            foreach (var body in Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                body.velocity = body.velocity + (new Vector2(0, -9.81f) * body.gravityScale + body.force * (1 / body.mass)) * dt;
                body.force = Vector2.zero;
                body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
                foreach (var box in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body))
                    foreach (var wall in walls)
                        PushOut(body, box, wall);
            }
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].attachedRigidbody != colliders[j].attachedRigidbody && Meet(colliders[i], colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!contacts.Contains((a, b)))
                {
                    if (trigger)
                        Tell(a, b, "OnTriggerEnter2D");
                    else
                    {
                        // Only the enter message is sent for solid contacts; Unity also sends
                        // OnCollisionStay2D and OnCollisionExit2D.
                        Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
                if (trigger)
                    Tell(a, b, "OnTriggerStay2D");
            }
            foreach (var (a, b) in contacts)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger))
                    Tell(a, b, "OnTriggerExit2D");
            contacts = now;
        }

        static void Tell(BoxCollider2D a, BoxCollider2D b, string message)
        {
            Engine.Send(a.gameObject, message, b);
            Engine.Send(b.gameObject, message, a);
        }

        /// <summary>Overlapping or touching.</summary>
        static bool Meet(BoxCollider2D a, BoxCollider2D b)
        {
            var (a0, a1) = a.Box;
            var (b0, b1) = b.Box;
            return a0.x <= b1.x + Touch && b0.x <= a1.x + Touch && a0.y <= b1.y + Touch && b0.y <= a1.y + Touch;
        }

        /// <summary>Along the axis of least overlap; that velocity component is zeroed.</summary>
        static void PushOut(Rigidbody2D body, BoxCollider2D box, BoxCollider2D wall)
        {
            var (a0, a1) = box.Box;
            var (b0, b1) = wall.Box;
            float overlapX = Math.Min(a1.x, b1.x) - Math.Max(a0.x, b0.x), overlapY = Math.Min(a1.y, b1.y) - Math.Max(a0.y, b0.y);
            if (overlapX <= 0 || overlapY <= 0)
                return;
            var p = body.transform.position;
            if (overlapX < overlapY)
            {
                p.x += a0.x + a1.x < b0.x + b1.x ? -overlapX : overlapX;
                body.velocity.x = 0;
            }
            else
            {
                p.y += a0.y + a1.y < b0.y + b1.y ? -overlapY : overlapY;
                body.velocity.y = 0;
            }
            body.transform.position = p;
        }
    }
}
