/*
 * Runs the enemy waves of one level. Start reads the chosen level, its wave count and its
 * '|'-separated spawn-position lists from LevelData, and registers the enemy factories in a table
 * keyed by name. StartGame must come after Start. It schedules LanuchEnemy every 15 seconds. Each
 * call fetches the current wave's spawn string, which GetEnemyData splits into id and count pairs
 * and CreateEnemyInCache routes by enemy type. Some level and wave pairs also freeze time for
 * tutorial tips, place units or open story dialogs. After the last wave, polling counts the active
 * enemies, and a count of zero starts the win sequence.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EnemyControlCenter : MonoBehaviour {

	/// <summary>
	/// The UFO and mine factories are kept as fields instead of in ht_e_factory. CreateEnemyInCache
	/// calls their own spawn methods directly for types 5 to 7 and never passes them through
	/// PushTank.
	/// </summary>
	private UFOFactory ufo_f;
    private MineManager mine_f;

    //关卡信息
    private int curlevel;
    /// <summary>
    /// CheckBuildTip compares this with curlevel, so build tips only appear while the highest
    /// unlocked level is being played.
    /// </summary>
    private int max_unlock_level;
    //波数信息
    private int cur_wave;
    /// <summary>
    /// cur_wave starts at 1 and is incremented after each launch. It therefore exceeds wave_num
    /// once the last wave is out, which is how LanuchEnemy knows to stop.
    /// </summary>
    private int wave_num;

    //进度条、波数、挖矿量
    public UISlider progressbar;
    public UILabel progressbar_wave_lb;
    public UILabel mine_lb;

    //杀光怪物提示
    public GameObject all_kill_tip_go;
    //画线提示
    public GameObject draw_line_tip_go;
    public GameObject hand_move_go;

    public GameObject game_root;
    //炮弹提示
    public GameObject paodan_tip_go;
    public GameObject hand_tip_go;
    //造单位提示
    public GameObject build_tip_go;
    public LabelEffect show_label;
    //胜利之后
    public GameObject game_win_tips;

    private GameObject main_base;
    private BuildingFactory building_factory;
    private GameControl game_control;

    //剧情hi话
    public GameObject story_dialog;

    public Transform enemy_panel;

    //杀光怪物特效
    public GameObject kill_all_obj;

    //造东西的特效
    public GameObject build_obj;

    // Hashtable for encapsulation the enemyfactory
    private Hashtable ht_e_factory = new Hashtable();

    private string type_name = string.Empty;

    //出怪地点
    private string[] pos_arr = new string[25];
    //mine地点
    private int cur_ufo_pos;
    /// <summary>
    /// These are cursors into the position lists. Each spawned mine, tool or UFO moves its own
    /// cursor on by one.
    /// </summary>
    private int cur_mine_pos;
    private int cur_tool_pos;
    /// <summary>
    /// Start replaces these arrays with the split LevelData strings. Mine and tool positions are
    /// read with the cursor modulo 8 and modulo 4, so they are reused in turn. UFO positions are
    /// read with the raw cursor.
    /// </summary>
    string[] ufo_pos_arr = new string[4];
    string[] mine_pos_arr = new string[8];
    string[] tool_pos_arr = new string[4];

    /// <summary>
    /// CalEnemyLeft writes this value and CheckEnemyLeft reads it. Because it is public static, it
    /// is one shared value that other classes can reach.
    /// </summary>
    public static int enemy_left_num = 0;

    /// <summary>
    /// boss_index moves by 2 modulo 8 for each boss. Starting from 1 it stays odd: 1, 3, 5, 7, then
    /// (7+2)%8 gives 1 again. enemy_index cycles 1 to 8 for the level 1, wave 10 spread.
    /// </summary>
    private int boss_index = 1;
    private int enemy_index = 1;

    /// <summary>
    /// Shared builder for label text and LevelData keys. Every use clears it with Remove(0, Length)
    /// first, so one string must be finished before the next is built.
    /// </summary>
    private System.Text.StringBuilder string_temp = new System.Text.StringBuilder();

    void Start() {
        game_control = gameObject.GetComponent<GameControl>();
        main_base = GameObject.Find("MainBase");
        building_factory = main_base.GetComponent<BuildingFactory>();

        InitEnemyFactory();

        curlevel = PlayInfor.Instance.getSelectLevel();
        max_unlock_level = PlayInfor.Instance.getGameLevel();

        // The build effect shows from level 3 on. Level 2 turns it on later, in CheckBuildTip at
        // wave 3.
        if (curlevel > 2)  build_obj.SetActive(true);
        else build_obj.SetActive(false);

        if (curlevel == 1)  kill_all_obj.SetActive(false);
        else  kill_all_obj.SetActive(true);

        // Wave 1's progress is written here because LanuchEnemy skips the progress update when
        // cur_wave is 1. For example, wave_num 10 gives a slider value of 0.1 and the label
        // "1/10".
        cur_wave = 1;
        GameControl.cur_game_wave = cur_wave;
        wave_num = LevelData.Instance.GetWaveNumByID(curlevel);
        progressbar.value = (float)cur_wave / (float)wave_num;
        progressbar_wave_lb.text = string_temp.Remove(0, string_temp.Length).Append(cur_wave).Append("/").Append(wave_num).ToString();

        cur_ufo_pos = 0;
        cur_mine_pos = 0;
        boss_index = 1;

        // PushTank reads pos_arr as pos_arr[cur_wave - 1], so the list holds one spawn point per
        // wave.
        pos_arr = LevelData.Instance.GetPositionByID(curlevel).Split('|');
        ufo_pos_arr = LevelData.Instance.GetUFOPositionByID(curlevel).Split('|');
        mine_pos_arr = LevelData.Instance.GetMineMountainPositionByID(curlevel).Split('|');
        tool_pos_arr = LevelData.Instance.GetToolPositionByID(curlevel).Split('|');
    }

    /// <summary>
    /// The first wave launches 2 seconds after this call and the next ones every 15 seconds.
    /// InvokeRepeating follows scaled time, so the tips that set Time.timeScale to 0 also hold back
    /// the waves.
    /// </summary>
    public void StartGame()
    {
        if (curlevel == 1) {
            StartCoroutine(ShowDrawLineTip());
        }
        InvokeRepeating("LanuchEnemy", 2.0f, 15.0f);
    }

    //初始化enemy的工厂
    private void InitEnemyFactory() {
        // All factory components sit on the one EnemyFactory object. The four enemy factories are
        // stored under their class names, which are the same strings CreateEnemyInCache writes
        // into type_name.
        GameObject factory_root = GameObject.Find("EnemyFactory");
        
        EnemyFactory car_factory = factory_root.GetComponent<EnemyCarFactory>();
        // PushTank calls the one-argument SetFactory again before every batch to set the id for
        // that batch.
        car_factory.SetFactory(1011, 3);
        ht_e_factory.Add("EnemyCarFactory", car_factory);

        EnemyFactory tank_factory = factory_root.GetComponent<EnemyTankFactory>();
        tank_factory.SetFactory(2021, 3);
        ht_e_factory.Add("EnemyTankFactory", tank_factory);

        EnemyFactory plane_factory = factory_root.GetComponent<EnemyPlaneFactory>();
        plane_factory.SetFactory(3031, 3);
        ht_e_factory.Add("EnemyPlaneFactory", plane_factory);

        EnemyFactory boss_factory = factory_root.GetComponent<EnemyBossFactory>();
        boss_factory.SetFactory(4031, 3);
        ht_e_factory.Add("EnemyBossFactory", boss_factory);

        mine_f = factory_root.GetComponent<MineManager>();
        mine_f.SetFactory(5041);

        ufo_f = factory_root.GetComponent<UFOFactory>();
        ufo_f.SetFactory(7061);
    }

    /// <summary>
    /// Looks the name up in ht_e_factory and casts the entry; a name that was never registered
    /// gives null.
    /// </summary>
    private EnemyFactory GetEnemyFactory(string factory_name)
    {
        if (ht_e_factory.ContainsKey(factory_name))
            return (EnemyFactory)ht_e_factory[factory_name];
        return null;
    }

    /// <summary>
    /// Level 1 tutorial. Touch is disabled after 0.05 s, then 2 s later time is frozen and the
    /// line-drawing tip appears.
    /// </summary>
    private IEnumerator ShowDrawLineTip()
    {
        yield return new WaitForSeconds(0.05f);
        TouchLayerControl.SetGameTouchWithTips(false);
        yield return new WaitForSeconds(2.0f);
        // Before time is frozen, the current time scale is saved, raised to at least 1. A scale of
        // 0.5 is saved as 1 and a scale of 2 as 2.
        GameControl.orig_timescale = Time.timeScale < 1.0f ? 1.0f : Time.timeScale;
        Time.timeScale = 0.0f;
        game_root.transform.position = new Vector3(0, 0, 0);
        draw_line_tip_go.SetActive(true);

        AndroidKeyEvent.IsCanClickBackKey = false;

        main_base.SetActive(false);
        // ignoretimescale lets the hand keep looping between the two local points while
        // Time.timeScale is 0.
        iTween.MoveTo(hand_move_go.gameObject, iTween.Hash("path", new Vector3[] { new Vector3(35, -15, 0), new Vector3(157, 154, 0) }, "ignoretimescale", true, "islocal", true, "looptype", "loop", "time", 4.0f));
    }

    /// <summary>
    /// Started at level 1, wave 4, after the two units are placed. It shows the cannonball tip 2 s
    /// later and moves ROOT back to the origin.
    /// </summary>
    private IEnumerator ShowPaoDanTip()
    {
        yield return new WaitForSeconds(2.0f);
        paodan_tip_go.SetActive(true);
        paodan_tip_go.GetComponent<PaodanTipsCheck>().StartCheck();
        TweenPosition.Begin(GameObject.Find("ROOT"), 0.5f, Vector3.zero);
        // Unlike the draw-line hand, this tween follows the time scale and waits 0.8 s before it
        // loops.
        iTween.MoveTo(hand_tip_go.gameObject, iTween.Hash("position", new Vector3(75, 223.8707f, 0), "islocal", true, "ignoretimescale", false, "delay", 0.8f, "looptype", "loop", "time", 3.0f));
    }

    /// <summary>
    /// Win sequence: ROOT slides to the origin over 0.5 s, and the win tips play their effect for 8
    /// seconds. Only then is GameControl.EndGame(true) called.
    /// </summary>
    private IEnumerator WaitToEndGame()
    {
        TouchLayerControl.SetGameTouchWithDialog(true);
        TweenPosition.Begin(GameObject.Find("ROOT"), 0.5f, Vector3.zero);
        yield return new WaitForSeconds(0.5f);

        game_win_tips.SetActive(true);
        game_win_tips.transform.localPosition = new Vector3(0, 0, 0);

        StartCoroutine(game_win_tips.GetComponent<LevelEndTips>().ShowEffect());
        yield return new WaitForSeconds(8);

        game_control.EndGame(true);
        TouchLayerControl.SetGameTouchWithDialog(true);
    }

    /// <summary>
    /// Waits 0.5 s, saves the time scale the same way as ShowDrawLineTip, freezes time and shows
    /// the build tip selected in CheckBuildTip.
    /// </summary>
    private IEnumerator WaitToBuildTip()
    {
        yield return new WaitForSeconds(0.5f);
        TouchLayerControl.SetGameTouchWithDialog(false);
        GameControl.orig_timescale = Time.timeScale < 1.0f ? 1.0f : Time.timeScale;
        Time.timeScale = 0.0f;
        build_tip_go.SetActive(true);

        AndroidKeyEvent.IsCanClickBackKey = false;
    }

    //设置剩余怪物数量
    void SetEnemyNumber(int number) {
        // Shows 完成！ at zero; otherwise a count of 3 becomes "3 Left". After the last wave,
        // CheckEnemyLeft calls this every 0.5 s.
        if (number == 0) progressbar_wave_lb.text = "完成！";
        else
            progressbar_wave_lb.text = string_temp.Remove(0, string_temp.Length).Append(number).Append(" Left").ToString();
    }

    //出怪函数
    void LanuchEnemy() {
        // Runs once per InvokeRepeating tick. With wave_num 10, the eleventh tick only cancels the
        // repeat and launches nothing.
        if (cur_wave > wave_num) {
            CancelInvoke("LanuchEnemy");
        } else {
            GameControl.cur_game_wave = cur_wave;
            // CheckBuildTip runs before this wave spawns and sees cur_wave before the increment at
            // the end.
            CheckBuildTip();
            //第二关 “斩首行动”
            if (curlevel == 1 && cur_wave == 4) {
                // At level 1, wave 4, two units are placed at fixed offsets from the main base's
                // world position: (-84, -149) and (75, -153). The cannonball tip starts after
                // them.
                float x = main_base.transform.position.x;
                float y = main_base.transform.position.y;
                
                //构建模块
                BuildingFactory.building_id = "157";
                building_factory.Creator(new Vector3(x + (-84), y + (-149), 0), 4);
                //构建战车
                BuildingFactory.building_id = "544";
                building_factory.Creator(new Vector3(x + 75, y + (-153), 0), 3);
                StartCoroutine(ShowPaoDanTip());
            }
            //出现剧情hi话
            if (cur_wave == DialogData.Instance.GetWaveByID((curlevel * 100) + cur_wave)) {
                story_dialog.GetComponent<StoryDialog>().ShowStoryDialog(curlevel, cur_wave);
            }

            //最后一个波刷之后，显示最后一个波的特效
            if (cur_wave == wave_num) {
                show_label.ShowLabel("最后一波攻势!");
                if (curlevel == 1)
                {
                    StartCoroutine(FirstLevelLastWave());
                }
                InvokeRepeating("CalEnemyLeft", 2, 1.0f);
                InvokeRepeating("CheckEnemyLeft", 2.5f, 0.5f);
            }
            // Wave 1's progress was already written in Start.
            if (cur_wave != 1) {
                progressbar.value = (float)cur_wave / (float)wave_num;
                progressbar_wave_lb.text = string_temp.Remove(0, string_temp.Length).Append(cur_wave).Append("/").Append(wave_num).ToString();
            }
            
            // The spawn string is LevelData's "wave<N>" property for this level, for example
            // "wave3". It is parsed before cur_wave advances, so PushTank still sees the number of
            // the wave being launched.
            GetEnemyData(LevelData.Instance.GetProperty(string_temp.Remove(0, string_temp.Length).Append("wave").Append(cur_wave).ToString(), curlevel));
            cur_wave++;
        }
    }

    //检查造东西提示
    private void CheckBuildTip() {
        // Replaying an earlier level skips every build tip below.
        if (curlevel != max_unlock_level)
            return;
        // int.Parse throws if the mining label does not hold a plain integer.
        int cur_mine_num = int.Parse(mine_lb.text);
        Mining mine_script = GameObject.Find("Lb_Cur_Mining").GetComponent<Mining>();

        // Each tutorial branch follows the same steps. It raises the unit's status to at least 1.
        // Only if the status is exactly 1 does it select the tip type, top mining up to the unit's
        // build cost and pause for the tip. For example, 40 mined against a cost of 100 adds 60.
        if (curlevel == 2 && cur_wave == 3) {   //造战车
            build_obj.SetActive(true);          //添加造东西的特效
            if (TankStatusInfor.Instance.getTankStatus(1, 2) < 1)
                TankStatusInfor.Instance.setTankStatus(1, 2, 1);
            if (TankStatusInfor.Instance.getTankStatus(1, 2) == 1) {
                BuildTip.curren_type = BuildTip.TipType.BuildCar;
                if (cur_mine_num < TankData.Instance.GetBuildingCostById(121))
                    mine_script.AddMining(TankData.Instance.GetBuildingCostById(121) - cur_mine_num);
                StartCoroutine(WaitToBuildTip());
            } else {
                build_obj.SetActive(true);
            }
        }
        if (curlevel == 4 && cur_wave == 2) { //造采石车
            if (TankStatusInfor.Instance.getTankStatus(4, 1) < 1)
                TankStatusInfor.Instance.setTankStatus(4, 1, 1);
            if (TankStatusInfor.Instance.getTankStatus(4, 1) == 1) {
                BuildTip.curren_type = BuildTip.TipType.BuildMineCar;
                if (cur_mine_num < TankData.Instance.GetBuildingCostById(411))
                    mine_script.AddMining(TankData.Instance.GetBuildingCostById(411) - cur_mine_num);
                StartCoroutine(WaitToBuildTip());
            }
        }
        if (curlevel == 5 && cur_wave == 2) { //造坦克
            if (TankStatusInfor.Instance.getTankStatus(2, 1) < 1)
                TankStatusInfor.Instance.setTankStatus(2, 1, 1);
            if (TankStatusInfor.Instance.getTankStatus(2, 1) == 1) {
                BuildTip.curren_type = BuildTip.TipType.BuildTank;
                if (cur_mine_num < TankData.Instance.GetBuildingCostById(211))
                    mine_script.AddMining(TankData.Instance.GetBuildingCostById(211) - cur_mine_num);
                StartCoroutine(WaitToBuildTip());
            }
        }
        if (curlevel == 7 && cur_wave == 2) { //造机甲
            if (TankStatusInfor.Instance.getTankStatus(3, 1) < 1)
                TankStatusInfor.Instance.setTankStatus(3, 1, 1);
            if (TankStatusInfor.Instance.getTankStatus(3, 1) == 1) {
                BuildTip.curren_type = BuildTip.TipType.BuildPlane;
                if (cur_mine_num < TankData.Instance.GetBuildingCostById(311))
                    mine_script.AddMining(TankData.Instance.GetBuildingCostById(311) - cur_mine_num);
                StartCoroutine(WaitToBuildTip());
            }
        }
        if (curlevel == 8 && cur_wave == 2) { //造炮台
            if (TankStatusInfor.Instance.getTankStatus(5, 1) < 1)
                TankStatusInfor.Instance.setTankStatus(5, 1, 1);
            if (TankStatusInfor.Instance.getTankStatus(5, 1) == 1) {
                BuildTip.curren_type = BuildTip.TipType.BuildCannon;
                if (cur_mine_num < TankData.Instance.GetBuildingCostById(511))
                    mine_script.AddMining(TankData.Instance.GetBuildingCostById(511) - cur_mine_num);
                StartCoroutine(WaitToBuildTip());
            }
        }
    }

    //第一关最后一波的延时
    private IEnumerator FirstLevelLastWave() {
        // Ten seconds after level 1's last wave starts, time freezes and the kill-all tip appears.
        // The time scale is saved the same way as in ShowDrawLineTip.
        yield return new WaitForSeconds(10.0f);
        TouchLayerControl.SetGameTouchWithDialog(false);
        GameControl.orig_timescale = Time.timeScale < 1.0f ? 1.0f : Time.timeScale;
        Time.timeScale = 0.0f;
        all_kill_tip_go.SetActive(true);
        AndroidKeyEvent.IsCanClickBackKey = false;
    }

    //计算剩余敌人数量
    private void CalEnemyLeft() {
        // EnemyFactory.Recycle deactivates enemies instead of destroying them, so only the active
        // children of enemy_panel are counted.
        int left_num = 0;
        for (int i = 0; i < enemy_panel.childCount; i++) {
            if (enemy_panel.GetChild(i).gameObject.activeSelf)
                left_num++;
        }
        if (left_num != enemy_left_num)
            enemy_left_num = left_num;
    }

    //检查剩余敌人数量
    private void CheckEnemyLeft() {
        // At zero only CheckEnemyLeft's repeat is cancelled; CalEnemyLeft keeps running.
        SetEnemyNumber(enemy_left_num);
        if (enemy_left_num == 0) {
            CancelInvoke("CheckEnemyLeft");
            StartCoroutine(WaitToEndGame());
        }
    }

    //批量刷怪
    private void PushTank(int id, int num, string type) {
        // The looked-up factory gets this batch's enemy id, then num enemies are launched under
        // one of three spawn-point rules.
        EnemyFactory factory = GetEnemyFactory(type);
        factory.SetFactory(id);
        // Bosses take spawn points from boss_index, stepping by 2 modulo 8.
        if (boss_index > 8)
            boss_index = 1;
        if (type == "EnemyBossFactory") {
            for (int i = 0; i < num; i++) {
                factory.LanuchEnemy(boss_index);
                boss_index += 2;
                boss_index %= 8;
            }
        } else {
            // Level 1, wave 10 spreads enemies over points 1 to 8 in turn. Starting at 7 gives 7,
            // 8, 1, 2.
            if (curlevel == 1 && cur_wave == 10) {
                for (int i = 0; i < num; i++) {
                    factory.LanuchEnemy(enemy_index);
                    if (enemy_index >= 8) enemy_index = 1;
                    else enemy_index++;
                }
            } else {
                // Otherwise the whole batch uses the wave's single spawn point. At level 1, wave
                // 1, each enemy is also forced onto the full route.
                for (int i = 0; i < num; i++) {
                    if (curlevel == 1 && cur_wave == 1) {
                        factory.LanuchEnemy(int.Parse(pos_arr[cur_wave - 1]), true);
                    }
                    else
                        factory.LanuchEnemy(int.Parse(pos_arr[cur_wave - 1]));
                }
            }
        }
    }

    //创建对象
    private void CreateEnemyInCache(int id, int num) {
        // Types 1 to 4 choose a factory name for PushTank. Types 5 to 7 spawn directly at the next
        // stored positions and return early. For example, three type-5 spawns with cur_mine_pos at
        // 6 use mine positions 6, 7 and 0.
        int type = EnemyData.Instance.GetTypeByID(id);
        switch (type) {
            case 1://车型敌人
                type_name = "EnemyCarFactory";
                break;
            case 2://坦克型
                type_name = "EnemyTankFactory";
                break;
            case 3://机甲型
                type_name = "EnemyPlaneFactory";
                break;
            case 4://boss类
                type_name = "EnemyBossFactory";
                break;
            case 5://矿山类
                for (int i = 0; i < num; i++) {
                    mine_f.Create(id, int.Parse(mine_pos_arr[cur_mine_pos % 8]));
                    cur_mine_pos++;
                }
                break;
            case 6://炮塔类
                for (int i = 0; i < num; i++) {
                    mine_f.Create(id, int.Parse(tool_pos_arr[cur_tool_pos % 4]));
                    cur_tool_pos++;
                }
                break;
            case 7://战斗机类
                for (int i = 0; i < num; i++) {
                    ufo_f.LanuchUFO(int.Parse(ufo_pos_arr[cur_ufo_pos]));
                    cur_ufo_pos++;
                }
                break;
        }
        if (type == 5 || type == 6 || type == 7)
            return;
        PushTank(id, num, type_name);
    }

    //执行波数操作
    public void GetEnemyData(string data) {
        // Wave strings have the form id*count&id*count. "101*3&205*2" spawns three of id 101, then
        // two of id 205. Each pair spawns as soon as it is parsed, so earlier pairs are already
        // out if a later pair lacks '*' and value[1] throws.
        string[] wave_data = data.Split('&');
        string[] enemy_id = new string[wave_data.Length];
        int[] enemy_num = new int[wave_data.Length];
        for (int i = 0; i < wave_data.Length; i++) {
            string[] value = wave_data[i].Split('*');
            enemy_id[i] = value[0];
            enemy_num[i] = Convert.ToInt32(value[1]);
            CreateEnemyInCache(int.Parse(enemy_id[i]), enemy_num[i]);
        }
    }
}
