// Stand-in for NGUI 3.x UIGrid: lays out its active children in one row, in child order,
// one cell apart, when Reposition is called or on the next Update after repositionNow is set.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    private const float cellWidth = 200f;

    public bool repositionNow = false;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public void Reposition()
    {
        int x = 0;
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(cellWidth * x, 0f, child.localPosition.z);
            x++;
        }
    }
}
