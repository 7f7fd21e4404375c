/*
 * Fills the pause window's labels and experience slider with the run's earnings and the player's
 * saved totals. Start finds the widgets once by their exact child names. RefreshInfo runs Start
 * first if that lookup has not happened yet, then copies values from GameControl's statics and
 * PlayInfor. The saved money and golden totals are also written back into GameControl.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour
{
    private Transform[] child;

    private UILabel cur_golden;
    private UILabel total_golden;
    private UILabel cur_momey;
    private UILabel total_momey;
    private UILabel cur_XP;
    private UILabel total_level;
    private UILabel level_title;
    private UISlider total_XP;

    // Use this for initialization
    void Start()
    {
        // The name scan runs once; later calls keep the cached widgets.
        if (child == null || child.Length <= 0)
        {
            // Every widget is matched by its exact GameObject name. RefreshInfo expects all eight
            // names to have been found.
            child = gameObject.GetComponentsInChildren<Transform>();
            for (int i = 0; i < child.Length; i++)
            {
                if (child[i].name.CompareTo("Golden_lb") == 0)
                {
                    cur_golden = child[i].GetComponent<UILabel>();
                }
                if (child[i].name.CompareTo("Total_Golden_lb") == 0)
                {
                    total_golden = child[i].GetComponent<UILabel>();
                }
                if (child[i].name.CompareTo("Money_lb") == 0)
                {
                    cur_momey = child[i].GetComponent<UILabel>();
                }
                if (child[i].name.CompareTo("Total_Money_lb") == 0)
                {
                    total_momey = child[i].GetComponent<UILabel>();
                }
                if (child[i].name.CompareTo("XP_lb") == 0)
                {
                    cur_XP = child[i].GetComponent<UILabel>();
                }
                if (child[i].name.CompareTo("Level_lb") == 0)
                {
                    total_level = child[i].GetComponent<UILabel>();
                }
                if (child[i].name.CompareTo("XP_Slider") == 0)
                {
                    total_XP = child[i].GetComponent<UISlider>();
                }
                if (child[i].name.CompareTo("LevelLabel") == 0)
                {
                    level_title = child[i].GetComponent<UILabel>();
                }
            }

        }
    }

    public void RefreshInfo()
    {
        //刷新数据
        if (child == null || child.Length <= 0)
        {
            // Runs the lookup directly when the window is refreshed before Unity has called Start.
            Start();
        }
        // Shown as level number and name, for example "3 - 圣地亚哥战役".
        level_title.text = GameControl.cur_game_level + " - " + GameControl.LevelName;
        cur_golden.text = GameControl.cur_game_golden.ToString();
        cur_momey.text = GameControl.cur_game_money.ToString();
        cur_XP.text = GameControl.cur_game_exp.ToString();

        // Totals are re-read from PlayInfor because pickups and revivals change the saved values
        // during the run; GameControl's copies are synced as well.
        GameControl.all_game_golden = PlayInfor.Instance.getGolden();
        GameControl.all_game_money = PlayInfor.Instance.getMoney();
        total_golden.text = GameControl.all_game_golden.ToString();
        total_momey.text = GameControl.all_game_money.ToString();
        total_level.text = "LV " + GameControl.player_level;
        total_XP.value = PlayInfor.Instance.getExpPercent();
    }

}
