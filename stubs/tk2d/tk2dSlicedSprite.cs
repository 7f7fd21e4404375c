// Stand-in for 2D Toolkit tk2dSlicedSprite: a nine-sliced sprite; it keeps its dimensions and colour.
using UnityEngine;

public class tk2dSlicedSprite : MonoBehaviour
{
    private Vector2 mDimensions = new Vector2(50f, 50f);
    private Color mColor = Color.white;

    public Vector2 dimensions
    {
        get { return mDimensions; }
        set { mDimensions = value; }
    }

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }
}
