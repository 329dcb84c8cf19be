// A plain stand-in for the Unity engine's 2D physics: axis-aligned boxes, bodies that fall and
// land, contacts and rays. Not a physics engine: landing is the only collision response.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        Vector2? target;

        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public void MovePosition(Vector2 position) => target = position;

        // Mass 1: an impulse is a change of velocity.
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;

        internal void Step()
        {
            if (target is Vector2 moved)
            {
                position = moved;
                target = null;
                return;
            }
            // A kinematic body here ignores its velocity and moves only through MovePosition,
            // while Unity moves a kinematic 2D body by its velocity.
            if (isKinematic) return;
            var box = GetComponent<BoxCollider2D>();
            float bottom = box.bounds.min.y;
            velocity += Physics2D.gravity * Time.fixedDeltaTime;
            position += velocity * Time.fixedDeltaTime;
            var now = box.bounds;
            // Lands on the highest solid box whose top its bottom crossed while falling.
            var tops = SceneManager.All<BoxCollider2D>()
                .Where(b => b.gameObject != gameObject && !b.isTrigger)
                .Select(b => b.bounds)
                .Where(b => b.min.x < now.max.x && b.max.x > now.min.x && b.max.y <= bottom + Physics2D.skin && b.max.y > now.min.y)
                .Select(b => b.max.y).ToList();
            if (velocity.y < 0 && tops.Count > 0)
            {
                position += new Vector2(0, tops.Max() - now.min.y);
                velocity = new Vector2(velocity.x, 0);
            }
        }
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger { get; set; }
        public abstract Bounds bounds { get; }
    }

    // Centred on its object's position.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = new Vector2(1, 1);

        public override Bounds bounds => new Bounds
        {
            min = new Vector3(transform.position.x - size.x / 2, transform.position.y - size.y / 2, 0),
            size = size
        };
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) => collider = other;

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public struct LayerMask
    {
        /// <summary>
        /// Ground is 1 and Obstacle 2 here, where Unity's layers 1 and 2 are its built-in
        /// TransparentFX and Ignore Raycast.
        /// </summary>
        static readonly string[] layers = { "Default", "Ground", "Obstacle" };

        public int value { get; set; }

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public static class Physics2D
    {
        // Boxes this close count as touching.
        internal const float skin = 0.001f;
        internal static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // The nearest box, on a layer in the mask, that the segment from the origin touches.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float length = MathF.Sqrt(direction.x * direction.x + direction.y * direction.y), nearest = float.MaxValue;
            foreach (var box in SceneManager.All<BoxCollider2D>().Where(b => (layerMask & 1 << b.gameObject.layer) != 0))
            {
                float enter = 0, exit = distance / length;
                var bounds = box.bounds;
                if (Slab(origin.x, direction.x, bounds.min.x, bounds.max.x, ref enter, ref exit)
                    && Slab(origin.y, direction.y, bounds.min.y, bounds.max.y, ref enter, ref exit) && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = box;
                }
            }
            return hit;
        }

        // Narrows [enter, exit], the part of the ray inside the box on one axis; false once it is empty.
        static bool Slab(float origin, float direction, float min, float max, ref float enter, ref float exit)
        {
            if (direction == 0) return origin >= min && origin <= max;
            float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
            enter = Math.Max(enter, Math.Min(t1, t2));
            exit = Math.Min(exit, Math.Max(t1, t2));
            return enter <= exit;
        }

        // Moves the bodies, then sends the messages of the contacts that begin this step.
        internal static void Step()
        {
            foreach (var body in SceneManager.All<Rigidbody2D>()) body.Step();
            var boxes = SceneManager.All<BoxCollider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider2D a = boxes[i], b = boxes[j];
                    if (a.gameObject == b.gameObject || a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (!Touch(a.bounds, b.bounds) || !now.Add((a, b)) || touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Send("OnTriggerEnter2D", b);
                        b.gameObject.Send("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        // Collision messages go to kinematic pairs too; in Unity, a kinematic body
                        // gets none against static or kinematic bodies unless
                        // useFullKinematicContacts is set.
                        a.gameObject.Send("OnCollisionEnter2D", new Collision2D(b));
                        b.gameObject.Send("OnCollisionEnter2D", new Collision2D(a));
                    }
                }
            // Only Enter messages are sent, with no Stay or Exit messages, which Unity also sends.
            touching = now;
        }

        static bool Touch(Bounds a, Bounds b) =>
            a.min.x <= b.max.x + skin && b.min.x <= a.max.x + skin && a.min.y <= b.max.y + skin && b.min.y <= a.max.y + skin;
    }
}
