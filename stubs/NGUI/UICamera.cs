// Stand-in for NGUI 3.x UICamera: the event camera. Keeps the static touch state that scripts read
// (lastHit, currentCamera, currentTouch) and the layer mask of objects that may receive events.
// Touches are not simulated: the host sends OnClick / OnPress / OnDrag itself and may set lastHit.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    public class MouseOrTouch
    {
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public static RaycastHit lastHit;
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch = new MouseOrTouch();

    public LayerMask eventReceiverMask = -1;

    void Awake()
    {
        if (currentCamera == null) currentCamera = GetComponent<Camera>();
    }
}
