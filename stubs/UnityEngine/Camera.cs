// Stand-in for UnityEngine's Camera (engine not available here): renders nothing; converts points with a pinhole (or orthographic) model.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float[] arrCullDistance = new float[32];

        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled, active camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        // The getter hands out a copy, as Unity does.
        public float[] layerCullDistances
        {
            get { return (float[])arrCullDistance.Clone(); }
            set { arrCullDistance = (float[])value.Clone(); }
        }

        // Half the view height at depth z, the pixel rect and its aspect.
        float HalfHeight(float z) { return orthographic ? orthographicSize : z * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }
        Rect PixelRect() { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Rect r = PixelRect();
            float h = HalfHeight(local.z), aspect = r.width / r.height;
            return new Vector3(r.x + r.width * 0.5f * (1f + local.x / (h * aspect)), r.y + r.height * 0.5f * (1f + local.y / h), local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = PixelRect();
            float h = HalfHeight(position.z), aspect = r.width / r.height;
            Vector3 local = new Vector3(((position.x - r.x) / r.width * 2f - 1f) * h * aspect, ((position.y - r.y) / r.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
