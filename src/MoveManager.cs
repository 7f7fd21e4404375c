/*
 * Pans the game map by dragging and fires the cannon on a plain tap. OnDrag moves game_root within
 * fixed bounds and marks the gesture as a drag. OnPress records the touch point on press and, on
 * release, fires only when no drag came in between.
 */
using UnityEngine;

public class MoveManager : MonoBehaviour
{
    public Transform target;
    public GameObject game_root;
    public GameObject kill_all_obj;
    public Vector3 scale = Vector3.one;
    Vector3 mLastPos = Vector3.zero;
    Plane mPlane;
    bool mPressed = false;
    /// <summary>
    /// Holds 0 while the current press is a tap; any OnDrag sets it to 1, and each new press resets
    /// it.
    /// </summary>
    int move_change = 0;
    void OnPress(bool pressed)
    {
        mPressed = pressed;
        if (pressed)
        {
            mLastPos = UICamera.lastHit.point;
            Transform t = UICamera.currentCamera.transform;
            mPlane = new Plane(t.rotation * Vector3.back, mLastPos);
            move_change = 0;
        }
        else
        {
            if (move_change != 0)
            {
                return;
            }

            // Click
            if (CannonManager.GetInstance().HaveCannon())
            {
                // The hit point is in world space and is converted into this transform's local
                // space before Fire.
                Vector3 target_pos = transform.InverseTransformPoint(mLastPos);
                CannonManager.GetInstance().Fire(target_pos);
            }
        }
    }

    public void fire(Vector3 pos)
    {
        CannonManager.GetInstance().Fire(pos);
    }
    /// <summary>
    /// Drag the object along the plane.
    /// </summary>
    public void OnDrag(Vector2 delta)
    {
        move_change = 1;
        float mapx = game_root.transform.localPosition.x;//map x pos
        float mapy = game_root.transform.localPosition.y;//map y pos
        float mappw = 236;// map half width

        // Past a bound, further outward movement is refused, while inward movement still applies
        // and is clamped: x 230 with delta 10 gives 240, clamped to 236.
        if (mapx < -236f && delta.x < 0)
        {
            return;
        }
        if (mapx > 236f && delta.x > 0)
        {
            return;
        }
        if (mapy < -346f && delta.y < 0)
        {
            return;
        }
        if (mapy > 346f && delta.y > 0)
        {
            return;
        }
        Vector3 pos;
        // The map follows the finger delta, then is clamped to ±236 in x and ±346 in y.
        pos.x = mapx + delta.x;
        pos.y = mapy + delta.y;

        pos.z = 0;

        if (pos.x < -mappw)
            pos.x = -mappw;
        if (pos.x > mappw)
            pos.x = mappw;
        if (pos.y < -346)
            pos.y = -346f;
        if (pos.y > 346f)
            pos.y = 346f;
        game_root.transform.localPosition = pos;
    }
}
