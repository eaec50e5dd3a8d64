// Stand-in for Unity's Camera and Light: plain values, with an orthographic mapping between world, viewport and Screen.
namespace UnityEngine
{
    [System.Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public class Camera : Behaviour
    {
        public float depth { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; } = true;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public int cullingMask { get; set; } = -1;
        public DepthTextureMode depthTextureMode { get; set; }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // The first enabled camera found in the live objects.
        public static Camera main
        {
            get
            {
                // Any active, enabled camera qualifies here. Unity's Camera.main returns only the
                // first enabled camera tagged MainCamera.
                foreach (Camera camera in FindObjectsOfType<Camera>())
                    if (camera.isActiveAndEnabled) return camera;
                return null;
            }
        }

        // Viewport (0..1, 0..1, distance) from world, in the camera's own frame: its view is 2*orthographicSize high and aspect times as wide.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            // This mapping is orthographic even when orthographic is false. Unity projects a
            // perspective camera through fieldOfView instead.
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float height = 2f * orthographicSize;
            return new Vector3(local.x / (height * aspect) + 0.5f, local.y / height + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2f * orthographicSize;
            Vector3 local = new Vector3((position.x - 0.5f) * height * aspect, (position.y - 0.5f) * height, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreen(WorldToViewportPoint(position)); }

        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewport(position)); }

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, transform.rotation * Vector3.forward);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewport(position)); }

        static Vector3 ViewportToScreen(Vector3 p) { return new Vector3(p.x * Screen.width, p.y * Screen.height, p.z); }

        static Vector3 ScreenToViewport(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public float range { get; set; } = 10f;
    }
}
