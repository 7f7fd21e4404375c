// Stand-in for NGUI 3.x UISprite: a sprite widget that keeps its sprite name and fill amount.
public class UISprite : UIWidget
{
    private string mSpriteName = "";
    private float mFillAmount = 1f;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
