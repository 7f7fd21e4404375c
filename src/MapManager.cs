using UnityEngine;

/// <summary>
/// Sits on the world map (SprWorldMap) and brings the selected level's button ("LevelNN") into view,
/// within the same ±800 range that MapControl lets the player drag the map.
/// </summary>
public class MapManager : MonoBehaviour
{
    public void ChangeFocous()
    {
        string level_name = "Level" + PlayInfor.Instance.getSelectLevel().ToString("00");
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            if (child.name != level_name) continue;
            Vector3 pos = transform.localPosition;
            pos.x = Mathf.Clamp(-transform.InverseTransformPoint(child.position).x * transform.localScale.x, -799, 799);
            transform.localPosition = pos;
            return;
        }
    }
}
