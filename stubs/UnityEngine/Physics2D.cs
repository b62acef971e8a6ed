// A plain stand-in for the Unity engine, which is not rebuilt: 2D physics, plainly, with no gravity and no collision response.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
        public static Vector2 down => new Vector2(0, -1);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Quaternion
    {
        /// <summary>
        /// The arguments are dropped here, unlike in Unity.
        /// </summary>
        public Quaternion(float x, float y, float z, float w)
        {
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
    }

    public struct Bounds
    {
        public Vector2 center;
        public Vector2 extents;

        public bool Overlaps(Bounds other)
        {
            return Math.Abs(center.x - other.center.x) < extents.x + other.extents.x
                && Math.Abs(center.y - other.center.y) < extents.y + other.extents.y;
        }
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Velocity is only stored here: nothing moves the body by it or adds gravity, which
        /// Unity's physics step does.
        /// </summary>
        public Vector2 velocity;
        public Vector2 position { get => transform.position; set => transform.position = value; }

        public void MovePosition(Vector2 position) => this.position = position;

        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x * Engine.fixedDeltaTime, velocity.y + force.y * Engine.fixedDeltaTime);
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;
        public Bounds bounds => new Bounds { center = transform.position, extents = new Vector2(size.x / 2, size.y / 2) };
    }

    /// <summary>
    /// The capsule acts as a plain box of its size, without Unity's rounded ends.
    /// </summary>
    public class CapsuleCollider2D : Collider2D
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        // The nearest collider on the mask's layers that the segment from origin crosses.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            float nearest = float.MaxValue;
            foreach (var collider in Engine.Live<Collider2D>())
            {
                float enter = 0, exit = distance;
                var bounds = collider.bounds;
                if ((layerMask & 1 << collider.gameObject.layer) != 0
                    && Crosses(origin.x, direction.x, bounds.center.x, bounds.extents.x, ref enter, ref exit)
                    && Crosses(origin.y, direction.y, bounds.center.y, bounds.extents.y, ref enter, ref exit)
                    && enter < nearest)
                {
                    nearest = enter;
                    hit.collider = collider;
                }
            }
            return hit;
        }

        // Narrows [enter, exit] to where the ray is within the box on one axis.
        static bool Crosses(float origin, float direction, float center, float extent, ref float enter, ref float exit)
        {
            if (direction == 0)
            {
                return Math.Abs(origin - center) <= extent;
            }
            float a = (center - extent - origin) / direction, b = (center + extent - origin) / direction;
            enter = Math.Max(enter, Math.Min(a, b));
            exit = Math.Min(exit, Math.Max(a, b));
            return enter <= exit;
        }
    }
}
