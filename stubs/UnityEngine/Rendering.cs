// Stand-in for Unity's renderers, materials, textures, fonts, meshes and particles: plain values, nothing is drawn.
namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Font : Object { }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }

        public Material material
        {
            // The getter returns the shared Material itself and only creates a new one when none
            // is set; Unity's getter makes a per-renderer copy of the shared material, so changes
            // here reach every user of that material.
            get { return sharedMaterial ?? (sharedMaterial = new Material()); }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public struct BoneWeight
    {
        public int boneIndex0;
        public float weight0;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
        public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
    }

    public class MeshFilter : Component
    {
        Mesh current;

        public Mesh mesh
        {
            // The getter returns the stored Mesh itself, or a new empty one when none is set;
            // Unity's getter copies the shared mesh into an instance owned by this filter.
            get { return current ?? (current = new Mesh()); }
            set { current = value; }
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor { get; set; } = Color.white;
        public float startSize { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }
    }

    public class Rigidbody : Component
    {
        // No physics step runs, so forces only add to the velocity (ForceMode.Force over one fixed step).
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;

        public void AddForce(Vector3 force) { velocity += force * (Time.fixedDeltaTime / mass); }

        public void AddRelativeForce(Vector3 force) { AddForce(transform.rotation * force); }
    }

    // Colliders only report trigger contacts (EngineHost's trigger pass); no physics step moves anything.
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
        // World-space box: the transform's position (plus a box's center), its size scaled by the lossy scale.
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        // Fields (not properties), so a prefab file can set them by name.
        public Vector3 size = Vector3.one;
        public Vector3 center;

        /// <summary>
        /// Rotation is ignored, and center is added in world units without scale. Unity turns
        /// center through the transform and returns the axis-aligned box around the rotated
        /// collider.
        /// </summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + center, new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
            }
        }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public bool Intersects(Bounds other)
        {
            return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y
                && min.z <= other.max.z && max.z >= other.min.z;
        }
    }
}
