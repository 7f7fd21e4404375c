// Stand-in for NGUI 3.x TweenPosition: moves the local position from 'from' to 'to' (see UITweener).
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = go.GetComponent<TweenPosition>();
        if (comp == null) comp = go.AddComponent<TweenPosition>();
        comp.from = go.transform.localPosition;
        comp.to = pos;
        if (duration <= 0f) comp.Finish();
        else comp.Play(duration);
        return comp;
    }

    protected override void Sample(float factor)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}
