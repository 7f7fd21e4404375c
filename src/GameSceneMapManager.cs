/*
 * Chooses one of four map sprites by the selected level (1 to 30) and sets it on every entry in
 * Maps; a level outside that range only logs an error.
 */
using UnityEngine;

public class GameSceneMapManager : MonoBehaviour
{

    public tk2dSprite[] Maps;

    /// <summary>
    /// Thirty entries, indexed by level − 1. For example, level 4 reads index 3, which is 2, giving
    /// "map_ele_ve".
    /// </summary>
    private int[] BackgruondID = new int[]{//对应BackgroundName的下标
3,3,3,
2,2,2,
1,1,1,
1,0,
    0,0,3, 3,3,
3,1,1,1,
0,0,0,
0,1,1,
1,3,3,3 };


    string[] BackgroundName = new string[]{"desert", "green_land", "map_ele_ve", "wasteland"};

    void Start()
    {
        int level_id = PlayInfor.Instance.getSelectLevel();
        if (level_id < 1 || level_id > 30)
        {
            Debug.LogError("not correct level");
            return;
        }
        int type_id = BackgruondID[level_id - 1];
        string picture_name = BackgroundName[type_id];

        for (int i = 0; i < Maps.Length; i++)
        {
            Maps[i].SetSprite(picture_name);
        }
    }
}
