// Stand-in for NGUI 3.x UISprite: a sprite widget that keeps its sprite name and fill amount.
public class UISprite : UIWidget
{
    public string spriteName = "";
    private float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
    }
}
