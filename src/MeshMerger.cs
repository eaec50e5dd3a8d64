/*
 * On Start, combines several MeshFilters into one mesh drawn by a SkinnedMeshRenderer on this
 * object, with each source transform serving as a bone so every piece keeps following its own
 * object. It gathers child filters when none are assigned, sizes the combined arrays, copies
 * vertices, normals, UVs and offset triangle indices, then hides the source renderers. If no
 * material is assigned, the first filter's renderer supplies it.
 */
using UnityEngine;

public class MeshMerger : MonoBehaviour {
    public MeshFilter[] meshFilters;
    public Material material;

    // Use this for initialization
    void Start ()
    {
        // An empty array means merge every MeshFilter found by GetComponentsInChildren, which also
        // includes one on this object itself.
        if (meshFilters.Length == 0)
        {
            Component[] components = GetComponentsInChildren(typeof(MeshFilter));
            meshFilters = new MeshFilter[components.Length];
            int i = 0;
            foreach (Component component in components)
            {
                meshFilters[i++] = (MeshFilter)component;
            }
        }

        int vertexSize = 0;
        int normalSize = 0;
        int triSize = 0;
        int uvSize = 0;  

        foreach (MeshFilter meshFilter in meshFilters)
        {
            // Normals and UVs are counted and copied with their own indices, so the combined
            // arrays line up with the vertices only when each mesh has as many normals and UVs as
            // vertices.
            vertexSize += meshFilter.mesh.vertices.Length;
            normalSize += meshFilter.mesh.normals.Length;
            triSize += meshFilter.mesh.triangles.Length;
            uvSize += meshFilter.mesh.uv.Length;

            if(material == null) {
                material = meshFilter.gameObject.GetComponent< Renderer >().material;
            }
        }

        Vector3[] vertices = new Vector3[vertexSize];
        Vector3[] normals = new Vector3[normalSize];
        // There is one bone and one bind pose per source mesh, and meshIndex serves as the bone
        // index.
        Transform[] bonesArray = new Transform[meshFilters.Length];
        Matrix4x4[] bindPoses = new Matrix4x4[meshFilters.Length];       
        BoneWeight[] weights = new BoneWeight[vertexSize];
        int[] tris = new int[triSize];
        Vector2[] uvs = new Vector2[uvSize];

        int vertexIndex = 0;
        int normalIndex = 0;
        int triIndex = 0;
        int uvIndex = 0;

        int meshIndex = 0;
        foreach (MeshFilter meshFilter in meshFilters)
        {
            foreach (int tri in meshFilter.mesh.triangles)
            {
                // Indices are shifted by the vertices already copied; e.g. if the first mesh has 4
                // vertices, index 0 of the second mesh becomes 4. This loop must run before the
                // vertex loop advances vertexIndex.
                tris[triIndex++] = tri + vertexIndex;
            }
            
            bonesArray[meshIndex] = meshFilter.transform;
            // With an identity bind pose, each vertex is carried by its bone's full local-to-world
            // matrix, so the local-space vertices land where the source object drew them.
            bindPoses[meshIndex] = Matrix4x4.identity;

            foreach (Vector3 vertex in meshFilter.mesh.vertices)
            {
                // Each vertex is weighted entirely to its own mesh's bone.
                weights[vertexIndex].weight0 = 1;
                weights[vertexIndex].boneIndex0 = meshIndex;    
                vertices[vertexIndex++] = vertex;
            }
            
            foreach (Vector3 normal in meshFilter.mesh.normals)
            {
                normals[normalIndex++] = normal;
            }

            foreach (Vector2 coord in meshFilter.mesh.uv)
            {
                uvs[uvIndex++] = coord;
            }            
            
            meshIndex++;
            MeshRenderer meshRenderer = meshFilter.gameObject.GetComponent(typeof(MeshRenderer)) as MeshRenderer;
            if (meshRenderer)
            {
                // Source renderers are only disabled, so their transforms stay in place as the
                // bones.
                meshRenderer.enabled = false;
            }
        }
        
        Mesh mesh = new Mesh();
        mesh.name = gameObject.name;
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.boneWeights = weights;
        mesh.uv = uvs;
        // Triangles are set after vertices because Unity checks indices against the mesh's current
        // vertex count.
        mesh.triangles = tris;
        mesh.bindposes = bindPoses;
        
        MeshRenderer ownRenderer = GetComponent<MeshRenderer>();
        if (ownRenderer)
        {
            // A MeshRenderer and a SkinnedMeshRenderer cannot share a GameObject, so the old
            // renderer goes immediately rather than at the end of the frame, before AddComponent
            // runs.
            DestroyImmediate(ownRenderer);
        }
        SkinnedMeshRenderer mySkinnedMesh = gameObject.AddComponent(typeof(SkinnedMeshRenderer)) as SkinnedMeshRenderer;        
        mySkinnedMesh.sharedMesh = mesh;
        mySkinnedMesh.bones = bonesArray;
        // GetComponent<Renderer> now finds the skinned renderer just added.
        GetComponent<Renderer>().material = this.material;

    }
}
