// Stand-in for UnityEngine.Camera: no rendering; one world unit per screen pixel around the camera.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject root in Engine.Roots())
                    foreach (Camera c in root.GetComponentsInChildren<Camera>())
                    {
                        if (c.CompareTag("MainCamera")) return c;
                        if (first == null) first = c;
                    }
                // With no camera tagged MainCamera, this stub returns the first camera found;
                // Unity returns null.
                return first;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 at = transform.position;
            return new Vector3(at.x + p.x - Screen.width / 2f, at.y + p.y - Screen.height / 2f, at.z + p.z);
        }
    }
}
