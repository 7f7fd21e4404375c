// Stand-in for NGUI 3.x UISlider: a progress bar that keeps its value between 0 and 1.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
