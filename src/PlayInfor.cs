/*
 * Holds the player's lasting progress: level, experience, two currencies, kill count, stage
 * progress, per-stage stars and achievements. It lives in one object that survives scene loads and
 * is created the first time Instance is read. Numeric fields are kept in memory in the form
 * returned by DesCode.IntToMomey and turned back with IntToView on every read, so each update
 * converts out, changes the value and converts back. Instance first loads saved values with
 * initAllData; when no save flag is found, it seeds defaults with firstInit and writes everything
 * with saveAllData. Most setters change memory only and need their matching save method, while
 * money, golden, selected stage, sign-in and purchase flags are written at once.
 */
using UnityEngine;

public class PlayInfor : MonoBehaviour
{
    public static int VersionCode = 1;
    /// <summary>
    /// Static, so it describes the process rather than one component; initAllData sets it from the
    /// saved flag and saveAllData writes it back.
    /// </summary>
    private static bool FirstInit = false;
    private static PlayInfor instance;

    public static PlayInfor Instance
    {
        get
        {
            // The first read builds the holder object, loads saved data into the new component
            // and, when no save flag was found, seeds and writes defaults.
            if (instance == null)
            {
                GameObject playinfor = new GameObject("PlayInfor");
                DontDestroyOnLoad(playinfor);
                instance = playinfor.AddComponent<PlayInfor>();
                instance.initAllData();
                if (!FirstInit)
                {
                    instance.firstInit();
                    // Set before saveAllData so the flag is written as 1 and later launches load
                    // saved values instead of reseeding.
                    FirstInit = true;
                    instance.saveAllData();
                }
            }
            return instance;
        }
    }
    #region ///// 可存储数据内容
    //////*******************  玩家可保留数据内容 **////bool/int/float  *///////
    int myLevel = 1; //用于显示，与GameLevel不同
    int myMoney;        //金币
    int myGolden;       //钻石
    int myExp;          //经验
    float myExpPercent;  //经验百分比
    int myNumOfEnemyKill;   //击杀敌机数量
    int myGameLevel = 1;   //游戏中的关卡数，也是成就数据
    int selectLevel = 1;   //选择的开始的关卡，小于等于GameLevel
    /// <summary>
    /// Achievement counters and flags are addressed by 1-based id, so ids 1 to 40 map to indexes 0
    /// to 39; unlike stars, no range check is made.
    /// </summary>
    int[] myAchieveData = new int[40];  // 成就参数值数据

    bool[] myAchievement = new bool[40];//  成就数组
    /// <summary>
    /// level_count is static, so it is already 30 when this instance field is created, giving one
    /// slot per stage 1 to 30.
    /// </summary>
    int[] stars = new int[level_count];//关卡评分
    bool hasbuyTank;  // -- 购买了坦克火箭炮激光的任意一个
    string phone_id;
    bool playArrowEffect;
    #endregion

    #region 设置变量名称
    string firstPlayDate = "FirstPlayDate";
    static int level_count = 30;
    
    string phoneidStr = "PHONE_ID";
    string levelStr = "LEVEL_STR";
    string moneyStr = "MONEY_STR";
    string goldenStr = "GOLDEN_STR";
    string expStr = "EXP_STR";
    string exppercentStr = "EXP_PERCENT_STR";
    string numOfkillEnemyStr = "NUM_OF_KILL_ENEMY_STR";
    string gameLevelStr = "GAME_LEVEL";
    string selectLevelStr = "SELECT_LEVEL";

    /// <summary>
    /// Per-item keys are built by appending the array index, e.g. ACHIEVEDATA_STR0 up to
    /// ACHIEVEDATA_STR39.
    /// </summary>
    string achieveDataStr = "ACHIEVEDATA_STR";
    string achieveStr = "ACHIEVE_STR";
    string starsStr = "STARS_STR"; // 星星数量（存放关卡数据）
    string firstinit = "FIRSTINIT_STR";
    string playArrowEffectStr = "ARROWEFFECT_STR";
    string payGiftStr = "PayGift";
    string firstPayStr = "FirstPay";
    string payGiftShowStr = "PayGiftShow";
    string skillSelectTipStr = "SkillSelectTip";

    //每日签到的相关数据
    string signDaysStr = "SIGNDAYS_STR";
    string signRewardStr = "SIGNREWARD_STR";
    string signLastTimeStr = "SIGNLASTTIME_STR";
    string signGetRewardStr = "SIGNGETREWARD_STR";


    #endregion
    #region 计算经验用的临时变量。
    float q = 1.5f; // 级数
    float a1 = 250;// 首级数量
    #endregion

    #region 对外接口

    public void hasTankStatus(bool hasBuyed)
    {
        hasbuyTank = hasBuyed;
    }

    public bool hasbuyedTank()
    {
        return this.hasbuyTank;
    }

    /// <summary>
    /// Resets in-memory values to starting amounts (money 300, golden 500, level and stage 1) and
    /// writes the sign-in defaults, device id, first-play time and VersionCode straight to storage.
    /// The remaining values reach storage only when saveAllData runs afterwards, as the calls in
    /// Instance and initAllData do.
    /// </summary>
    public void firstInit()
    {
        DesCode.SetInt(signDaysStr, 1);
        DesCode.SetString(signLastTimeStr, string.Empty);
        // The text of the Data/SignReward resource becomes the initial reward table.
        DesCode.SetString(signRewardStr, ((TextAsset)Resources.Load("Data/SignReward")).text);
        DesCode.SetInt(signGetRewardStr, 1);

        selectLevel = DesCode.IntToMomey(1);
        myLevel = DesCode.IntToMomey(1);
        myGameLevel = DesCode.IntToMomey(1);
        myGolden = DesCode.IntToMomey(500);  //测试用的初始金币数量
        myMoney = DesCode.IntToMomey(300);    //测试用的初始金钱数量
        myExp = DesCode.IntToMomey(0);
        myExpPercent = DesCode.IntToMomey(0);
        myNumOfEnemyKill = DesCode.IntToMomey(0);
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = DesCode.IntToMomey(0);
        }
        for (int i = 0; i < myAchieveData.Length; i++)
        {
            myAchieveData[i] = DesCode.IntToMomey(0);
        }
        for (int i = 0; i < myAchievement.Length; i++)
        {
            myAchievement[i] = false;
        }
        playArrowEffect = false;
        // Stored so initAllData can later spot a different device.
        phone_id = SystemInfo.deviceUniqueIdentifier;
        DesCode.SetString(phoneidStr, phone_id);
        // Kept as a tick count in text form, which GetFirstPlayTime parses back.
        long ticks = NetTime.GetBeijingTime().Ticks;
        DesCode.SetString(firstPlayDate, ticks.ToString());
        DesCode.SetInt("VersionCode", VersionCode);
    }


    /// <summary>
    /// 每日签到的相关设置
    /// </summary>

    public int getSignDays()
    {
        return DesCode.GetInt(signDaysStr);
    }

    public void setSignDays(int days)
    {
        DesCode.SetInt(signDaysStr, days);
    }

    public string getSignLastTime()
    {
        return DesCode.GetString(signLastTimeStr);
    }

    public void setSignSignLastTime(string lasttime)
    {
        DesCode.SetString(signLastTimeStr, lasttime);
    }

    public string getSignReward()
    {
        return DesCode.GetString(signRewardStr);
    }

    public void setSignReward(string reward)
    {
        DesCode.SetString(signRewardStr, reward);
    }

    public bool getSignGetReward()
    {
        if (DesCode.GetInt(signGetRewardStr) == 1)
            return true;
        else
            return false;
    }

    public void setSignGetReward(bool flag)
    {
        if (flag)
            DesCode.SetInt(signGetRewardStr, 1);
        else
            DesCode.SetInt(signGetRewardStr, 0);
    }

    /// <summary>
    /// Reads the tick count written by firstInit or ChangeFirstPlayTime; if the stored text is not
    /// a number, long.Parse throws FormatException.
    /// </summary>
    public System.DateTime GetFirstPlayTime()
    {
        string firstDate = DesCode.GetString(firstPlayDate);
        long Ticks = long.Parse(firstDate);
        return new System.DateTime(Ticks);
    }

    /// <summary>
    /// Restarts the first-play clock at the current network time and records the current
    /// VersionCode with it.
    /// </summary>
    public void ChangeFirstPlayTime()
    {
        long ticks = NetTime.GetBeijingTime().Ticks;
        DesCode.SetString(firstPlayDate, ticks.ToString());
        DesCode.SetInt("VersionCode", VersionCode);
    }


    public bool getArrowEffect()
    {
        return playArrowEffect;
    }

    /// <summary>
    /// Changes memory only; saveAllData stores the flag as 1 or 0.
    /// </summary>
    public void SetArrowEffect()
    {
        playArrowEffect = true;
    }

    public void resetArrowEffect()
    {
        playArrowEffect = false;
    }

    public int getStars(int levelnum)
    {
        // Stage numbers outside 1 to level_count read as 0 stars, e.g. stage 31 returns 0, while
        // stage 1 reads slot 0.
        if (levelnum < 1 || levelnum > level_count)
        {
            return 0;
        }
        return DesCode.IntToView(stars[levelnum - 1]);
    }

    public void setStars(int levelnum, int starNum)
    {
        // Out-of-range stages are ignored; a valid value stays in memory until saveStarsData or
        // saveAllData.
        if (levelnum < 1 || levelnum > level_count)
        {
            return;
        }
        stars[levelnum - 1] = DesCode.IntToMomey(starNum);
    }

    // 得到成就参数值
    public int getAchieveData(int i)
    {
        // i outside 1 to 40 throws IndexOutOfRangeException.
        return DesCode.IntToView(myAchieveData[i - 1]);
    }

    // 累加
    public void addAchieveData(int i, int num)
    {
        // Converts out, adds, converts back, e.g. a counter of 3 plus 2 keeps the converted form
        // of 5.
        int secnum = DesCode.IntToView(myAchieveData[i - 1]);
        secnum += num;
        myAchieveData[i - 1] = DesCode.IntToMomey(secnum);
    }
    // 设置
    public void setAchieveData(int item, int num)
    {
        myAchieveData[item - 1] = DesCode.IntToMomey(num);
    }

    public bool getAchieve(int i)
    {
        return myAchievement[i - 1];
    }

    public void addAchieve(int i)
    {
        // The flag is set in memory only; saveAchieveData or saveAllData persists it. The event
        // carries the id and its name from AchievementData.
        myAchievement[i - 1] = true;
        AndroidUserDefineEvent.SendEvent("Achievement_Get", i.ToString(), "成就名称", AchievementData.Instance.GetNameById(i));
    }

    public int getMoney()
    {
        return DesCode.IntToView(myMoney);
    }

    public void addMoney(int money)
    {
        int se_money = DesCode.IntToView(myMoney);
        se_money += money;
        myMoney = DesCode.IntToMomey(se_money);
        saveMoneyData();
    }

    public void useMoney(int money)
    {
        // myMoney briefly holds the plain value; the conversion back must run on every path,
        // including the short case. There, e.g. spending 500 from 300 only logs and leaves 300.
        this.myMoney = DesCode.IntToView(myMoney);
        if (this.myMoney >= money)
        {
            this.myMoney -= money;
        }
        else
        {
            Debug.Log("not enough money");
        }
        this.myMoney = DesCode.IntToMomey(myMoney);

        saveMoneyData();
    }

    public void setMoney(int money)
    {
        myMoney = DesCode.IntToMomey(money);
        saveMoneyData();
    }

    public int getGolden()
    {
        return DesCode.IntToView(myGolden);
    }

    public void addGolden(int golden)
    {
        // IntAdd takes the plain amount and the stored value, and its result is kept as the stored
        // form, like addMoney's convert, add and convert back.
        myGolden = DesCode.IntAdd(golden, myGolden);
        saveGoldenData();
    }

    public void useGolden(int golden)
    {
        // Same pattern as useMoney: the plain value is converted back even when the balance is too
        // low.
        myGolden = DesCode.IntToView(myGolden);
        if (myGolden >= golden)
        {
            myGolden -= golden;
        }
        else
        {
            Debug.Log("not enough golden");
        }
        myGolden = DesCode.IntToMomey(myGolden);
        saveGoldenData();
    }

    public void setGolden(int golden)
    {
        myGolden = DesCode.IntToMomey(golden);
        saveGoldenData();
    }

    public void setSelectLevel(int level)
    {
        selectLevel = DesCode.IntToMomey(level);
        // Unlike most setters, the selected stage is written at once.
        DesCode.SetDesInt(selectLevelStr, selectLevel);
    }

    public int getLevel()
    {
        return DesCode.IntToView(myLevel);
    }

    public void addExp(int exp)
    {
        // Only memory changes; saveExp persists experience, level and fraction.
        myExp = DesCode.IntAdd(exp, myExp);
        calExp();
    }

    /// <summary>
    /// Derives level and progress fraction from total experience on a geometric curve with ratio q
    /// of 1.5 and first step a1 of 250. Below 250 the level is 1 and the fraction is exp/250, e.g.
    /// 125 gives level 1 at 0.5.
    /// </summary>
    void calExp()
    {
        // These three fields hold plain values until the conversion at the end, so that step
        // cannot be skipped or the getters would read plain numbers as stored ones.
        myExp = DesCode.IntToView(myExp);
        myExpPercent = DesCode.FloatToView(myExpPercent);
        myLevel = DesCode.IntToView(myLevel);

        float level_value;
        if (myExp < a1)
        {
            myLevel = 1;
            myExpPercent = myExp / a1;
        }
        else
        {
            // a1 is a float, so the division is not truncated; e.g. 500 experience gives log base
            // 1.5 of 3, about 2.71.
            level_value = Mathf.Log(((myExp / a1) + 1), q);
            // The cast truncates, so 2.71 becomes level 2 with a fraction of about 0.71.
            myLevel = (int)level_value;
            myExpPercent = level_value - myLevel;
        }
        myLevel = DesCode.IntToMomey(myLevel);
        myExpPercent = DesCode.FloatToMoney(myExpPercent);
        myExp = DesCode.IntToMomey(myExp);
    }

    /// <summary>
    /// Returns the raw curve position for a given experience, with the integer part as level and
    /// the fraction as progress. It does not apply calExp's below-250 rule.
    /// </summary>
    public float CalExpPercent(float exp)
    {
        return Mathf.Log(((exp / a1) + 1), q);
    }

    public float getExpPercent()
    {
        return DesCode.FloatToView(myExpPercent);
    }

    public int getExp()
    {
        return DesCode.IntToView(myExp);
    }

    public int getNumOfKillEnemy()
    {
        return DesCode.IntToView(myNumOfEnemyKill);
    }

    public void addNumOfKillEnemy(int num)
    {
        // Memory only; saveKillEnemy persists the count.
        myNumOfEnemyKill = DesCode.IntAdd(num, myNumOfEnemyKill);
    }

    public int getGameLevel()
    {
        return DesCode.IntToView(myGameLevel);
    }

    public void setGameLevel(int i)
    {
        // Memory only; saveGameLevel persists it.
        myGameLevel = DesCode.IntToMomey(i);
    }

    public int getSelectLevel()
    {
        return DesCode.IntToView(selectLevel);
    }
    #endregion

    #region 存盘相关内容
    /// <summary>
    /// Deletes the saved progress keys, including the first-init flag that initAllData checks.
    /// In-memory fields, the static FirstInit and the device id, first-play date and VersionCode
    /// keys are left as they are.
    /// </summary>
    public void ClearAllData() { 	
    	//每日签到的相关数据
        DesCode.DeleteDesKey(signDaysStr);
        DesCode.DeleteDesKey(signRewardStr);
        DesCode.DeleteDesKey(signLastTimeStr);
        DesCode.DeleteDesKey(signGetRewardStr);   	
    	DesCode.DeleteDesKey(levelStr);
        DesCode.DeleteDesKey(moneyStr);
        DesCode.DeleteDesKey(goldenStr);
        DesCode.DeleteDesKey(expStr);
        DesCode.DeleteDesKey(exppercentStr);
        DesCode.DeleteDesKey(numOfkillEnemyStr);
        DesCode.DeleteDesKey(gameLevelStr);
        DesCode.DeleteDesKey(selectLevelStr);
        for (int i = 0; i < myAchieveData.Length; i++)
        {
            DesCode.DeleteDesKey(achieveDataStr + i);
        }
        for (int i = 0; i < myAchievement.Length; i++)
        {
            DesCode.DeleteDesKey(achieveStr + i);
        }
        for (int i = 0; i < stars.Length; i++)
        {
            DesCode.DeleteDesKey(starsStr + i);
        }
        DesCode.DeleteDesKey(firstinit);
        DesCode.DeleteDesKey(playArrowEffectStr);
        DesCode.DeleteDesKey(payGiftStr);
        DesCode.DeleteDesKey(firstPayStr);
        DesCode.DeleteDesKey(payGiftShowStr);
        DesCode.DeleteDesKey(skillSelectTipStr);
    }
    
    // 存储所有数据
    public void saveAllData()
    {
        DesCode.SetDesInt(levelStr, myLevel);
        DesCode.SetDesInt(moneyStr, myMoney);
        DesCode.SetDesInt(goldenStr, myGolden);
        DesCode.SetDesInt(expStr, myExp);
        DesCode.SetDesFloat(exppercentStr, myExpPercent);
        DesCode.SetDesInt(numOfkillEnemyStr, myNumOfEnemyKill);
        DesCode.SetDesInt(gameLevelStr, myGameLevel);
        DesCode.SetDesInt(selectLevelStr, selectLevel);
        for (int i = 0; i < myAchieveData.Length; i++)
        {
            DesCode.SetDesInt(achieveDataStr + i, myAchieveData[i]);
        }
        for (int i = 0; i < myAchievement.Length; i++)
        {
            if (myAchievement[i])
            {
                DesCode.SetInt(achieveStr + i, 1);
            }
            else
            {
                DesCode.SetInt(achieveStr + i, 0);
            }
        }
        for (int i = 0; i < stars.Length; i++)
        {
            DesCode.SetDesInt(starsStr + i, stars[i]);
        }
        if (FirstInit)
        {
            DesCode.SetDesInt(firstinit, 1);
        }
        else
        {
            DesCode.SetDesInt(firstinit, 0);
        }
        if (playArrowEffect)
        {
            DesCode.SetInt(playArrowEffectStr, 1);
        }
        else
        {
            DesCode.SetInt(playArrowEffectStr, 0);
        }
    }

    /// <summary>
    /// These one-shot flags read true while the key holds 0 and turn false once the matching setNo
    /// method writes 1.
    /// </summary>
    public bool getSkillSelectTip()
    {
        if (DesCode.GetInt(skillSelectTipStr) == 0)
            return true;
        return false;
    }

    public void setNoSkillSelectTip()
    {
        DesCode.SetInt(skillSelectTipStr, 1);
    }

    public bool getPayGift()
    {
        if (DesCode.GetInt(payGiftStr) == 0)
            return true;

        return false;
    }

    public void setNoPayGift()
    {
        DesCode.SetInt(payGiftStr, 1);
    }

    public bool getPayGiftShow()
    {
        if (DesCode.GetInt(payGiftShowStr) == 0)
            return true;

        return false;
    }

    public void setNoPayGiftShow()
    {
        DesCode.SetInt(payGiftShowStr, 1);
    }

    public bool getFirstPay()
    {
        if (DesCode.GetInt(firstPayStr) == 0)
            return true;
        return false;
    }

    public void setNoFirstPay()
    {
        DesCode.SetInt(firstPayStr, 1);
    }

    //保存关卡星级及解锁情况
    public void saveStarsData()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            DesCode.SetDesInt(starsStr + i, stars[i]);
        }
    }
    //保存游戏存档关卡信息

    public void saveGameLevel()
    {
        DesCode.SetDesInt(gameLevelStr, myGameLevel);
    }

    //保存经验
    public void saveExp()
    {
        DesCode.SetDesInt(levelStr, myLevel);
        DesCode.SetDesInt(expStr, myExp);
        DesCode.SetDesFloat(exppercentStr, myExpPercent);
    }

    public void saveAchieveData()
    {
        for (int i = 0; i < myAchieveData.Length; i++)
        {
            DesCode.SetDesInt(achieveDataStr + i, myAchieveData[i]);
        }
        for (int i = 0; i < myAchievement.Length; i++)
        {
            if (myAchievement[i])
            {
                DesCode.SetInt(achieveStr + i, 1);
            }
            else
            {
                DesCode.SetInt(achieveStr + i, 0);
            }
        }
    }

    public void saveGoldenData()
    {
        DesCode.SetDesInt(goldenStr, myGolden);
    }

    public void saveMoneyData()
    {
        DesCode.SetDesInt(moneyStr, myMoney);
    }

    public void saveKillEnemy()
    {
        DesCode.SetDesInt(numOfkillEnemyStr, myNumOfEnemyKill);
    }

    // 初始化所有数据
    public void initAllData()
    {
        int is_init = DesCode.GetDesInt(firstinit);
        if (DesCode.IntEqual(0, is_init))
        {
            FirstInit = false;
            return;
        }
        else
        {
            FirstInit = true;
        }
        // Values are copied in their stored form, which is what the fields hold at run time. Any
        // unsaved in-memory changes are overwritten.
        myLevel = DesCode.GetDesInt(levelStr);
        myGolden = DesCode.GetDesInt(goldenStr);
        myMoney = DesCode.GetDesInt(moneyStr);
        myExp = DesCode.GetDesInt(expStr);
        myExpPercent = DesCode.GetDesFloat(exppercentStr);
        myNumOfEnemyKill = DesCode.GetDesInt(numOfkillEnemyStr);
        myGameLevel = DesCode.GetDesInt(gameLevelStr);
        selectLevel = DesCode.GetDesInt(selectLevelStr);
        for (int i = 0; i < myAchieveData.Length; i++)
        {
            myAchieveData[i] = DesCode.GetDesInt(achieveDataStr + i);
        }
        for (int i = 0; i < myAchievement.Length; i++)
        {
            int ach = DesCode.GetInt(achieveStr + i);
            if (ach == 0)
            {
                myAchievement[i] = false;
            }
            else
            {
                myAchievement[i] = true;
            }
        }
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i] = DesCode.GetDesInt(starsStr + i);
        }
        int arrow_effect_flag = DesCode.GetInt(playArrowEffectStr);
        if (arrow_effect_flag == 0)
        {
            playArrowEffect = false;
        }
        else
        {
            playArrowEffect = true;
        }

        // 检验ID是否一致，如果不一致，将会执行firstInit()方法
        string idnum = DesCode.GetString(phoneidStr);
        string newr = SystemInfo.deviceUniqueIdentifier;
        if (idnum != newr)
        {
            firstInit();
            saveAllData();
        }
    }
    #endregion
    #region 存档配置相关
    // 只存储选择关卡设置
    public void saveSelectLevelData()
    {
        DesCode.SetDesInt(selectLevelStr, selectLevel);
    }
    #endregion
}
