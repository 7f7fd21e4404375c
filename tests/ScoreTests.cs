/*
 * Plays ScoreScene from GameControl's static battle results. Battle fills the counters, Scene
 * builds every object that ScoreManager and Skip read, and Engine.Run advances the count-up. Texts
 * returns the nine count labels in a fixed order, from kill XP to total XP, so tests can index
 * into it. Whether the screen finishes or is skipped, the results are saved and Level_End is sent
 * once; tests check this by restarting and by counting events. The last tests call CheckAchieve
 * and the analytics bridge directly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>ScoreScene and the analytics bridge.</summary>
public class ScoreTests : SceneTest
{
    Skip skip;
    UICamera ui;

    /// <summary>GameControl's counters as a battle leaves them, for the selected level.</summary>
    static void Battle(bool win, int buy, int destroyed, float hp, int exp, int kills = 10)
    {
        // Gold collected is always 40, ore 25 and the replay rate 0.61. The level is the one
        // selected in the save.
        GameControl.IsWin = win;
        GameControl.cur_game_buy_building = buy;
        GameControl.cur_game_destroy_building = destroyed;
        GameControl.mainbase_blood_present = hp;
        GameControl.cur_game_exp = exp;
        GameControl.cur_game_kill_enemy = kills;
        GameControl.cur_game_golden = 40;
        GameControl.cur_game_rest_mining = 25;
        GameControl.cur_game_level = PlayInfor.Instance.getSelectLevel();
        GameControl.replay_rate = 0.61f;
    }

    /// <summary>The objects ScoreManager reads, the Skip button, and the achievement dialog prefab.</summary>
    ScoreManager Scene()
    {
        // Kept so tests can read the touch mask an achievement dialog sets.
        ui = Make<UICamera>("UI Root");
        ui.gameObject.AddComponent<TouchLayerControl>();
        GameObject dialog = Engine.Prefab("Public/AchieveAlertDialog");
        dialog.AddComponent<AlertDialog>();
        foreach (string n in new[] { "achieve_name", "achieve_desc", "achieve_award" }) Make<UILabel>(n, dialog);
        Make<UISprite>("achieve_sprite", dialog);

        ScoreManager m = Make<ScoreManager>("ScoreManager");
        m.parent_panel = new GameObject("Panel");
        m.back_btn = Make<BoxCollider>("Back");
        m.home_btn = Make<BoxCollider>("Home");
        m.bank_btn = Make<BoxCollider>("Bank");
        m.ScoreWin = new GameObject("ScoreWin");
        m.GoldWin = new GameObject("GoldWin");
        m.XPWin = new GameObject("XPWin");
        m.Buttom = new GameObject("Buttom");
        m.Icon = Make<UISprite>("Icon");
        m.TitleIsWin = Make<UISprite>("Title").gameObject;
        m.Stars = new[] { 0, 1, 2 }.Select(i => Make<UISprite>("Star" + i).gameObject).ToArray();
        m.LevelName = Make<UILabel>("LevelName").gameObject;
        m.EvaluateLabel = Make<UILabel>("Evaluate").gameObject;
        m.KillEnemyNumLabel = Make<UILabel>("KillEnemyNum").gameObject;
        m.RemainMineLabel = Make<UILabel>("RemainMine").gameObject;
        m.TotalScoreLabel = Make<UILabel>("TotalScore").gameObject;
        m.GoldCollectNumLabel = Make<UILabel>("GoldCollectNum").gameObject;
        m.GoldAwardNumLabel = Make<UILabel>("GoldAwardNum").gameObject;
        m.TotalGoldNumLabel = Make<UILabel>("TotalGoldNum").gameObject;
        m.XPNumLabel = Make<UILabel>("XPNum").gameObject;
        m.GoldAwardNumLabel_Copy = Make<UILabel>("GoldAwardNumCopy").gameObject;
        m.TotalXPLabel = Make<UILabel>("TotalXP").gameObject;
        m.XPSlider = Make<UISlider>("XPSlider");
        m.LevelLabel = Make<UILabel>("Level");
        skip = Make<Skip>("Skip");
        skip.manager = m;
        return m;
    }

    static string[] Texts(ScoreManager m)
    {
        return new[] { m.KillEnemyNumLabel, m.RemainMineLabel, m.TotalScoreLabel, m.GoldCollectNumLabel, m.GoldAwardNumLabel,
            m.TotalGoldNumLabel, m.XPNumLabel, m.GoldAwardNumLabel_Copy, m.TotalXPLabel }.Select(o => o.GetComponent<UILabel>().text).ToArray();
    }

    static int Count(string eventName)
    {
        // Counts by prefix, since an event name can carry a suffix, as Building_Build211 does
        // below.
        return Engine.AnalyticsEvents.Count(e => e[0].StartsWith(eventName));
    }

    [Fact]
    public void ScoreCountsUpToTheEndSavesAndALateSkipCountsNothingTwice()
    {
        Battle(true, 5, 0, 0.9f, 50);
        ScoreManager m = Scene();
        Engine.Run(25);

        // A win with 5 bought, none destroyed and 90% hp earns three stars. Kill XP 201 plus ore
        // 25 makes 226, and the 300 award plus 40 collected makes 340. XP 201 plus the 300 copy
        // totals 501, which reaches player level 2.
        Assert.Equal(new[] { "201", "25", "226", "40", "300", "340", "201", "300", "501" }, Texts(m));
        Assert.All(m.Stars, s => Assert.True(s.activeSelf));
        Assert.Equal("完美的胜利!", m.EvaluateLabel.GetComponent<UILabel>().text);
        Assert.Equal("2", m.LevelLabel.text);
        Assert.True(m.Buttom.activeSelf && m.back_btn.enabled && m.home_btn.enabled && m.bank_btn.enabled);

        // A Skip after the count has finished must not count or save again.
        skip.SendMessage("OnClick");
        Engine.Run(3);
        Assert.Equal(1, Count("Level_End"));

        // Saved: stars, next level unlocked and selected, XP and level, kills; the run's kills and win counted once.
        Restart();
        PlayInfor p = PlayInfor.Instance;
        Assert.Equal(new[] { 3, 2, 2, 501, 2, 10, 10, 1 }, new[] { p.getStars(1), p.getGameLevel(), p.getSelectLevel(),
            p.getExp(), p.getLevel(), p.getNumOfKillEnemy(), p.getAchieveData(2), p.getAchieveData(34) });
        Assert.Equal(500 + 300 + 20 + 20, p.getGolden());
    }

    // Skipped at 1.6 s: every label, star and the bottom bar show at once.
    [Theory]
    [InlineData(true, 1, 1, 0, 0, 2, 0.1f, 50, 3, 3, 300, 501, 2, 2)]   // first win of level 1: 201 kill XP
    [InlineData(true, 3, 3, 0, 5, 1, 0.79f, 40, 1, 1, 100, 140, 4, 1)]  // 5 bought only
    [InlineData(true, 3, 3, 0, 4, 0, 0.8f, 40, 2, 2, 200, 240, 4, 1)]   // none destroyed, hp at 80%
    [InlineData(true, 3, 5, 3, 5, 0, 0.9f, 100, 3, 3, 18, 79, 5, 1)]    // replay, no better: base award and XP x 0.61
    [InlineData(true, 3, 5, 1, 5, 0, 0.5f, 100, 2, 2, 122, 183, 5, 1)]  // replay that beats the stored stars
    [InlineData(false, 3, 3, 0, 5, 0, 0.9f, 100, 0, 0, 30, 30, 3, 1)]   // loss: no stars, no kill XP, no unlock
    public void StarAwardAndXpRules(bool win, int select, int gameLevel, int stored, int buy, int destroyed, float hp, int exp,
        int stars, int savedStars, int award, int xp, int newGameLevel, int playerLevel)
    {
        // Each case sets the unlocked level, the selected level and the stars already stored for
        // it before the battle.
        PlayInfor.Instance.setGameLevel(gameLevel);
        PlayInfor.Instance.setSelectLevel(select);
        PlayInfor.Instance.setStars(select, stored);
        Battle(win, buy, destroyed, hp, exp);
        ScoreManager m = Scene();
        // 1.6 s is partway through the count-up, so the skip must fill every label with its final
        // value at once.
        Engine.Run(1.6f);
        skip.SendMessage("OnClick");

        Assert.Equal(stars, m.Stars.Count(s => s.activeSelf));
        Assert.Equal(award.ToString(), Texts(m)[4]);
        Assert.Equal(xp.ToString(), Texts(m)[8]);
        Assert.Equal((int.Parse(Texts(m)[0]) + 25).ToString(), Texts(m)[2]);   // total: kill XP shown and ore
        Assert.True(m.Buttom.activeSelf);
        Engine.Run(20);
        // Running on after the skip leaves the award unchanged, and the results are still reported
        // once.
        Assert.Equal(award.ToString(), Texts(m)[4]);
        Assert.Equal(1, Count("Level_End"));
        // Player_Upgrade is sent only when the XP lifts the player above level 1.
        Assert.Equal(playerLevel > 1 ? 1 : 0, Count("Player_Upgrade"));

        Restart();
        PlayInfor p = PlayInfor.Instance;
        Assert.Equal(new[] { savedStars, newGameLevel, xp, playerLevel }, new[] { p.getStars(select), p.getGameLevel(), p.getExp(), p.getLevel() });
    }

    [Fact]
    public void SkipWhileTheNextStepIsQueuedCountsNothingAgain()
    {
        Battle(true, 5, 0, 0.9f, 50);
        ScoreManager m = Scene();
        while (Texts(m)[0] != "201") Engine.Frame();
        Engine.Frame();
        skip.SendMessage("OnClick");
        string[] shown = Texts(m);
        Engine.Run(0.5f);   // the ore step queued before the skip would be counting again
        // Labels frozen by the skip must not change when the queued step's time comes.
        Assert.Equal(shown, Texts(m));
    }

    [Fact]
    public void AchievementsReachedUnlockOnceShowAndPayTheirGold()
    {
        // 50 kills and 6 buildings bought reach four achievements at once, each opening a dialog
        // under the panel.
        Battle(true, 6, 0, 0.9f, 50, 50);
        ScoreManager m = Scene();
        Engine.Run(25);

        AlertDialog[] dialogs = m.parent_panel.GetComponentsInChildren<AlertDialog>(true);
        string[] names = dialogs.Select(d => d.transform.FindChild("achieve_name").GetComponent<UILabel>().text).OrderBy(s => s).ToArray();
        Assert.Equal(new[] { "新兵", "小有积蓄", "建设者", "初战告捷" }.OrderBy(s => s), names);
        Transform first = dialogs.First(d => d.transform.FindChild("achieve_name").GetComponent<UILabel>().text == "新兵").transform;
        Assert.Equal("累计消灭50个敌人", first.FindChild("achieve_desc").GetComponent<UILabel>().text);
        Assert.Equal("获得20金币奖励 ！", first.FindChild("achieve_award").GetComponent<UILabel>().text);
        Assert.Equal("achieve_kill", first.FindChild("achieve_sprite").GetComponent<UISprite>().spriteName);
        // While a dialog is open, touch is limited to the dialog layer.
        Assert.Equal(1 << BeginScene.DialogLayer, (int)ui.eventReceiverMask);
        // Gold is 500 at the start, plus the 300 award and 20 for each of the four achievements.
        Assert.Equal(500 + 300 + 4 * 20, PlayInfor.Instance.getGolden());

        Restart();
        // After the restart, a loss reaches no new achievement, so no dialog is built. The four
        // ids stay unlocked and only the loss award of 30 is added to 880.
        Battle(false, 0, 1, 0.5f, 10, 5);
        m = Scene();
        Engine.Run(25);
        Assert.Empty(m.parent_panel.GetComponentsInChildren<AlertDialog>(true));
        Assert.True(new[] { 1, 9, 25, 33 }.All(PlayInfor.Instance.getAchieve));
        Assert.Equal(880 + 30, PlayInfor.Instance.getGolden());
    }

    [Fact]
    public void ARecheckSetsTheStoredTotalsInsteadOfAddingThem()
    {
        // The store already holds 60 kills. A check without a count must set the total from the
        // store, giving 60 instead of 120, which is still short of the 100-kill achievement.
        PlayInfor.Instance.addNumOfKillEnemy(60);
        CheckAchieve.CheckAchievement(CheckAchieve.AchieveType.KillEnemy, 60);   // as a battle's end counts them
        CheckAchieve.CheckAchievement(CheckAchieve.AchieveType.KillEnemy);
        Assert.Equal(60, PlayInfor.Instance.getAchieveData(2));
        Assert.False(PlayInfor.Instance.getAchieve(2));   // 100 kills
    }

    [Fact]
    public void AllFourteenKindsOfATypeAreChecked()
    {
        // Fourteen rows in group 1, where row k needs k kills, so a count of 14 should reach every
        // row.
        string table = "id\tgroup\tkind\tnum\taward\tname\tdescription\tpicutreName\n";
        for (int k = 1; k <= 14; k++) table += k + "\t1\t" + k + "\t" + k + "\t10\tA" + k + "\tD\tachieve_kill\n";
        Engine.Register("Data/AchievementFourteen", new TextAsset(table));
        AchievementData.Instance.InitData("Data/AchievementFourteen");

        Assert.Equal(Enumerable.Range(1, 14), CheckAchieve.CheckAchievement(CheckAchieve.AchieveType.KillEnemy, 14));
    }

    [Fact]
    public void AnalyticsEventsReachTheBridgeWithTheirKeyValues()
    {
        // The second argument is appended to the event name. Pairs become key-value joined by "|".
        AndroidUserDefineEvent.SendEvent("Building_Build", "211", "Building_Type", "2", "Level", "1");
        ItemBuy.is_MM_pay = true;
        // With is_MM_pay set, one call records two events: the suffixed name alone, then the bare
        // name with its values. The finally block clears the static flag so later tests do not see
        // it.
        try { AndroidUserDefineEvent.SendEvent("Game_End", "_1", "Time", "5"); }
        finally { ItemBuy.is_MM_pay = false; }

        Assert.Equal(new[] { "Building_Build211", "Building_Type-2|Level-1" }, Engine.AnalyticsEvents[0]);
        Assert.Equal(new[] { "Game_End_1" }, Engine.AnalyticsEvents[1]);
        Assert.Equal(new[] { "Game_End", "Time-5" }, Engine.AnalyticsEvents[2]);
    }
}
