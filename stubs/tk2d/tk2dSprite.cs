// Stand-in for 2D Toolkit tk2dSprite: a sprite from a sprite collection. No drawing; it keeps the
// current sprite name, colour, scale and sorting order.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    private tk2dSpriteDefinition mCurrent = new tk2dSpriteDefinition();
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int SortingOrder;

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
        mCurrent = new tk2dSpriteDefinition { name = name };
    }
}
