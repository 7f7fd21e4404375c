// Stand-in for NGUI 3.x UIWidget: the base of drawn widgets. No drawing; it keeps colour, alpha and size.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    private Color mColor = Color.white;
    private int mWidth = 100;
    private int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; mColor = c; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    // With no atlas there is no pixel size to match: the size is kept as it is.
    public virtual void MakePixelPerfect()
    {
    }
}
