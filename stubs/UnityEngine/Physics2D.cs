// A plain stand-in for the Unity engine: 2D bodies, circle colliders and ray casts. The physics step
// in Engine.cs moves bodies and sends trigger messages; there is no gravity and no collision response.
using System;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        public float angularVelocity { get; set; }

        /// <summary>
        /// The mass is 1: a force changes the velocity over the frame's time, an impulse at once.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += (Vector3)force * (mode == ForceMode2D.Impulse ? 1 : Time.deltaTime);
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// The nearest collider that the ray meets within the distance, one it starts inside at 0.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            RaycastHit2D hit = new RaycastHit2D();
            Vector3 along = direction;
            along.Normalize();
            foreach (CircleCollider2D circle in Engine.Colliders())
            {
                Vector3 toCentre = circle.transform.position - (Vector3)origin;
                float ahead = toCentre.x * along.x + toCentre.y * along.y;
                float aside = toCentre.x * along.y - toCentre.y * along.x;
                float halfChord = circle.radius * circle.radius - aside * aside;
                if (halfChord < 0 || ahead + Math.Sqrt(halfChord) < 0)
                {
                    continue;
                }
                float enter = Math.Max(0, ahead - (float)Math.Sqrt(halfChord));
                if (enter <= distance)
                {
                    distance = enter;
                    hit.collider = circle;
                }
            }
            return hit;
        }
    }
}
