// Stand-in for NGUI 3.x TweenAlpha: fades the alpha of the object's widget (UISprite, UILabel,
// UITexture) from 'from' to 'to' (see UITweener). Without a widget the alpha is only kept here.
using UnityEngine;

public class TweenAlpha : UITweener
{
    private float from = 1f;
    private float to = 1f;
    private float mAlpha = 1f;

    private float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            return w != null ? w.alpha : mAlpha;
        }
        set
        {
            mAlpha = value;
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) w.alpha = value;
        }
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = go.GetComponent<TweenAlpha>();
        if (comp == null) comp = go.AddComponent<TweenAlpha>();
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f) comp.Finish();
        else comp.Play(duration);
        return comp;
    }

    protected override void Sample(float factor)
    {
        value = from + (to - from) * factor;
    }
}
