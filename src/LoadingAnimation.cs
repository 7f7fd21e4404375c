using UnityEngine;

/// <summary>
/// The loading screen's script. It picks the tip and remembers where its light block stands, so that
/// LoadingEffect in GameScene goes on from there, then loads GameScene.
/// </summary>
public class LoadingAnimation : MonoBehaviour
{
    public static string[] game_tips = {
        "从主基地的坦克平台拖出路线，坦克就会沿着路线前进。",
        "矿车会自动开采最近的矿山，矿石用来建造建筑。",
        "点击地图可以发射炮弹，攻击范围内的所有敌人。",
        "拖动激光平台瞄准，松开手指即可发射激光。",
        "敌人掉落的金币和钻石，点击即可拾取。",
    };
    public static int game_tips_num;
    public static float light_block_posY;

    public UILabel tips;
    public GameObject light_block;

    void Start()
    {
        game_tips_num = Random.Range(0, game_tips.Length);
        if (tips != null)
            tips.text = "__" + game_tips[game_tips_num];
        if (light_block != null)
            light_block_posY = light_block.transform.localPosition.y;
        Application.LoadLevel("GameScene");
    }
}
