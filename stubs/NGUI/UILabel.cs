// Stand-in for NGUI 3.x UILabel: a text widget that keeps its text and effect colour.
using UnityEngine;

public class UILabel : UIWidget
{
    private string mText = "";
    private Color mEffectColor = Color.black;

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }
}
