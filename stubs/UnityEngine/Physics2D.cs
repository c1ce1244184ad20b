// Stand-in for the Unity engine, which is not rebuilt: 2D colliders, bodies, overlap queries and layers.
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        // Whether this collider comes closer than radius to the box from min to max.
        internal virtual bool Touches(Vector2 min, Vector2 max, float radius)
        {
            return false;
        }

        // The distance between two boxes, negative while they overlap.
        internal static float Gap(Vector2 aMin, Vector2 aMax, Vector2 bMin, Vector2 bMax)
        {
            float dx = System.MathF.Max(aMin.x - bMax.x, bMin.x - aMax.x);
            float dy = System.MathF.Max(aMin.y - bMax.y, bMin.y - aMax.y);
            if (dx < 0 && dy < 0)
            {
                return System.MathF.Max(dx, dy);
            }
            return System.MathF.Sqrt(System.MathF.Pow(System.MathF.Max(dx, 0), 2) + System.MathF.Pow(System.MathF.Max(dy, 0), 2));
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public Vector2 center;
        public float radius = 0.5f;

        internal override bool Touches(Vector2 min, Vector2 max, float reach)
        {
            Vector2 middle = transform.TransformPoint(center);
            return Gap(middle, middle, min, max) < reach + radius * System.MathF.Abs(transform.localScale.x);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 center;
        public Vector2 size = new Vector2(1, 1);

        internal override bool Touches(Vector2 min, Vector2 max, float reach)
        {
            Vector2 middle = transform.TransformPoint(center);
            Vector2 half = new Vector2(size.x * System.MathF.Abs(transform.localScale.x), size.y * System.MathF.Abs(transform.localScale.y)) * 0.5f;
            return Gap(middle - half, middle + half, min, max) < reach;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;

        public void AddForce(Vector2 force)
        {
            // Changes velocity at once by force times deltaTime over mass, whereas Unity applies
            // the force during the next physics step.
            velocity += force * (Time.deltaTime / mass);
        }

        /// <summary>
        /// Does nothing here, whereas Unity wakes a sleeping body.
        /// </summary>
        public void WakeUp()
        {
        }
    }

    /// <summary>
    /// Overlap queries on the enabled colliders of active objects whose layer is in the mask.
    /// </summary>
    public static class Physics2D
    {
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Overlap(point, point, radius, layerMask);
        }

        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, int layerMask)
        {
            Vector2 min = new Vector2(System.MathF.Min(pointA.x, pointB.x), System.MathF.Min(pointA.y, pointB.y));
            Vector2 max = new Vector2(System.MathF.Max(pointA.x, pointB.x), System.MathF.Max(pointA.y, pointB.y));
            return Overlap(min, max, 0, layerMask);
        }

        static Collider2D Overlap(Vector2 min, Vector2 max, float radius, int layerMask)
        {
            return Engine.Live<Collider2D>().Find(collider => (layerMask & 1 << collider.gameObject.layer) != 0 && collider.Touches(min, max, radius));
        }
    }

    public struct LayerMask
    {
        public int value;

        /// <summary>
        /// The project's settings: Unity's built-in layers, then the project's own from 8 on.
        /// </summary>
        static readonly string[] layers =
        {
            "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null,
            "Player", "PlayerLeft", "PlayerRight", "Pickup", "Noninteractive", "Platform"
        };

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        public static int NameToLayer(string layerName)
        {
            return System.Array.IndexOf(layers, layerName);
        }

        public static string LayerToName(int layer)
        {
            // An unnamed layer gives null here, whereas Unity returns an empty string; any layer
            // above 13 throws.
            return layers[layer];
        }
    }
}
