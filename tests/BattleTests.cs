/*
 * Play whole battles through BattleScene and check what a player would see. Each test builds a
 * level, advances time with Play or Engine, and sends OnClick as a tap. It then checks labels,
 * active objects, time scale, saved money, analytics events, PlayerPrefs and GameControl's static
 * counters. Covered are the level start, the wave timing, reviving and the bank, winning, losing,
 * and paying for packs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>GameScene: level start, waves, revive, win and loss, bank, from the scripts the engine and NGUI call.</summary>
public class BattleTests : SceneTest
{
    /// <summary>
    /// Reads the current tk2dSprite name of an object found by name.
    /// </summary>
    static string Sprite(string name) { return GameObject.Find(name).GetComponent<tk2dSprite>().CurrentSprite.name; }

    [Fact]
    public void LevelStartsWithTitleLabelsReplayRateThenWaves()
    {
        // The counters start at 7 to show that the level start resets them to 0. Three music clips
        // are registered so PlaySound can play the one GameControl.music_no picks.
        BattleScene s = BattleScene.Build(3, reached: 5, money: 300);
        GameControl.cur_game_kill_enemy = GameControl.cur_game_money = 7;
        for (int n = 1; n <= 3; n++) Engine.Register("Sound/fighting" + n, new AudioClip { name = "fighting" + n });
        Engine.Frame();
        Assert.Contains(GameObject.Find("PlaySound").GetComponentsInChildren<AudioSource>(),
            a => a.isPlaying && a.clip.name == "fighting" + GameControl.music_no);
        Assert.Equal((0, 0), (GameControl.cur_game_kill_enemy, GameControl.cur_game_money));
        Assert.Equal("第 3 关", s.LevelTitle.text);
        Assert.Equal("矿区争夺", s.LevelName.text);
        Assert.StartsWith("__", s.Tip.text);
        Assert.Equal("300", s.Money.text);
        Assert.Equal("500", s.Golden.text);
        Assert.Equal("1/11", s.Wave.text);
        Assert.Equal(0.61f, GameControl.money_delta);
        Assert.Equal(("snow_map", "wasteland"), (Sprite("Map"), Sprite("Tile")));
        // No launch is scheduled while the curtain shows. After six seconds the curtain is gone
        // and enemies are being launched.
        Assert.False(s.Center.IsInvoking("LanuchEnemy"));
        Engine.Run(6);
        Assert.False(s.Curtain.activeSelf);
        Assert.True(s.Center.IsInvoking("LanuchEnemy"));
        Assert.StartsWith("cloud", Sprite("Cloud2"));
        Assert.True(GameObject.Find("Cloud2").transform.localPosition.y < 900);
    }

    [Fact]
    public void WavesComeEvery15sAlongTheirRoadsAndWearDownTheBase()
    {
        // Level 9: waves "5042*2&1011*4", "2021*4&1011*2", "7061*1&3031*4" from start points 6, 7, 1;
        // mines at 2|3, the UFO at 3.
        BattleScene s = BattleScene.Build(9);
        // Eight seconds clears the curtain and brings the first wave.
        s.Play(8);
        Assert.Equal("1/14", s.Wave.text);
        Enemy car = s.Enemies()[0];
        Assert.Equal(4, s.Enemies().Count(e => e.id == 1011));
        // The car starts on one of the two lines of road 6.
        Assert.Contains(car.path_list[0], new[] { EnemyRoad.car_path6[0, 0], EnemyRoad.car_path6[1, 0] });
        // The level's mines 2 and 3 sit at mine_pos indices 1 and 2.
        Assert.Equal(new[] { EnemyRoad.mine_pos[1], EnemyRoad.mine_pos[2] },
            GameObject.FindGameObjectsWithTag("MineMountain").Select(m => m.transform.localPosition));
        Assert.Contains(s.Marks.GetComponentsInChildren<EnemyMark>(), m => m.transform.localPosition.y == -390f);
        float nearest = float.MaxValue;
        // Single frames while tracking the car's closest approach to its first road point. By the
        // end the second wave has come.
        for (int i = 0; i < 450; i++)
        {
            s.Play(Engine.Step);
            nearest = Math.Min(nearest, Vector3.Distance(car.transform.localPosition, car.path_list[0]));
        }
        Assert.True(nearest < 12, "the car passes its road's first point");
        Assert.Equal("2/14", s.Wave.text);
        Assert.Equal(4, s.Enemies().Count(e => e is EnemyTank));
        Assert.True(s.BaseHp.hp < s.BaseHp.max_hp, "enemies shoot at the base");
        s.Play(15);
        // The progress bar matches the wave label: 3 of 14.
        Assert.Equal(("3/14", 3f / 14), (s.Wave.text, s.Progress.value));
        Assert.Equal(4, s.Enemies().Count(e => e is EnemyPlane));
        Assert.Equal(EnemyRoad.ufo_path2, s.PanelGame.GetComponentInChildren<UFO>().path_list);
    }

    [Fact]
    public void FallenBaseRevivesFor200ThenOpensTheBankWhenMoneyIsShort()
    {
        // With 300 money, the first revive costs 200 and leaves 100, and one coin then raises it
        // to 130. The second revive costs 400, more than 130, so the bank opens instead.
        BattleScene s = BattleScene.Build(2, money: 300);
        s.Play(9);
        Assert.Equal(2, s.Enemies().Length);
        s.Fall();
        Assert.True(s.FailBox.activeSelf);
        Assert.Equal(("200", 0f), (s.RevivePrice.text, Time.timeScale));
        Engine.Run(2);
        Assert.InRange(int.Parse(s.ReviveTime.text), 5, 7);
        s.Revive.SendMessage("OnClick");
        Assert.False(s.FailBox.activeSelf);
        Assert.Equal(("100", 100, 1f), (s.Money.text, PlayInfor.Instance.getMoney(), Time.timeScale));
        Assert.Contains(Engine.AnalyticsEvents, e => e[0] == "Player_Reborn");
        s.Play(6);
        Assert.Empty(s.Enemies());
        Assert.Equal(800f, s.BaseHp.hp);
        Assert.True(s.MainBase.collider.enabled && s.MainBase.transform.FindChild("SelfCarPlatform").gameObject.activeSelf);
        GoldenMoneyPool.Instance.PlaceMoney(Vector3.zero);
        Engine.Frame();
        GameObject.Find("EffectPanel").GetComponentInChildren<GoldenMoney>().SendMessage("OnClick");
        Assert.Equal("130", s.Money.text);   // a coin after the revive counts on from the money left

        s.Fall();
        Assert.Equal("400", s.RevivePrice.text);
        s.Revive.SendMessage("OnClick");
        Assert.True(s.Bank.activeSelf && s.BankList.activeSelf);
        Assert.Equal("130", s.BankMoney.text);
        // The countdown label stays frozen while the bank is open, and for two frames after it
        // closes.
        string left = s.ReviveTime.text;
        Engine.Run(3);
        Assert.Equal(left, s.ReviveTime.text);
        Assert.True(s.FailBox.activeSelf);
        s.BankList.transform.FindChild("Bank_back").SendMessage("OnClick");
        Engine.Frames(2);
        Assert.Equal(left, s.ReviveTime.text);   // the bank used up no revive time
    }

    [Fact]
    public void ClearingTheLastWaveWinsAndLoadsScoreScene()
    {
        // Level 2 has 11 waves. Each is killed, then 15 seconds pass before the next, and 4
        // seconds after the last. The old fail tip and the repair skill flag must both be cleared
        // by the win.
        BattleScene s = BattleScene.Build(2, reached: 3);
        PlayerPrefs.SetString("FAIL_TIPS", "old");
        DamageCalculator.building_hp_increase = true;   // skill 6, the base repair
        s.Play(8);
        for (int wave = 1; wave <= 11; wave++)
        {
            s.Kill();
            s.Play(wave < 11 ? 15 : 4);
        }
        Assert.Equal("完成！", s.Wave.text);
        Assert.True(s.WinTips.activeSelf);
        s.Play(9);
        Assert.Equal("ScoreScene", Application.loadedLevelName);
        Assert.True(GameControl.IsWin);
        Assert.Equal((38, 190), (GameControl.cur_game_kill_enemy, GameControl.cur_game_exp));
        Assert.Equal("", PlayerPrefs.GetString("FAIL_TIPS"));
        Assert.False(DamageCalculator.building_hp_increase);
    }

    [Fact]
    public void CountdownEndsInLossWithTheLoseStoryAndFailTips()
    {
        // Enemies are killed at 10 seconds, then the base falls. The nine seconds that follow
        // outlast the revive countdown, which shows the lose story and saves the fail tip.
        BattleScene s = BattleScene.Build(2);
        s.Play(10);
        s.Kill();
        s.Play(1);
        s.Fall();
        Engine.Run(9);
        Assert.False(s.FailBox.activeSelf);
        Assert.True(s.Dialog.activeSelf);
        Assert.Equal("我们的基地失守了……", s.Dialog.transform.FindChild("Left").FindChild("text").GetComponent<UILabel>().text);
        Assert.Equal("敌人很弱小，注意引导，提高指挥技能", PlayerPrefs.GetString("FAIL_TIPS"));
        s.Play(1);
        Assert.Equal("ScoreScene", Application.loadedLevelName);
        Assert.False(GameControl.IsWin);
        Assert.Equal(2, GameControl.cur_game_kill_enemy);
    }

    [Fact]
    public void BankListsPacksFailedPaymentCreditsNothingPaidPackIsDoubledOnlyFirstTime()
    {
        // With no money, the first revive opens the bank. The default pay answer fails, so nothing
        // is credited. Setting "success" credits the pack and closes both windows.
        BattleScene s = BattleScene.Build(2, money: 0);
        Engine.Frame();
        s.Fall();
        s.Revive.SendMessage("OnClick");
        Engine.Frame();
        Transform grid = s.BankList.transform.FindChild("Grid");
        Assert.Equal(new[] { "1", "2", "3", "4" }, grid.Cast<Transform>().Select(t => t.name));
        Assert.Equal(("600 游戏币", "￥ 5"), (grid.GetChild(1).FindChild("Description").GetComponent<UILabel>().text,
            grid.GetChild(1).FindChild("BtnLabel").GetComponent<UILabel>().text));
        GameObject pack = grid.GetChild(0).gameObject;
        pack.SendMessage("OnClick");
        Engine.Frames(2);
        Assert.Equal(0, PlayInfor.Instance.getMoney());
        Assert.True(s.Bank.activeSelf);
        Assert.Contains(Engine.AnalyticsEvents, e => e[0] == "Pay_Fail");

        Engine.PayAnswer = "success";
        pack.SendMessage("OnClick");
        Engine.Frames(2);
        Assert.Equal((200, "200"), (PlayInfor.Instance.getMoney(), s.Money.text));
        Assert.False(s.Bank.activeSelf || s.FailBox.activeSelf);

        // After a second fall the same pack is bought again. Money ends at 0 with the bank and
        // fail box closed.
        s.Play(6);
        s.Fall();
        s.Revive.SendMessage("OnClick");
        Engine.PayAnswer = "success";
        pack.SendMessage("OnClick");
        Engine.Frames(2);
        Assert.Equal(0, PlayInfor.Instance.getMoney());
        Assert.False(s.Bank.activeSelf || s.FailBox.activeSelf);
    }
}
