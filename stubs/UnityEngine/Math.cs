// A plain stand-in for the Unity engine: the value types that the game's scripts use.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y;
            float distance = MathF.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta) return target;
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    // A 2D game turns only about z: z and w of the unit quaternion.
    public struct Quaternion
    {
        public float z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
    }

    public struct Rect
    {
        /// <summary>
        /// Only xMin, xMax and yMin, unlike Unity's Rect, which also has yMax, width, height and
        /// more.
        /// </summary>
        public float xMin, xMax, yMin;

        public Rect(float x, float y, float width, float height) { xMin = x; xMax = x + width; yMin = y; }
    }

    public struct Bounds
    {
        public Vector3 min, size;
        /// <summary>
        /// Unity's Bounds keeps a center and extents, and its max keeps z; here max always has z 0.
        /// </summary>
        public Vector3 max => new Vector3(min.x + size.x, min.y + size.y, 0);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color magenta => new Color { r = 1, b = 1, a = 1 };
    }
}
