// Stand-in for the Unity engine (not the engine itself): a small 2D physics step with box colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public bool simulated = true;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        internal virtual Vector2 Size => Vector2.zero;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only "Default" gives a layer here, and every other name gives -1. Unity looks names up
        /// in the project's layer settings.
        /// </summary>
        public static int NameToLayer(string layerName) => layerName == "Default" ? 0 : -1;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>
        /// Only each collider's transform position is tested against the circle, unlike Unity,
        /// which tests the collider's shape.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Engine.Running.OfType<Collider2D>()
                .Where(c => Vector2.Distance(c.transform.position, point) <= radius && (layerMask & 1 << c.gameObject.layer) != 0)
                .ToArray();

        /// <summary>Moves each simulated body, then tells both objects of each pair of boxes that newly overlap.</summary>
        internal static void Step()
        {
            float dt = Time.fixedDeltaTime;
            foreach (Rigidbody2D body in Engine.Running.OfType<Rigidbody2D>().Where(b => b.simulated))
            {
                body.velocity += gravity * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }
            List<Collider2D> colliders = Engine.Running.OfType<Collider2D>().ToList();
            bool[] simulated = colliders.Select(c => c.GetComponent<Rigidbody2D>() is Rigidbody2D body && body.simulated).ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int a = 0; a < colliders.Count; a++)
                for (int b = a + 1; b < colliders.Count; b++)
                {
                    Collider2D one = colliders[a], two = colliders[b];
                    Vector2 gap = one.transform.position - two.transform.position;
                    Vector2 reach = (one.Size + two.Size) / 2;
                    if ((simulated[a] || simulated[b]) && System.Math.Abs(gap.x) < reach.x && System.Math.Abs(gap.y) < reach.y)
                        now.Add((one, two));
                }
            foreach ((Collider2D one, Collider2D two) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                if (one.isTrigger || two.isTrigger)
                {
                    one.gameObject.SendMessage("OnTriggerEnter2D", two);
                    two.gameObject.SendMessage("OnTriggerEnter2D", one);
                }
                else
                {
                    one.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = two.gameObject });
                    two.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = one.gameObject });
                }
            }
            // Bodies that touch are never pushed apart, and no stay or exit messages are sent.
            // Unity resolves contacts and sends both.
            touching = now;
        }
    }
}
