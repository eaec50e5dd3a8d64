// Stand-in for Unity's Rect, Ray, Plane, RaycastHit, Physics and LayerMask: plain geometry; a ray hits colliders' world bounds.
using System;

namespace UnityEngine
{
    public struct Rect
    {
        public float x { get; set; }
        public float y { get; set; }
        public float width { get; set; }
        public float height { get; set; }

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public override string ToString() { return string.Format("(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
    }

    public struct Ray
    {
        Vector3 m_Origin;
        Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

        public Vector3 origin { get { return m_Origin; } set { m_Origin = value; } }
        public Vector3 direction { get { return m_Direction; } set { m_Direction = value.normalized; } }

        public Vector3 GetPoint(float distance) { return m_Origin + m_Direction * distance; }
    }

    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        // Distance along the ray to the plane; false when parallel or behind the origin.
        public bool Raycast(Ray ray, out float enter)
        {
            float vdot = Vector3.Dot(ray.direction, normal);
            float ndot = -Vector3.Dot(ray.origin, normal) - distance;
            if (Math.Abs(vdot) < 1E-06f)
            {
                enter = 0f;
                return false;
            }
            enter = ndot / vdot;
            return enter > 0f;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Collider collider { get; set; }
    }

    public static class Physics
    {
        // The ray hits the nearest world bounds (within maxDistance) of a live, enabled collider on a layer in the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float best = maxDistance;
            foreach (GameObject go in EngineHost.LiveObjects())
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled || (layerMask & (1 << go.layer)) == 0) continue;
                    Bounds b = c.bounds;
                    float near = 0f, far = best;
                    for (int a = 0; a < 3 && near <= far; a++)
                    {
                        float o = Axis(ray.origin, a), d = Axis(ray.direction, a), lo = Axis(b.min, a), hi = Axis(b.max, a);
                        if (Math.Abs(d) < 1E-06f) { if (o < lo || o > hi) near = far + 1f; continue; }
                        float t1 = (lo - o) / d, t2 = (hi - o) / d;
                        near = Math.Max(near, Math.Min(t1, t2));
                        far = Math.Min(far, Math.Max(t1, t2));
                    }
                    if (near > far) continue;
                    // A ray whose origin lies inside the bounds hits here at distance 0 (near
                    // stays 0), while Unity's raycast does not detect a collider that its origin
                    // is inside.
                    best = near;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, collider = c };
                }
            return hitInfo.collider != null;
        }

        static float Axis(Vector3 v, int a) { return a == 0 ? v.x : a == 1 ? v.y : v.z; }
    }

    public struct LayerMask
    {
        // Unity's built-in layers; the project's own layers take the free user slots (8..31) as they are first named.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
        static readonly System.Collections.Generic.List<string> layers = new System.Collections.Generic.List<string>(names);

        public static int NameToLayer(string layerName)
        {
            lock (layers)
            {
                int index = layers.IndexOf(layerName);
                if (index >= 0) return index;
                if (string.IsNullOrEmpty(layerName) || layers.Count >= 32) return -1;
                // An unknown name is given the next free layer here, so -1 comes only for a null
                // or empty name or once 32 layers exist; Unity returns -1 for any name not defined
                // in the project.
                layers.Add(layerName);
                return layers.Count - 1;
            }
        }

        public static string LayerToName(int layer)
        {
            lock (layers)
            {
                return layer >= 0 && layer < layers.Count ? layers[layer] ?? "" : "";
            }
        }
    }
}
