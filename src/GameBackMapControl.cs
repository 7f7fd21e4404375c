using UnityEngine;

/// <summary>
/// Chooses the background for levels 1–20 from the table below. Any other level leaves the sprite
/// unchanged.
/// </summary>
public class GameBackMapControl : MonoBehaviour
{
    private int[] BackgruondID = new int[]{//0,1,2,3 非洲 草地 火山 冰雪
0,//非洲
1,//草地
3,//冰雪
0,//非洲
2,//火山
1,//草地
1,//草地
2,//火山
2,//火山
1,//草地
3,//冰雪
1,//草地
0,//非洲
1,//草地
2,//火山
2,//火山
1,//草地
3,//冰雪
1,//草地
2//火山
};

    private tk2dSprite background_sprite;

    string[] BackgroundName = new string[]{"africamap", "grass_map", "volcano_map", "snow_map"};

    // Use this for initialization
    void Start()
    {
        background_sprite = GetComponent<tk2dSprite>();
        int level_id = PlayInfor.Instance.getSelectLevel();
        if (level_id < 1 || level_id > 20)
        {
            Debug.LogError("not correct level");
            return;
        }
        // Level ids are 1-based. The entry is an index into BackgroundName.
        int type_id = BackgruondID[level_id - 1];
        string picture_name = BackgroundName[type_id];
        background_sprite.SetSprite(picture_name);
    }
}
