// Stand-in for 2D Toolkit tk2dTextMesh: a text mesh; it keeps its text, colour and scale.
// Commit (which rebuilds the mesh) has nothing to do here.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    public void Commit()
    {
    }
}
