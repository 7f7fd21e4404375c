/*
 * Pans a transform horizontally as it is dragged, scaling the drag delta per axis and keeping x
 * between -800 and 800.
 */
using UnityEngine;

public class MapControl : MonoBehaviour
{
  public Transform DragTarget;
  public float xspeed = 1.25f;
  /// <summary>
  /// Zero by default, so vertical drag has no effect.
  /// </summary>
  public float yspeed = 0f;
  Vector3 ToPosition;
  Transform mTrans;

  void Start()
  {
    mTrans = transform;
  }

  void OnDrag(Vector2 delta)
  {
    UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

    // Moves DragTarget when it is set, otherwise this object.
    if (DragTarget != null) 
    {
      ToPosition = new Vector3(delta.x * xspeed, delta.y * yspeed, 0) + DragTarget.localPosition;
      if (ToPosition.x > -800 && ToPosition.x < 800)
      {
        DragTarget.localPosition = ToPosition;
      }
      else
      {
        // Past the limit, a step is still applied if it heads back inward: x at -850 with delta.x
        // 10 gives -837.5. A step landing exactly on -800 or 800 is never applied.
        if (ToPosition.x<-800 && delta.x>0 || ToPosition.x>800 && delta.x<0)
          DragTarget.localPosition = ToPosition;
      }
    }
    else
    {
     ToPosition = new Vector3(delta.x * xspeed, delta.y * yspeed, 0) + mTrans.localPosition;
     if (ToPosition.x>-800 && ToPosition.x<800)
     {
       mTrans.localPosition = ToPosition;
     }
       else
       {
         if (ToPosition.x<-800 && delta.x>0 || ToPosition.x>800 && delta.x<0)
           mTrans.localPosition = ToPosition;
       }
    }
  }
}
