// Stand-in for NGUI 3.x UIWidget: the base of drawn widgets. No drawing; it keeps colour, alpha and size.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }

    // With no atlas there is no pixel size to match: the size is kept as it is.
    public virtual void MakePixelPerfect()
    {
    }
}
