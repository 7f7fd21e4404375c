// Stand-in for 2D Toolkit tk2dSprite: a sprite from a sprite collection. No drawing; it keeps the
// current sprite name, colour, scale and sorting order.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    private tk2dSpriteDefinition mCurrent = new tk2dSpriteDefinition();
    private Color mColor = Color.white;
    private Vector3 mScale = Vector3.one;
    private int mSortingOrder = 0;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public Vector3 scale
    {
        get { return mScale; }
        set { mScale = value; }
    }

    public int SortingOrder
    {
        get { return mSortingOrder; }
        set { mSortingOrder = value; }
    }

    public tk2dSpriteDefinition CurrentSprite
    {
        get { return mCurrent; }
    }

    public tk2dSpriteDefinition GetCurrentSpriteDef()
    {
        return mCurrent;
    }

    public void SetSprite(string name)
    {
        tk2dSpriteDefinition def = new tk2dSpriteDefinition();
        def.name = name;
        mCurrent = def;
    }
}
