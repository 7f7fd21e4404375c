/*
 * Handles every pause-menu button with one script and chooses the action by the button's
 * GameObject name. Restart and Home store their choice in the static confirm_action and open the
 * confirmation window. Confirm resets the shared battle state, plays the loading doors in reverse
 * and, when they finish, calls EndGameEvent, which loads the chosen scene. Music and Voice show
 * their state through a "_light" suffix on the button sprite and switch PlaySound on or off.
 */
using UnityEngine;

public class PauseMenuBtnControl : MonoBehaviour
{

    //菜单相关窗口
    public GameObject game_menu;            //游戏菜单窗口
    public GameObject pause_btn;            //游戏暂停按钮
    public GameObject pause_win;            //游戏暂停窗口
    public GameObject sure_win;             //游戏确定窗口
    public GameObject help_win;             //游戏帮助窗口

    public UILabel sure_win_content;
    private UISprite bt_sprite;

    //创建2个获取加载图片
    public GameObject end_game_loading;
    private TweenPosition loading_down;
    private TweenPosition loading_up;

    //内容
    private string restart_content = "长官，你确定要重新开始战斗吗？这样的话我们当前的任务就毫无意义了。";
    private string home_content = "长官，你真的要命令我们撤退吗？这样的话我们可就输掉这次战役了。";

    /// <summary>
    /// Static because Restart, Home and Confirm are separate button objects, each with its own copy
    /// of this script. Restart sets 0, which reloads GameScene; Home sets 1, which goes to
    /// BeginScene.
    /// </summary>
    private static int confirm_action = 0;
    // Use this for initialization

    void Start()
    {
        // Only buttons with end_game_loading assigned get the door tweens, and Confirm needs them.
        if (end_game_loading != null)
        {
            loading_up = end_game_loading.transform.FindChild("up").GetComponent<TweenPosition>();
            loading_down = end_game_loading.transform.FindChild("down").GetComponent<TweenPosition>();
        }
        bt_sprite = gameObject.GetComponent<UISprite>();
        // At Start the sprite is matched to PlaySound's state: "_light" means sound or music is
        // on.
        if (this.name == "Voice")
        {
            if (!PlaySound.Instance.is_mute)
            {
                if (!bt_sprite.spriteName.Contains("_light"))
                {
                    bt_sprite.spriteName += "_light";
                }
            }
            else
            {
                if (bt_sprite.spriteName.Contains("_light"))
                {
                    bt_sprite.spriteName = bt_sprite.spriteName.Replace("_light", string.Empty);
                }
            }
        }
        else if (this.name == "Music")
        {
            if (PlaySound.Instance.is_bg_playing)
            {
                if (!bt_sprite.spriteName.Contains("_light"))
                {
                    bt_sprite.spriteName += "_light";
                }
            }
            else
            {
                if (bt_sprite.spriteName.Contains("_light"))
                {
                    bt_sprite.spriteName = bt_sprite.spriteName.Replace("_light", string.Empty);
                }
            }
        }

    }

    void OnClick()
    {
        PlaySound.Instance.StartSound("click", false, 1);

        // Only acts when the menu is open. The time scale is restored to orig_timescale rather
        // than 1, so a faster game speed is kept.
        if (this.name == "Resume" || this.name == "PauseCancel")
        {
            if (game_menu.activeSelf)
            {
                game_menu.SetActive(false);
                Time.timeScale = GameControl.orig_timescale;
                pause_btn.GetComponent<BtnControl>().ResumeUntouchGameObj("Btn_Pause");
                TouchLayerControl.SetGameTouch(true);

                PlaySound.Instance.Resume();
            }
        }
        else if (this.name == "Restart")
        {
            sure_win_content.text = restart_content;
            pause_win.SetActive(false);
            sure_win.SetActive(true);
            confirm_action = 0;
        }
        else if (this.name == "Home")
        {
            sure_win_content.text = home_content;
            pause_win.SetActive(false);
            sure_win.SetActive(true);
            confirm_action = 1;
        }
        else if (this.name == "Help")
        {
            pause_win.SetActive(false);
            help_win.SetActive(true);
        }
        else if (this.name == "Confirm")
        {

            //重置关于关卡信息的信息
            ClearAllInstance();

            // Pools were just emptied, so a collection runs before the scene change.
            System.GC.Collect();
            LinesGL.ShowLine(false);
            end_game_loading.SetActive(true);

            //播放关门加载效果
            Vector3 tempPosition = loading_down.from;
            loading_down.from = loading_down.to;
            loading_down.to = tempPosition;
            tempPosition = loading_up.from;
            loading_up.from = loading_up.to;
            loading_up.to = tempPosition;

            loading_up.enabled = true;
            loading_down.enabled = true;
            // Clearing before adding leaves EndGameEvent as the only finish handler, so it runs
            // once.
            loading_up.onFinished.Clear();
            EventDelegate.Add(loading_up.onFinished, EndGameEvent);
            PlaySound.Instance.Resume();
            Time.timeScale = GameControl.orig_timescale;
            TouchLayerControl.SetGameTouch(true);
        }
        else if (this.name == "Cancel")
        {
            pause_win.SetActive(true);
            sure_win.SetActive(false);
        }
        else if (this.name == "HelpExit")
        {
            pause_win.SetActive(true);
            help_win.SetActive(false);
        }
        else if (this.name == "Music")
        {
            // The toggle follows the sprite name, not PlaySound's flags, so sprite and sound must
            // stay in step.
            if (bt_sprite.spriteName.Contains("_light"))
            {
                bt_sprite.spriteName = bt_sprite.spriteName.Replace("_light", string.Empty);
                PlaySound.Instance.PauseMusic();
            }
            else
            {
                bt_sprite.spriteName += "_light";
                PlaySound.Instance.ResumeMusic();
            }
        }
        else if (this.name == "Voice")
        {
            if (bt_sprite.spriteName.Contains("_light"))
            {
                bt_sprite.spriteName = bt_sprite.spriteName.Replace("_light", string.Empty);
                PlaySound.Instance.TurnOffSound();
            }
            else
            {
                bt_sprite.spriteName += "_light";
                PlaySound.Instance.TurnOnSound();
            }
        }
    }

    /// <summary>
    /// Called when the upper door tween finishes; confirm_action picks the scene. The handler is
    /// then removed and the time scale reset to 1.
    /// </summary>
    void EndGameEvent()
    {
        if (confirm_action == 0)
        {
            Application.LoadLevel("GameScene");
        }
        else
        {
            Application.LoadLevel("BeginScene");
            if (PlaySound.Instance.is_bg_playing)
            {
                PlaySound.Instance.StarMusic("luffy", 0.3f);
            }
            else
            {
                PlaySound.Instance.SetMusic("luffy");
            }
        }
        loading_up.onFinished.Clear();
        Time.timeScale = 1;
    }

    /// <summary>
    /// Restart and Home leave without EndGameDealData, so this repeats its reset. Without it
    /// money_delta could compound on the next replay, for example 0.61 × 0.61 ≈ 0.37.
    /// </summary>
    private void ClearAllInstance()
    {
        //清人工回收池里所有的对象
        BulletPool.Instance.Clear();
        GoldenMoneyPool.Instance.Clear();
        ShadowPool.Instance.Clear();
        TipsPool.Instance.Clear();

        //清人工回收池的特效
        MissilePool.Instance.Clear();
        EnemyMarkPool.Instance.Clear();
        FireEffectPool.Instance.Clear();
        CannonFireEffectPool.Instance.Clear();


        GameControl.money_delta = 1;
        GameControl.golden_delta = 1;
        GameControl.exp_delta = 1;
        GameControl.kill_all_time = 1;
        GameControl.cur_game_buy_building = 0;
        GameControl.cur_game_destroy_building = 0;

        //重置ITank
        for (int i = 0; i < ITank.skill.Length; ++i)
        {
            ITank.skill[i] = false;
        }

        //重置大炮的伤害幅度
        Cannon.damage_percent = 1f;
        DamageCalculator.building_hp_increase = false;
    }
}
