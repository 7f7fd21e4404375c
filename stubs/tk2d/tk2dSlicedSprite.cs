// Stand-in for 2D Toolkit tk2dSlicedSprite: a nine-sliced sprite; it keeps its dimensions and colour.
using UnityEngine;

public class tk2dSlicedSprite : MonoBehaviour
{
    public Vector2 dimensions = new Vector2(50f, 50f);
    public Color color = Color.white;
}
