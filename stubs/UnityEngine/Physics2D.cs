// A stand-in for the Unity engine: 2D physics with axis-aligned boxes only, rotation and scale
// ignored.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 linearVelocity;
        public float gravityScale = 1f;
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1f, 1f);

        internal Vector2 min => (Vector2)transform.position + offset - size * 0.5f;
        internal Vector2 max => (Vector2)transform.position + offset + size * 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // Boxes closer than this touch; deeper than this they overlap.
        const float Skin = 0.001f;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => Within(point, radius, layerMask).FirstOrDefault();

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            // Direction and distance are ignored: this returns the colliders within the circle at
            // the origin, whereas Unity sweeps the circle along the direction for that distance.
            return Within(origin, radius, layerMask).Select(c => new RaycastHit2D { collider = c }).ToArray();
        }

        static IEnumerable<Collider2D> Within(Vector2 point, float radius, int layerMask)
        {
            return Engine.Components<Collider2D>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0
                && Vector2.Distance(point, new Vector2(Math.Clamp(point.x, c.min.x, c.max.x), Math.Clamp(point.y, c.min.y, c.max.y))) <= radius);
        }

        // Bodies fall and move one axis at a time, y first so that a body grown into the ground
        // stands on it, and stop at solid colliders; then contacts that begin or end send their
        // messages.
        internal static void Simulate()
        {
            List<Collider2D> colliders = Engine.Components<Collider2D>();
            foreach (Rigidbody2D body in Engine.Components<Rigidbody2D>())
            {
                body.linearVelocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                Collider2D own = body.GetComponent<Collider2D>();
                for (int axis = 1; axis >= 0; axis--)
                {
                    Vector2 step = new Vector2(0f, 0f);
                    step[axis] = body.linearVelocity[axis] * Time.deltaTime;
                    body.transform.position += (Vector3)step;
                    foreach (Collider2D solid in colliders)
                    {
                        // Only colliders without a Rigidbody2D stop a body here, so two bodies
                        // pass through each other, whereas Unity's dynamic bodies collide.
                        if (own && !solid.isTrigger && !solid.GetComponent<Rigidbody2D>() && Overlap(own, solid, -Skin))
                        {
                            Vector2 back = new Vector2(0f, 0f);
                            back[axis] = step[axis] > 0f ? solid.min[axis] - own.max[axis] : solid.max[axis] - own.min[axis];
                            body.transform.position += (Vector3)back;
                            body.linearVelocity[axis] = 0f;
                        }
                    }
                }
            }

            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()) && Overlap(a, b, Skin))
                        touching.Add((a, b));
                }
            }
            foreach (var (a, b) in touching.Except(contacts).ToList())
                Contact(a, b, true);
            foreach (var (a, b) in contacts.Except(touching).ToList())
                Contact(a, b, false);
            contacts = touching;
        }

        static bool Overlap(Collider2D a, Collider2D b, float skin)
        {
            return a.min.x < b.max.x + skin && b.min.x < a.max.x + skin && a.min.y < b.max.y + skin && b.min.y < a.max.y + skin;
        }

        static void Contact(Collider2D a, Collider2D b, bool begins)
        {
            if (a.isTrigger || b.isTrigger)
            {
                string message = begins ? "OnTriggerEnter2D" : "OnTriggerExit2D";
                Engine.Send(a.gameObject, message, b);
                Engine.Send(b.gameObject, message, a);
            }
            else if (begins)
            {
                // Ending solid contacts send nothing and no Stay messages are sent, whereas Unity
                // also sends OnCollisionExit2D and the Stay messages.
                Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
            }
        }
    }
}
