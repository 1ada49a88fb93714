// Stand-in for UnityEngine's Camera (orthographic only): Camera.main and the screen <-> world mapping from the
// camera's position, orthographicSize and the screen's aspect. Camera rotation is ignored. Not the real engine.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);

        public float aspect => Screen.width / (float)Screen.height;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera cam in FindObjectsOfType<Camera>())
                {
                    if (cam.CompareTag("MainCamera"))
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * aspect;
            return new Vector3(
                eye.x + (position.x / Screen.width * 2f - 1f) * halfWidth,
                eye.y + (position.y / Screen.height * 2f - 1f) * halfHeight,
                eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            float halfHeight = orthographicSize;
            float halfWidth = orthographicSize * aspect;
            return new Vector3(
                ((position.x - eye.x) / halfWidth + 1f) * 0.5f * Screen.width,
                ((position.y - eye.y) / halfHeight + 1f) * 0.5f * Screen.height,
                position.z - eye.z);
        }
    }
}
