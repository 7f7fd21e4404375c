// Stand-in for NGUI 3.x TweenScale: changes the local scale from 'from' to 'to' (see UITweener).
using UnityEngine;

public class TweenScale : UITweener
{
    private Vector3 from = Vector3.one;
    private Vector3 to = Vector3.one;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = go.GetComponent<TweenScale>();
        if (comp == null) comp = go.AddComponent<TweenScale>();
        comp.from = go.transform.localScale;
        comp.to = scale;
        if (duration <= 0f) comp.Finish();
        else comp.Play(duration);
        return comp;
    }

    protected override void Sample(float factor)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }
}
