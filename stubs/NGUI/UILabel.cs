// Stand-in for NGUI 3.x UILabel: a text widget that keeps its text and effect colour.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text = "";
    public Color effectColor = Color.black;
}
