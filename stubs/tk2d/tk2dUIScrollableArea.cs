// Stand-in for 2D Toolkit tk2dUIScrollableArea: a scroll area with its scroll Value (0 to 1) and the
// background item that receives touches. No scrolling is simulated; the host may set Value.
// The background item is the tk2dUIItem on the same object, added when first asked for.
using UnityEngine;

public class tk2dUIScrollableArea : MonoBehaviour
{
    private float mValue = 0f;
    private tk2dUIItem mBackground;

    public float Value
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }

    public tk2dUIItem backgroundUIItem
    {
        get
        {
            if (mBackground == null)
            {
                mBackground = GetComponent<tk2dUIItem>();
                if (mBackground == null) mBackground = gameObject.AddComponent<tk2dUIItem>();
            }
            return mBackground;
        }
        set { mBackground = value; }
    }
}
