/*
 * Holds the state of one battle in static fields that other scripts read and change directly, such
 * as pickups, revival, the pause menu and the fail box. Start caches PlayInfor and runs Init,
 * which picks a random battle track, zeroes the run counters, loads the saved totals, lowers the
 * reward rates on a replayed level and empties the object pools. EndGame records the outcome,
 * stores or deletes the fail tip, and starts EndGameDealData. That coroutine resets the shared
 * multipliers and skill flags, stores the main base health ratio and loads ScoreScene. Most
 * counters are read and written through properties that pass the stored value through DesCode.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameControl : MonoBehaviour
{

    /// <summary>
    /// Factor applied to money_delta and golden_delta when the chosen level is below the recorded
    /// level. For example, 30 money becomes 18.
    /// </summary>
    public static float replay_rate = 0.61f;
    /// <summary>
    /// The pause menu restores this time scale on Resume and Confirm, so a faster game speed
    /// survives a pause; Resurgence puts it back to 1.
    /// </summary>
    public static float orig_timescale = 1f;

    public DamageCalculator main_base_damage;
    //用于存储主基地的血量信息
    public static float mainbase_blood_present;

    private PlayInfor player_info;

    /// <summary>
    /// Revival price multiplier: a revival costs 200 × this value. Init and EndGameDealData set it
    /// to 1, and Resurgence raises it after each revival.
    /// </summary>
    public static int kill_all_time = 1;
    
    //存储游戏相关的数据
    public UILabel money_lb;        //记录显示金钱
    public UILabel golden_lb;       //记录显示金币

    //当前游戏中的关卡等级，金钱数等
    public static int cur_game_level
    {
        // The backing field holds what DesCode.IntToMomey returned, and the getter converts it
        // back with IntToView. Code must go through the property; reading or writing
        // d_cur_game_level directly skips that conversion.
        get { return DesCode.IntToView(d_cur_game_level); }
        set { d_cur_game_level = DesCode.IntToMomey(value); }
    }
    private static int d_cur_game_level;
    
    //波数
    public static int cur_game_wave;

    //是否胜利
    public static bool IsWin;

    public static int cur_game_money
    {
        get { return DesCode.IntToView(d_cur_game_money); }
        set { d_cur_game_money = DesCode.IntToMomey(value); }
    }
    private static int d_cur_game_money;

    public static int cur_game_golden
    {
        get { return DesCode.IntToView(d_cur_game_golden); }
        set { d_cur_game_golden = DesCode.IntToMomey(value); }
    }
    private static int d_cur_game_golden;
   
    public static int cur_game_exp
    {
        get { return DesCode.IntToView(d_cur_game_exp); }
        set { d_cur_game_exp = DesCode.IntToMomey(value); }
    }
    private static int d_cur_game_exp;
    
    public static int cur_game_kill_enemy
    {
        get { return DesCode.IntToView(d_cur_game_kill_enemy); }
        set { d_cur_game_kill_enemy = DesCode.IntToMomey(value); }
    }
    private static int d_cur_game_kill_enemy;
    
    public static int cur_game_rest_mining
    {
        get { return DesCode.IntToView(d_cur_game_rest_mining); }
        set { d_cur_game_rest_mining = DesCode.IntToMomey(value); }
    }
    private static int d_cur_game_rest_mining;
    
    /// <summary>
    /// These four counters are plain ints, stored without DesCode.
    /// </summary>
    public static int cur_game_buy_building;
    public static int cur_game_destroy_building;

    public static int cur_game_reborn_times;
    public static int cur_game_kill_click_times;

    public static int all_game_money
    {
        get { return DesCode.IntToView(d_all_game_money); }
        set { d_all_game_money = DesCode.IntToMomey(value); }
    }
    private static int d_all_game_money;
     
    public static int all_game_golden
    {
        get { return DesCode.IntToView(d_all_game_golden); }
        set { d_all_game_golden = DesCode.IntToMomey(value); }
    }
    private static int d_all_game_golden;
    

    public static int player_level
    {
        get { return DesCode.IntToView(d_player_level); }
        set { d_player_level = DesCode.IntToMomey(value); }
    }
    private static int d_player_level;
    
    /// <summary>
    /// Reward multipliers: GoldenMoney pays (int)(golden_delta × 10) golden and (int)(money_delta ×
    /// 30) money per pickup.
    /// </summary>
    public static float money_delta = 1;
    public static float golden_delta = 1;
    public static float exp_delta = 1;

    private static float d_money_delta;

    public static string LevelName = "圣地亚哥战役";

    public static int music_no = 1;

    public Mining mining_scrip; //用于获取剩余的挖矿数
    public GameObject story_dialog;

    private void Awake()
    {
        // Caps rendering at 60 frames per second before any Start runs.
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        player_info = PlayInfor.Instance;
        Init();
    }

    void Init()
    {//初始化一些Label等
        // Picks track 1 when the roll is below 0.3, track 2 below 0.6, otherwise track 3, which
        // gives chances of about 30 %, 30 % and 40 %.
        float music_probability = UnityEngine.Random.value;
        if (music_probability < 0.3f)
        {
            music_no = 1;
        }
        else if (music_probability < 0.6f)
        {
            music_no = 2;
        }
        else
        {
            music_no = 3;
        }
        // StarMusic is used when background music is already playing, and SetMusic is used
        // otherwise.
        if (PlaySound.Instance.is_bg_playing)
        {
            PlaySound.Instance.StarMusic("fighting" + music_no, 0.3f);
        }
        else
        {
            PlaySound.Instance.SetMusic("fighting" + music_no);
        }

        // PlayInfor data is initialised before the money, golden and level getters below read it.
        player_info.initAllData();
        cur_game_money = 0;
        cur_game_golden = 0;
        cur_game_exp = 0;
        cur_game_kill_enemy = 0;
        cur_game_rest_mining = 0;
        cur_game_buy_building = 0;
        cur_game_destroy_building = 0;

        all_game_money = player_info.getMoney();
        all_game_golden = player_info.getGolden();
        player_level = player_info.getLevel();

        cur_game_level = player_info.getSelectLevel();
        

        int record_level = PlayInfor.Instance.getGameLevel();

        // The rates are multiplied, not assigned, so they must be 1 on entry. EndGameDealData and
        // the pause menu's reset both set them to 1. Example: replaying level 3 with record 5
        // gives 0.61 for both.
        if(cur_game_level < record_level)
        {
            money_delta *= replay_rate;
            golden_delta *= replay_rate;
        }
        
        LevelName = LevelData.Instance.GetLevelNameById(cur_game_level);

        money_lb.text = all_game_money.ToString();
        golden_lb.text = all_game_golden.ToString();

        // Pools are emptied at the start too, so no pooled object from an earlier scene carries
        // over.
        ClearAllInstance();

        kill_all_time = 1;

        cur_game_reborn_times = 0;
        cur_game_kill_click_times = 0;
    }

    //游戏胜利或失败，准备调到Score画面

    public void EndGame(bool win)
    {
        IsWin = win;

        // The time scale is reset to 1 because the fail box sets it to 0. At 0 the WaitForSeconds
        // in EndGameDealData would never finish and the score scene would not load.
        Time.timeScale = 1;
        if (!IsWin)
        {
            //如果失败显示失败故事对话框
            story_dialog.GetComponent<StoryDialog>().ShowLoseStoryDialog();

            SetFailTips();
        }
        else
        {
            // A win removes any stored tip, so only the latest loss leaves one.
            PlayerPrefs.DeleteKey("FAIL_TIPS");
        }

        StartCoroutine(EndGameDealData());
        LinesGL.ShowLine(false);
    }

    IEnumerator EndGameDealData()
    {
        // Waits 0.1 s of game time before it reads the mining count and tears down the run.
        yield return new WaitForSeconds(0.1f);
        cur_game_rest_mining = mining_scrip.GetMining(); 

        // These statics outlive the scene, so they go back to neutral before the next level runs
        // Init.
        money_delta = 1;
        golden_delta = 1;
        exp_delta = 1;

        kill_all_time = 1;

        //重置ITank
        for (int i = 0; i < ITank.skill.Length; i++)
        {
            ITank.skill[i] = false;
        }

        //重置大炮的伤害幅度
        Cannon.damage_percent = 1f;
        DamageCalculator.building_hp_increase = false;

        ClearAllInstance();
        if (PlaySound.Instance.is_bg_playing)
        {
            PlaySound.Instance.StarMusic("luffy", 0.3f);
        }
        else
        {
            PlaySound.Instance.SetMusic("luffy");
        }
        // The ratio is taken before LoadLevel, while main_base_damage still exists.
        mainbase_blood_present = main_base_damage.hp / main_base_damage.max_hp;
        Application.LoadLevel("ScoreScene");
    }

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
    }

    private void SetFailTips()
    {
        string tips;

        // Picks a tip by level band: 1–3, 4–8, 9–12, 13–16, 17–20, and anything above 20. A level
        // of 0 or below fails the first test and gets the 4–8 tip.
        if (0 < cur_game_level && cur_game_level < 4)
        {
            tips = "敌人很弱小，注意引导，提高指挥技能";
        }
        else if (cur_game_level <= 8)
        {
            tips = "升级和建造更多的建造所，能更容易打败敌人";
        }
        else if (cur_game_level <= 12)
        {
            tips = "升级战车部队吧，强大的战车部队是战胜的希望";
        }
        else if (cur_game_level <= 16)
        {
            tips = "坦克能有效的阻挡攻击，升级坦克吧！";
        }
        else if (cur_game_level <= 20)
        {
            tips = "飞机能扭转战局，提升飞机的等级吧！";
        }
        else
        {
            tips = "升级建造所吧,强大的实力是胜利的保证";
        }

        // Stored under FAIL_TIPS in PlayerPrefs so it outlives the scene change; a win deletes the
        // key.
        PlayerPrefs.SetString("FAIL_TIPS", tips);
    }
}
