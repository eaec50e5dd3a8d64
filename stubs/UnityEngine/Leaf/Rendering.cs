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

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }
}
