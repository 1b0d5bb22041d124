// Part of the Unity engine stand-in: Camera, only the mapping between screen points and world points.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;

        // The first live, enabled camera active in the hierarchy named "Main Camera", else the first such camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera camera in Object.Live<Camera>())
                {
                    if (!camera.enabled || !camera.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    // This stub chooses the camera by its name, while Unity picks the first
                    // enabled camera tagged MainCamera, whatever its name.
                    if (camera.gameObject.name == "Main Camera")
                    {
                        return camera;
                    }
                    if (first == null)
                    {
                        first = camera;
                    }
                }
                return first;
            }
        }

        public Ray ScreenPointToRay(Vector3 screenPos)
        {
            Vector3 forward = transform.rotation * Vector3.forward;
            if (orthographic)
            {
                return new Ray(ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 0f)), forward);
            }
            // In this stub the perspective ray starts at the camera's position, while Unity starts
            // it on the near clip plane.
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 1f)) - transform.position);
        }

        // screenPos.z is the depth along the camera's forward.
        public Vector3 ScreenToWorldPoint(Vector3 screenPos)
        {
            Quaternion rotation = transform.rotation;
            float nx = screenPos.x / Screen.width * 2f - 1f;
            float ny = screenPos.y / Screen.height * 2f - 1f;
            float halfHeight = HalfHeight(screenPos.z);
            return transform.position
                + rotation * Vector3.forward * screenPos.z
                + rotation * new Vector3(1f, 0f, 0f) * (nx * halfHeight * Aspect())
                + rotation * Vector3.up * (ny * halfHeight);
        }

        // Returns (pixel x, pixel y, depth along forward).
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Quaternion rotation = transform.rotation;
            Vector3 offset = position - transform.position;
            float depth = Vector3.Dot(offset, rotation * Vector3.forward);
            float halfHeight = HalfHeight(depth);
            float nx = Vector3.Dot(offset, rotation * new Vector3(1f, 0f, 0f)) / (halfHeight * Aspect());
            float ny = Vector3.Dot(offset, rotation * Vector3.up) / halfHeight;
            return new Vector3((nx + 1f) * 0.5f * Screen.width, (ny + 1f) * 0.5f * Screen.height, depth);
        }

        // Half the visible height at the given depth.
        float HalfHeight(float depth)
        {
            if (orthographic)
            {
                return orthographicSize;
            }
            return (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
        }

        float Aspect()
        {
            return (float)Screen.width / Screen.height;
        }
    }
}
