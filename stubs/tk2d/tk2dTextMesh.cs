// Stand-in for 2D Toolkit tk2dTextMesh: a text mesh; it keeps its text, colour and scale.
// Commit (which rebuilds the mesh) has nothing to do here.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    private string mText = "";
    private Color mColor = Color.white;
    private Vector3 mScale = Vector3.one;

    public string text
    {
        get { return mText; }
        set { mText = value; }
    }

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

    public void Commit()
    {
    }
}
