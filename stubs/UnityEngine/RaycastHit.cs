// Stands in for Unity's UnityEngine.RaycastHit (only the hit point is read).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
    }
}
