/*
 * Checks what survives a restart in PlayInfor, TankStatusInfor, SceneManager and DesCode, and how
 * UpdateCheck blocks touch. Values are read back after Restart, so each must come from storage. A
 * PHONE_ID from another device makes the save start over with defaults. The scene tests drive
 * SceneManager's history by loading a level and then adding initScene. The update test counts 31
 * days back from NetTime's Beijing time.
 */
using UnityEngine;
using Xunit;

/// <summary>The save data, the scene history, the expiry check and DesCode's rules.</summary>
public class SaveDataTests : SceneTest
{
    [Fact]
    public void SaveReadsBackAfterRestartAndAForeignSaveStartsOver()
    {
        PlayInfor p = PlayInfor.Instance;
        // A fresh save starts with 300 money, 500 gold and player level 1.
        Assert.Equal((300, 500, 1), (p.getMoney(), p.getGolden(), p.getLevel()));
        p.addMoney(50);
        p.useGolden(120);
        p.setStars(3, 2);
        p.setGameLevel(4);
        p.saveAllData();
        TankStatusInfor.Instance.setTankStatus(2, 1, 3);

        Restart();
        p = PlayInfor.Instance;
        // Money reads 300 + 50 = 350 and gold 500 - 120 = 380. The tank status set after
        // saveAllData also comes back.
        Assert.Equal((350, 380, 2, 4, 1), (p.getMoney(), p.getGolden(), p.getStars(3), p.getGameLevel(), p.getLevel()));
        Assert.Equal(3, TankStatusInfor.Instance.getTankStatus(2, 1));

        // A save whose PHONE_ID differs is dropped on the next start, back to defaults.
        PlayerPrefs.SetString("PHONE_ID", "another-device");
        Restart();
        p = PlayInfor.Instance;
        Assert.Equal((300, 500, 0, 1), (p.getMoney(), p.getGolden(), p.getStars(3), p.getGameLevel()));
    }

    /// <summary>
    /// Loading a level takes a frame. initScene is added afterwards and pushes the scene name when
    /// it starts in the next frame.
    /// </summary>
    static void Enter(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
        Make<initScene>("initScene");
        Engine.Frame();
    }

    [Fact]
    public void EachSceneStartPushesItsNameAndBackFollowsTheRules()
    {
        SceneManager sm = SceneManager.Instance;
        // Entering the same scene twice keeps one entry. Entering LevelScene again leaves
        // BeginScene beneath it instead of stacking a second copy. A pop below BeginScene keeps
        // returning BeginScene.
        Enter("BeginScene");
        Enter("LevelScene");
        Assert.Equal("BeginScene", sm.getLastSceneName());
        Enter("GameScene");
        Enter("GameScene");
        Assert.Equal("LevelScene", sm.getLastSceneName());
        Enter("ScoreScene");
        Enter("ShopScene");
        Assert.Equal("LevelScene", sm.popSceneName());
        Enter("LevelScene");
        Assert.Equal("BeginScene", sm.getLastSceneName());
        Enter("AchieveScene");
        Enter("LevelScene");
        Assert.Equal("BeginScene", sm.popSceneName());
        Enter("LevelScene");
        Enter("TankInfoScene");
        Assert.Equal("LevelScene", sm.popSceneName());
        Assert.Equal("BeginScene", sm.popSceneName());
        Assert.Equal("BeginScene", sm.popSceneName());   // a pop at home stays at home
        Assert.Equal("BeginScene", sm.popSceneName());
        Enter("LevelScene");
        Assert.Equal("BeginScene", sm.getLastSceneName());
    }

    static UICamera StartUpdateCheck(out GameObject box)
    {
        // The camera starts with every layer receiving (-1). UpdateCheck reveals the box and
        // limits the mask to the dialog layer when play has run too long.
        UICamera ui = Make<UICamera>("UI Root");
        ui.gameObject.AddComponent<TouchLayerControl>();
        box = new GameObject("UpdateBox");
        box.SetActive(false);
        Make<UpdateCheck>("UpdateCheck").UpdateBox = box;
        Engine.Frame();
        return ui;
    }

    [Fact]
    public void UpdateBoxBlocksTouch31DaysAfterFirstPlayOnEveryStart()
    {
        GameObject box;
        UICamera ui = StartUpdateCheck(out box);
        Assert.False(box.activeSelf);
        Assert.Equal(-1, (int)ui.eventReceiverMask);

        // A first-play date 31 days back counts as expired. The loop shows the box returns on
        // every start, not only once.
        PlayerPrefs.SetString("FirstPlayDate", NetTime.GetBeijingTime().AddDays(-31).Ticks.ToString());
        for (int start = 0; start < 2; start++)
        {
            Restart();
            ui = StartUpdateCheck(out box);
            Assert.True(box.activeSelf);
            Assert.Equal(1 << BeginScene.DialogLayer, (int)ui.eventReceiverMask);
        }

        // On the title, the box takes every tap: the sign window does not close, back's exit window
        // does not answer, and no title button does.
        Restart();
        BeginScene.Build();
        Engine.Run(1f);
        // BACK is pressed first, so the exit window's cancel button is also among the refused
        // taps.
        BeginScene.Key("BACK");
        foreach (string name in new[] { "SignExit", "SignExit", "exit_cancle", "AwardButton", "SettingBtn", "TeamInfo", "Quit" })
            Assert.False(BeginScene.Tap(name), name);
        Assert.NotNull(GameObject.Find("SignWindow"));
    }

    [Fact]
    public void EncodingKeepsZeroAndDecodingUndoesIt()
    {
        // Zero encodes to zero for both ints and floats.
        Assert.Equal(0, DesCode.IntToMomey(0));
        Assert.Equal(0f, DesCode.FloatToMoney(0f));
        // The round trips include both int extremes, so encoding must return them unchanged.
        foreach (int v in new[] { 1, -1, 300, int.MaxValue, int.MinValue })
        {
            Assert.Equal(v, DesCode.IntToView(DesCode.IntToMomey(v)));
            Assert.True(DesCode.IntEqual(v, DesCode.IntToMomey(v)));
        }
        Assert.NotEqual(300, DesCode.IntToMomey(300));
        // IntAdd adds a plain 50 to an encoded 300 and gives an encoded 350.
        Assert.Equal(350, DesCode.IntToView(DesCode.IntAdd(50, DesCode.IntToMomey(300))));
        foreach (float f in new[] { 0.37f, -2.5f, 1e-3f })
            Assert.Equal(f, DesCode.FloatToView(DesCode.FloatToMoney(f)));
    }

    [Fact]
    public void StoredKeysReadBackByKindAndDelete()
    {
        // Unset keys read back as zeros and an empty string.
        Assert.Equal((0, 0, 0f, ""), (DesCode.GetDesInt("MONEY_STR"), DesCode.GetInt("VersionCode"), DesCode.GetDesFloat("EXP_PERCENT_STR"), DesCode.GetString("PHONE_ID")));
        int money = DesCode.IntToMomey(300);
        DesCode.SetDesInt("MONEY_STR", money);
        DesCode.SetDesFloat("EXP_PERCENT_STR", 0.25f);
        DesCode.SetDesInt("FIRSTINIT_STR", 1);
        DesCode.SetInt("VersionCode", 7);
        DesCode.SetString("PHONE_ID", "device");
        // SetDesInt stores a transformed string instead of the number's text, while SetInt stores
        // a plain PlayerPrefs int.
        Assert.NotEqual(money.ToString(), PlayerPrefs.GetString("MONEY_STR"));
        Assert.Equal(7, PlayerPrefs.GetInt("VersionCode"));

        Restart();
        Assert.Equal((money, 0.25f, 7, "device"), (DesCode.GetDesInt("MONEY_STR"), DesCode.GetDesFloat("EXP_PERCENT_STR"), DesCode.GetInt("VersionCode"), DesCode.GetString("PHONE_ID")));
        Assert.False(DesCode.IntEqual(0, DesCode.GetDesInt("FIRSTINIT_STR")));

        // DeleteDesKey removes a plain int key as well as an encoded one.
        DesCode.DeleteDesKey("MONEY_STR");
        DesCode.DeleteDesKey("VersionCode");
        Assert.Equal((0, 0), (DesCode.GetDesInt("MONEY_STR"), DesCode.GetInt("VersionCode")));
    }
}
