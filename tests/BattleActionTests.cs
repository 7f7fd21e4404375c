/*
 * Drives the battle scene through the messages the UI and engine would send (OnPress, OnClick,
 * OnDrag, KeyEvent) and advances simulated time with Play, Frame and Run. Each test then checks
 * health, money, time scale and which panels are active. Every test builds its scene with
 * BattleScene.Build from a level number plus optional reached and money arguments. Tests read and
 * set static state that the scripts share, such as the GameControl counters, Time.timeScale,
 * AndroidKeyEvent.IsCanClickBackKey and UICamera.lastHit. A tap or release reads its point from
 * UICamera.lastHit, so that point must be set before the press message is sent.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>GameScene: the player's own strikes, pickups, speed, pause, scroll,
/// story dialogs and tutorials, from the scripts NGUI and the engine call.</summary>
public class BattleActionTests : SceneTest
{
    /// <summary>
    /// A press followed at once by a release on the same object, both reading the point stored in
    /// UICamera.lastHit, with no frame run between them.
    /// </summary>
    static void Tap(GameObject go, Vector3 at)
    {
        UICamera.lastHit.point = at;
        go.SendMessage("OnPress", true);
        go.SendMessage("OnPress", false);
    }

    /// <summary>The main base's factory builds this type in a slot, as the build menu has it do.</summary>
    static Building Build(BattleScene s, string id, int slot, Vector3 at)
    {
        // The type goes through the static BuildingFactory.building_id, so it is set before
        // Creator is called.
        BuildingFactory.building_id = id;
        s.MainBase.GetComponent<BuildingFactory>().Creator(at, slot);
        // Two frames let the new building appear before it is searched for.
        Engine.Frames(2);
        // Picks the active building at the given point, within Vector3's 1e-5 equality tolerance;
        // First throws if no building is there.
        return s.PanelGame.GetComponentsInChildren<Building>().First(b => b.gameObject.activeSelf && b.transform.position == at);
    }

    [Fact]
    public void TapFiresTheFirstReadyCannonWhoseMissileHitsTheEnemyThere()
    {
        BattleScene s = BattleScene.Build(9, reached: 10);
        s.Play(6);
        s.Center.GetEnemyData("1011*1");
        s.Play(0.5f);
        DamageCalculator car = s.Enemies()[0].GetComponent<DamageCalculator>();
        Vector3 at = car.transform.position;
        // Both cannons stand 150 units from the car, one on each side.
        Cannon first = Build(s, "511", 1, at + new Vector3(150, 0, 0)).GetComponentInChildren<Cannon>();
        Cannon second = Build(s, "511", 2, at + new Vector3(-150, 0, 0)).GetComponentInChildren<Cannon>();
        Tap(s.PanelGame, car.transform.position);
        // One tap fires one shot, and the cannon built first takes it, so only its can_fire drops.
        Assert.Equal((false, true), (first.can_fire, second.can_fire));
        s.Play(1);
        float hp = car.hp;
        // A second later the missile has landed: hp is down by at least 9, but the car still
        // lives.
        Assert.InRange(hp, 1, car.max_hp - 9);
        // The missile button is added at run time, and one frame is run before it is clicked.
        LunchMissile button = BattleScene.Add<LunchMissile>("Btn_Missile", s.Ui);
        Engine.Frame();
        UICamera.lastHit.point = car.transform.position;
        button.SendMessage("OnClick");
        // The button's click uses the second cannon, the only one still ready.
        Assert.False(second.can_fire);
        Tap(s.PanelGame, car.transform.position);
        // With no cannon ready, a further tap shows a single active Tips object instead of firing.
        Assert.Single(s.PanelGame.GetComponentsInChildren<Tips>(), t => t.gameObject.activeSelf);
        s.Play(1);
        // The second shot takes at least 9 more hp off the value read after the first.
        Assert.InRange(car.hp, 1, hp - 9);
    }

    [Fact]
    public void DragAimsTheLaserAndReleaseFiresThroughTheEnemiesInTheBeam()
    {
        BattleScene s = BattleScene.Build(9, reached: 10);
        s.Play(6);
        s.Center.GetEnemyData("1011*4");
        s.Play(0.5f);
        // A drag on the field before the laser exists scrolls the field (see DragScrollsTheField
        // below), so positions are read only after it.
        s.PanelGame.SendMessage("OnDrag", new Vector2(150, -150));
        Enemy[] cars = s.Enemies();
        Vector3 at = cars[0].transform.position;
        GameObject laser = Build(s, "541", 1, at + new Vector3(200, 200, 0)).GetComponentInChildren<LaserPlatform>().gameObject;
        GameObject beam = laser.GetComponentsInChildren<Laser>(true)[0].gameObject;
        DamageCalculator behind = cars[3].GetComponent<DamageCalculator>();
        // The fourth car is put on the far side of the laser from the aim point, out of the beam
        // that runs from the laser toward the release.
        behind.transform.position = at + new Vector3(400, 380, 0);
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        UICamera.lastHit.point = at;
        laser.SendMessage("OnPress", true);
        laser.SendMessage("OnDrag", new Vector2(-20, -20));
        // The aiming line is 282 wide, the laser-to-aim distance 200√2 ≈ 282.8 cut to a whole
        // number.
        Assert.Equal(282, laser.GetComponentInChildren<UITexture>().width);
        laser.SendMessage("OnPress", false);
        // Firing shows the beam and empties the cooldown sprite to fillAmount 0.
        Assert.Equal((true, 0f), (beam.activeInHierarchy, laser.GetComponent<UISprite>().fillAmount));
        s.Play(0.2f);
        // Within 0.2 s each of the first three cars loses exactly 60 hp, while the moved fourth
        // keeps full hp.
        Assert.All(cars.Take(3), c => Assert.Equal(c.GetComponent<DamageCalculator>().max_hp - 60, c.GetComponent<DamageCalculator>().hp));
        Assert.Equal(behind.max_hp, behind.hp);
        s.Play(1);
        // One second later the beam is gone.
        Assert.False(beam.activeInHierarchy);
    }

    [Fact]
    public void AKilledEnemyDropsCoinsThatAddGoldAndMoneyWhenTapped()
    {
        BattleScene s = BattleScene.Build(9, money: 300);
        s.Play(6);
        s.Center.GetEnemyData("1012*1");
        s.Play(0.5f);
        s.Kill();
        s.Play(1);
        GoldenMoney[] coins = GameObject.Find("EffectPanel").GetComponentsInChildren<GoldenMoney>();
        // A killed enemy of type 1012 drops one Golden and one Money coin, in that order.
        Assert.Equal(new[] { "Golden", "Money" }, coins.Select(c => c.type));
        foreach (GoldenMoney coin in coins) coin.SendMessage("OnClick");
        // Tapping both adds 10 gold and 30 money to the 500 and 300 held, so the labels read 510
        // and 330 and the battle counters 10 and 30.
        Assert.Equal(("510", "330"), (s.Golden.text, s.Money.text));
        Assert.Equal((10, 30), (GameControl.cur_game_golden, GameControl.cur_game_money));
        // Tapped coins leave the panel.
        Assert.Empty(GameObject.Find("EffectPanel").GetComponentsInChildren<GoldenMoney>());
        Restart();
        // After Restart, PlayInfor still reports 510 and 330, so the pickups were stored and not
        // only shown.
        Assert.Equal((510, 330), (PlayInfor.Instance.getGolden(), PlayInfor.Instance.getMoney()));
    }

    [Fact]
    public void KillAllPays200TimesItsCountDestroysAllEnemiesAndItsPriceFollowsRevives()
    {
        BattleScene s = BattleScene.Build(3, reached: 5, money: 700);
        s.Play(8);
        // The first kill-all costs 200.
        Assert.Equal("200", s.KillPrice.text);
        Assert.NotEmpty(s.Enemies());
        s.KillAll.SendMessage("OnClick");
        s.Play(0.2f);
        // 700 − 200 leaves 500 money, and the next price shown is 400.
        Assert.Equal((500, "500", "400"), (PlayInfor.Instance.getMoney(), s.Money.text, s.KillPrice.text));
        Assert.NotNull(s.PanelGame.GetComponentInChildren<AllExplorsion>());
        s.Play(4);
        Assert.Empty(s.Enemies());
        // With the enemies gone, the base stays at 80% of its maximum hp.
        Assert.Equal(0.8f * s.BaseHp.max_hp, s.BaseHp.hp);
        s.Fall();
        s.Revive.SendMessage("OnClick");
        // The revive takes 400 (500 → 100), and the kill price then rises to 600.
        Assert.Equal(100, PlayInfor.Instance.getMoney());
        Assert.Equal("600", s.KillPrice.text);
        s.KillAll.SendMessage("OnClick");
        // With 100 money, below the 600 price, the click opens the bank and stops time (timeScale
        // 0).
        Assert.True(s.Bank.activeSelf && s.BankList.activeSelf);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void SpeedButtonDoublesTheGameAndBack()
    {
        BattleScene s = BattleScene.Build(3, reached: 5);
        s.Play(6);
        s.SpeedUp.SendMessage("OnClick");
        // The first click sets timeScale 2 and sprite speed_up; the second click restores 1 and
        // speed_up_light.
        Assert.Equal((2f, "speed_up"), (Time.timeScale, s.SpeedUp.spriteName));
        Engine.Run(0.7f);
        // Enemies keep coming while the game runs at double speed.
        Assert.NotEmpty(s.Enemies());
        s.SpeedUp.SendMessage("OnClick");
        Assert.Equal((1f, "speed_up_light"), (Time.timeScale, s.SpeedUp.spriteName));
    }

    [Fact]
    public void PauseMenuShowsTheCountersAndItsButtonsResumeConfirmAndToggleSound()
    {
        BattleScene s = BattleScene.Build(3, reached: 5, money: 300);
        s.Play(6);
        // The battle counters are set directly so that the menu shows known values.
        GameControl.cur_game_golden = 20;
        GameControl.cur_game_money = 30;
        GameControl.cur_game_exp = 40;
        s.SpeedUp.SendMessage("OnClick");
        s.PauseBtn.SendMessage("OnClick");
        Func<string, string> text = name => s.Menu.transform.FindChild(name).GetComponent<UILabel>().text;
        // The totals of 500 gold and 300 money are the amounts held, separate from this battle's
        // 20 and 30.
        Assert.Equal(("3 - 矿区争夺", "20", "30", "40", "500", "300", "LV 1"), (text("LevelLabel"), text("Golden_lb"), text("Money_lb"),
            text("XP_lb"), text("Total_Golden_lb"), text("Total_Money_lb"), text("Level_lb")));
        Assert.Equal(0f, Time.timeScale);
        Func<string, GameObject> button = name => s.Menu.GetComponentsInChildren<PauseMenuBtnControl>(true).First(b => b.name == name).gameObject;
        // One frame runs before the menu buttons are used.
        Engine.Frame();
        button("Resume").SendMessage("OnClick");
        // Resume hides the menu and gives back the 2x speed chosen before the pause, not 1.
        Assert.Equal((false, 2f), (s.Menu.activeSelf, Time.timeScale));

        s.PauseBtn.SendMessage("OnClick");
        button("Music").SendMessage("OnClick");
        button("Voice").SendMessage("OnClick");
        Assert.Equal(("music", "voice"), (button("Music").GetComponent<UISprite>().spriteName, button("Voice").GetComponent<UISprite>().spriteName));
        // One click each on Music and Voice stops the background music and turns mute on; a second
        // Music click starts the music again.
        Assert.Equal((false, true), (PlaySound.Instance.is_bg_playing, PlaySound.Instance.is_mute));
        button("Music").SendMessage("OnClick");
        Assert.True(PlaySound.Instance.is_bg_playing);
        button("Help").SendMessage("OnClick");
        // Help hides the pause window and shows the HelpExit button.
        Assert.Equal((false, true), (s.PauseWin.activeSelf, button("HelpExit").activeInHierarchy));
        button("HelpExit").SendMessage("OnClick");
        button("Restart").SendMessage("OnClick");
        // Restart first asks for confirmation in SureWin and hides the pause window.
        Assert.Equal((false, true), (s.PauseWin.activeSelf, s.SureWin.activeSelf));
        Assert.StartsWith("长官，你确定要重新开始战斗吗", s.SureWin.GetComponentInChildren<UILabel>().text);
        button("Cancel").SendMessage("OnClick");
        // Cancel returns from SureWin to the pause window.
        Assert.Equal((true, false), (s.PauseWin.activeSelf, s.SureWin.activeSelf));
        button("Home").SendMessage("OnClick");
        // These values are set just before Confirm so that the reset to 1 and false is visible.
        GameControl.kill_all_time = 3;
        DamageCalculator.building_hp_increase = true;
        Engine.Frame();
        button("Confirm").SendMessage("OnClick");
        // Confirm from Home resets kill_all_time and building_hp_increase at once, but timeScale
        // stays 2 until the scene changes.
        Assert.Equal((2f, 1, false), (Time.timeScale, GameControl.kill_all_time, DamageCalculator.building_hp_increase));
        Engine.Run(1.1f);
        // About a second later BeginScene is loaded and timeScale is back to 1.
        Assert.Equal(("BeginScene", 1f), (Application.loadedLevelName, Time.timeScale));
    }

    [Fact]
    public void BackKeyOpensAndClosesThePauseMenuUnlessATutorialHoldsIt()
    {
        BattleScene s = BattleScene.Build(3, reached: 5);
        s.Play(6);
        s.Keys.SendMessage("KeyEvent", "BACK");
        // The first BACK opens the menu and stops time; after one frame a second BACK closes it
        // and restores 1.
        Assert.Equal((true, 0f), (s.Menu.activeSelf, Time.timeScale));
        Engine.Frame();
        s.Keys.SendMessage("KeyEvent", "BACK");
        Assert.Equal((false, 1f), (s.Menu.activeSelf, Time.timeScale));
        // With IsCanClickBackKey false, as the tutorials below set it, BACK leaves the menu
        // closed.
        AndroidKeyEvent.IsCanClickBackKey = false;
        s.Keys.SendMessage("KeyEvent", "BACK");
        Assert.False(s.Menu.activeSelf);
    }

    [Fact]
    public void DragScrollsTheFieldWithinItsBoundsAndFiresNoCannon()
    {
        BattleScene s = BattleScene.Build(9);
        s.Play(6);
        Cannon cannon = Build(s, "511", 1, new Vector3(100, -100, 0)).GetComponentInChildren<Cannon>();
        UICamera.lastHit.point = Vector3.zero;
        s.PanelGame.SendMessage("OnPress", true);
        s.PanelGame.SendMessage("OnDrag", new Vector2(100, 50));
        // A press followed by a drag moves the field's root by the drag, here (100, 50).
        Assert.Equal(new Vector3(100, 50, 0), s.Root.transform.localPosition);
        s.PanelGame.SendMessage("OnDrag", new Vector2(-1000, 1000));
        // A large drag is clamped at the bounds, x = −236 and y = 346.
        Assert.Equal(new Vector3(-236, 346, 0), s.Root.transform.localPosition);
        s.PanelGame.SendMessage("OnDrag", new Vector2(-10, 10));
        // A further drag past the bounds leaves the root where it is.
        Assert.Equal(new Vector3(-236, 346, 0), s.Root.transform.localPosition);
        s.PanelGame.SendMessage("OnDrag", new Vector2(10, -10));
        // A drag back moves the root by the full (10, −10) to (−226, 336), so the clamp carries no
        // leftover.
        Assert.Equal(new Vector3(-226, 336, 0), s.Root.transform.localPosition);
        s.PanelGame.SendMessage("OnPress", false);
        // Releasing after a drag fires no cannon, so can_fire stays true.
        Assert.True(cannon.can_fire);
        s.Center.GetEnemyData("1011*1");
        s.Play(0.5f);
        Enemy car = s.Enemies()[0];
        car.transform.position = s.MainBase.transform.position + new Vector3(590, -400, 0);
        Engine.Frame();
        // The car moved to (590, −400) from the main base is still the only enemy one frame later.
        Assert.Equal(new[] { car }, s.Enemies());
    }

    [Fact]
    public void AWavesStoryDialogShowsItsLinesInTurnThenGivesTheSpeedBack()
    {
        BattleScene s = BattleScene.Build(2, reached: 3);
        s.Play(6);
        s.SpeedUp.SendMessage("OnClick");
        // One second of sped-up play brings up the wave's story dialog.
        Engine.Run(1);
        Func<string, GameObject> side = name => s.Dialog.transform.FindChild(name).gameObject;
        // The dialog stops time.
        Assert.Equal((true, 0f), (s.Dialog.activeSelf, Time.timeScale));
        Assert.Equal(("前方发现更多敌军。", false), (side("Left").GetComponentInChildren<UILabel>().text, side("Right").activeSelf));
        s.Dialog.SendMessage("OnClick");
        // Each click shows the next line on the other side and hides the side that is not
        // speaking.
        Assert.Equal(("我们可以建造战车工厂来增援！", false), (side("Right").GetComponentInChildren<UILabel>().text, side("Left").activeSelf));
        s.Dialog.SendMessage("OnClick");
        // The last click closes the dialog and gives back the 2x speed.
        Assert.Equal((false, 2f), (s.Dialog.activeSelf, Time.timeScale));
    }

    [Fact]
    public void FirstLevelTutorialDrawsTheFirstRouteThenTeachesTheLaserAndTheLastWaveStrike()
    {
        BattleScene s = BattleScene.Build(1);
        s.Play(8);
        GameObject tip = s.Center.draw_line_tip_go;
        // After 8 s the route tip is up: time is stopped, the main base is hidden and the back key
        // is locked.
        Assert.Equal((true, 0f, false, false), (tip.activeSelf, Time.timeScale, s.MainBase.activeSelf, AndroidKeyEvent.IsCanClickBackKey));
        tip.transform.FindChild("DrawLineBtn").SendMessage("OnPress", true);
        Input.mouseButtons[0] = true;
        // With the button held, the mouse moves 30 pixels right and down each frame for five
        // frames, drawing a route.
        for (int i = 0; i < 5; i++)
        {
            Input.mousePosition = new Vector3(Screen.width / 2 + 30 * i, Screen.height / 2 - 30 * i, 0);
            Engine.Frame();
        }
        // The drawn route closes the tip and gives back time, the base and the back key.
        Assert.Equal((false, 1f, true, true), (tip.activeSelf, Time.timeScale, s.MainBase.activeSelf, AndroidKeyEvent.IsCanClickBackKey));
        Input.mouseButtons[0] = false;
        s.Play(3);
        // Three seconds later, tanks appear under SelfPanel.
        Assert.NotEmpty(s.SelfPanel.GetComponentsInChildren<Tank>());
        // Waves 1 to 3 are each killed and then given 15 s.
        for (int wave = 1; wave < 4; wave++) { s.Kill(); s.Play(15); }
        s.Play(3);
        Assert.True(s.Center.paodan_tip_go.activeSelf);
        GameObject laser = GameObject.Find("LaserPlatform(Clone)");
        UICamera.lastHit.point = laser.transform.position + new Vector3(0, 200, 0);
        // A release 200 units above the laser fires it and closes the laser tip.
        laser.SendMessage("OnPress", false);
        Assert.False(s.Center.paodan_tip_go.activeSelf);
        for (int wave = 4; wave < 10; wave++) { s.Kill(); s.Play(15); }
        s.Play(11);
        // After waves 4 to 9 the kill-all tip shows, again stopping time and locking the back key.
        Assert.Equal((true, 0f, false), (s.Center.all_kill_tip_go.activeSelf, Time.timeScale, AndroidKeyEvent.IsCanClickBackKey));
        Engine.Frame();
        s.Center.all_kill_tip_go.transform.FindChild("all_kill_btn").SendMessage("OnClick");
        // The tip's button closes it, restores time and the back key, and shows the kill-all
        // button.
        Assert.Equal((false, 1f, true, true), (s.Center.all_kill_tip_go.activeSelf, Time.timeScale, AndroidKeyEvent.IsCanClickBackKey, s.KillAll.activeSelf));
        s.Play(5);
        Assert.Empty(s.Enemies());
    }

    [Fact]
    public void BuildTutorialLeadsFromTheTipThroughTabItemAndSlotToTheBuilding()
    {
        BattleScene s = BattleScene.Build(2);
        // The test itself creates the build menu, with the building point at (−150, 150), and the
        // tips.
        BtnControl build = s.BuildMenu(new Vector3(-150, 150, 0));
        s.BuildTips(build);
        s.Play(38);
        // At 38 s the build tip shows, with time stopped and the back key locked.
        Assert.Equal((true, 0f, false), (s.Center.build_tip_go.activeSelf, Time.timeScale, AndroidKeyEvent.IsCanClickBackKey));
        foreach (string step in new[] { "build_btn", "selectBulidType", "selectType" })
        {
            // The tutorial goes through the build button, the type tab and the type, with a frame
            // run after each click.
            GameObject.Find(step).SendMessage("OnClick");
            Engine.Frame();
        }
        // Only the second tab, menuBtn2, carries the _select sprite.
        Assert.Equal("menuBtn2", build.building_panel.GetComponentsInChildren<SelectBuildingTypeBtn>(true)
            .Single(t => t.GetComponent<UISprite>().spriteName.EndsWith("_select")).name);
        // The chosen type is 121, and both the create menu and the slot marker are shown.
        Assert.Equal(("121", true, true), (BuildingFactory.building_id, GameObject.Find("CreateMenu") != null, GameObject.Find("selectPosition") != null));
        GameObject.Find("Building1").SendMessage("OnClick");
        // Clicking slot Building1 ends the tip and gives back time and the back key.
        Assert.Equal((false, 1f, true), (GameObject.Find("build_select_tip") != null, Time.timeScale, AndroidKeyEvent.IsCanClickBackKey));
        Engine.Frame();
        // One frame later the building stands at the menu's point and is counted as one bought.
        Assert.Equal(new Vector3(-150, 150, 0), GameObject.Find("Building(Clone)").transform.position);
        Assert.Equal(1, GameControl.cur_game_buy_building);
    }

    // The rules these rest on.

    [Fact]
    public void MissileHurtsFullyAtItsCentre30PercentAtItsEdgeNotBeyondAndSparesShieldedEvenIds()
    {
        BattleScene s = BattleScene.Build(9);
        Engine.Frame();
        s.Center.GetEnemyData("1011*3&1012*1");
        Engine.Frame();
        Enemy[] enemies = s.Enemies().OrderBy(e => e.id).ToArray();
        // The four enemies, ordered by id, are placed at x 0, 30 and 100 on y −300, and the last
        // at (0, −280); their Enemy scripts are disabled so they stay put.
        float[] x = { 0, 30, 100, 0 };
        for (int i = 0; i < 4; i++)
        {
            enemies[i].enabled = false;
            enemies[i].transform.position = new Vector3(x[i], i == 3 ? -280 : -300, 0);
        }
        // The second argument, 30, is the full hit, as the expected hp values below bear out.
        GameObject missile = MissilePool.Instance.GetMissile(511, 30);
        missile.transform.localPosition = new Vector3(0, -320, 0);   // one frame's flight short of the centre
        Engine.Frame();
        missile.GetComponent<Missile>().Luanch(missile.transform.localPosition);
        Engine.Frame();
        // The centre car loses the full 30 (49 → 19) and the one 30 units off loses 19.5. On a
        // linear fall from 100% at the centre to 30% at the edge, that puts the edge at 60 units
        // (1 − 0.7 × 30/60 = 0.65), so the car at 100 keeps 49. The shielded fourth keeps 59.
        Assert.Equal(new[] { 19f, 29.5f, 49f, 59f }, enemies.Select(e => e.GetComponent<DamageCalculator>().hp));
    }

    [Fact]
    public void AMissileMeetingTwoShieldsAtOnceExplodesOnceAndGoesBackToThePoolOnce()
    {
        BattleScene s = BattleScene.Build(9);
        Engine.Frame();
        s.Center.GetEnemyData("1012*2&1011*1");
        Engine.Frame();
        Enemy[] enemies = s.Enemies().OrderBy(e => e.id).ToArray();
        Vector3[] at = { new Vector3(0, -270, 0), new Vector3(-20, -300, 0), new Vector3(20, -300, 0) };
        for (int i = 0; i < 3; i++)
        {
            enemies[i].enabled = false;
            enemies[i].transform.position = at[i];
            // Child 1 of each enemy is tagged Shield, so the missile meets two shields at once.
            enemies[i].transform.GetChild(1).tag = "Shield";
        }
        GameObject missile = MissilePool.Instance.GetMissile(511, 30);
        // The added collider lets the physics raise trigger contacts between the missile and the
        // shields.
        missile.AddComponent<SphereCollider>().radius = 10;
        missile.transform.localPosition = new Vector3(0, -400, 0);
        Engine.Frame();
        missile.GetComponent<Missile>().Luanch(Vector3.zero);
        s.Play(1);
        DamageCalculator car = enemies[0].GetComponent<DamageCalculator>();
        // 19.5 is one explosion's damage at 30 units from the centre (0.65 × 30), as in the test
        // above; a second explosion would add more.
        Assert.Equal(19.5f, car.max_hp - car.hp);
        // Two GetMissile calls give different objects, so the missile went back to the pool only
        // once.
        Assert.NotSame(MissilePool.Instance.GetMissile(511, 30), MissilePool.Instance.GetMissile(511, 30));
    }

    [Fact]
    public void CannonsOfLostBuildingsAreSkippedAndACannonIsReadyAgainAfterItsCooldown()
    {
        BattleScene s = BattleScene.Build(9);
        s.Play(1);
        Tap(s.PanelGame, Vector3.zero);
        // With no cannon built, a tap shows no Tips.
        Assert.Empty(s.PanelGame.GetComponentsInChildren<Tips>());
        Building lost = Build(s, "511", 1, new Vector3(100, -100, 0));
        Cannon cannon = Build(s, "511", 2, new Vector3(-100, -100, 0)).GetComponentInChildren<Cannon>();
        // 1000 damage from a 1011 takes the first building out, so its cannon must be skipped.
        lost.GetComponent<DamageCalculator>().CalculateHp(1000, 1011);
        Tap(s.PanelGame, new Vector3(0, -300, 0));
        Assert.False(cannon.can_fire);
        s.Play(2.9f);
        Assert.False(cannon.can_fire);
        s.Play(0.2f);
        // The second cannon fires and is still not ready at 2.9 s but is ready by 3.1 s, so its
        // cooldown lies between the two.
        Assert.True(cannon.can_fire);
    }

    [Fact]
    public void LaserIgnoresAReleaseNearItselfAndWaitsItsCooldownToAimAndFireAgain()
    {
        BattleScene s = BattleScene.Build(9);
        s.Play(1);
        LaserPlatform laser = Build(s, "541", 1, new Vector3(0, -200, 0)).GetComponentInChildren<LaserPlatform>();
        GameObject beam = laser.GetComponentsInChildren<Laser>(true)[0].gameObject;
        UITexture line = laser.GetComponentInChildren<UITexture>();
        Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // Puts the hit point dy above and dy/2 right of the laser, then sends the message: OnDrag
        // gets a zero delta and OnPress gets false, a release.
        Action<float, string> release = (dy, message) =>
        {
            UICamera.lastHit.point = laser.transform.position + new Vector3(dy / 2, dy, 0);
            laser.SendMessage(message, message == "OnDrag" ? (object)Vector2.zero : false);
        };
        release(50, "OnPress");
        // A release 50 up, about 56 units away, fires nothing.
        Assert.False(beam.activeInHierarchy);
        release(200, "OnPress");
        // A release 200 up, about 224 units away, fires the beam.
        Assert.True(beam.activeInHierarchy);
        Assert.InRange(Vector3.Angle(new Vector3(1, 2, 0), -beam.transform.up), 0f, 0.01f);   // unaimed: the beam still goes to the release
        s.Play(2);
        release(300, "OnDrag");
        release(300, "OnPress");
        // Two seconds later the laser is still cooling: the drag draws no line and the release
        // fires nothing.
        Assert.Equal((false, 0), (beam.activeInHierarchy, line.width));
        // At that point the cooldown fill reads between 0.5 and 0.52.
        Assert.InRange(laser.GetComponent<UISprite>().fillAmount, 0.5f, 0.52f);
        s.Play(2.1f);
        release(300, "OnDrag");
        // After 4.1 s in all it aims again, and the line is 335, the 335.4 distance to (150, 300)
        // cut to a whole number.
        Assert.Equal(335, line.width);
    }

    [Fact]
    public void PickupsPayTheReplayRateAndVanishWhenLeftAlone()
    {
        BattleScene s = BattleScene.Build(9, reached: 10, money: 0);
        s.Play(6);
        s.Center.GetEnemyData("1012*2");
        s.Play(0.5f);
        s.Kill();
        s.Play(1);
        GoldenMoney[] coins = GameObject.Find("EffectPanel").GetComponentsInChildren<GoldenMoney>();
        // Two kills of type 1012 drop 4 coins, two of each kind.
        Assert.Equal(4, coins.Length);
        coins.First(c => c.type == "Golden").SendMessage("OnClick");
        coins.First(c => c.type == "Money").SendMessage("OnClick");
        // Level 9 with 10 reached pays 6 gold and 18 money per coin, against the 10 and 30 of a
        // first play above: 500 → 506 and 0 → 18.
        Assert.Equal((506, 18), (PlayInfor.Instance.getGolden(), PlayInfor.Instance.getMoney()));
        s.Play(12);
        // The two untapped coins are still there after 12 more seconds.
        Assert.Equal(2, GameObject.Find("EffectPanel").GetComponentsInChildren<GoldenMoney>().Length);
        s.Play(2);
        // The untapped coins are gone 2 s later.
        Assert.Empty(GameObject.Find("EffectPanel").GetComponentsInChildren<GoldenMoney>());
    }

    [Fact]
    public void CoinsShowAtTheirOwnSizeUnderAScaledPanel()
    {
        BattleScene s = BattleScene.Build(9);
        Engine.Frame();
        // The panel is scaled to 0.5 before the coins are placed.
        GameObject.Find("EffectPanel").transform.localScale = new Vector3(0.5f, 0.5f, 1);
        GoldenMoneyPool.Instance.PlaceGolden(Vector3.zero);
        GoldenMoneyPool.Instance.PlaceMoney(Vector3.zero);
        Assert.All(GameObject.Find("EffectPanel").GetComponentsInChildren<GoldenMoney>(), c => Assert.Equal(Vector3.one, c.transform.localScale));
    }

    [Fact]
    public void KillAllShortOfMoneyStrikesOnceAfterABankPurchaseAndNotAfterALeftBank()
    {
        BattleScene s = BattleScene.Build(3, reached: 5, money: 100);
        s.Play(8);
        int enemies = s.Enemies().Length;
        s.KillAll.SendMessage("OnClick");
        Engine.Frame();
        s.BankList.transform.FindChild("Bank_back").SendMessage("OnClick");
        Assert.Equal((false, 1f), (s.Bank.activeSelf, Time.timeScale));
        s.Play(1);
        // Leaving the bank without buying resumes time and kills nothing, so the enemy count and
        // money stay the same.
        Assert.Equal((enemies, 100), (s.Enemies().Length, PlayInfor.Instance.getMoney()));
        s.KillAll.SendMessage("OnClick");
        // Engine.PayAnswer makes the purchase succeed.
        Engine.PayAnswer = "success";
        s.BankList.transform.FindChild("Grid").GetChild(0).SendMessage("OnClick");
        Engine.Frames(2);
        Assert.Equal((false, 1f), (s.Bank.activeSelf, Time.timeScale));
        s.Play(5);
        // The purchase adds 400 and the pending kill-all then charges 200: 100 + 400 − 200 = 300,
        // with the next price 400 and the count 2.
        Assert.Equal((100 + 400 - 200, "400", 2), (PlayInfor.Instance.getMoney(), s.KillPrice.text, GameControl.kill_all_time));
        Assert.Empty(s.Enemies());
    }

    [Fact]
    public void StoryItemsShowInThePanelOfTheirTypeAndATextKeepsItsHashes()
    {
        // The text has four '|' parts, but Count is 3, so the empty part is not counted. Ids start
        // at 0, and item 1 keeps "x#y" whole as its content. Item 2 (guide_image#g) has no
        // content, and id 3, past the end, gives an empty type.
        var item = new DialogItem("msg#a#hi|help_image#pic#x#y||guide_image#g");
        Assert.Equal((3, "help_image pic x#y", "", ""), (item.Count, item.getTypeById(1) + " " + item.getImageById(1) + " " + item.getContentById(1),
            item.getContentById(2), item.getTypeById(3)));
        BattleScene s = BattleScene.Build(5, reached: 6);
        Engine.Frame();
        // Level 5's story, after one click, shows the Help panel with the help_tank image and its
        // text.
        s.Dialog.GetComponent<StoryDialog>().ShowStoryDialog(5, 1);
        s.Dialog.SendMessage("OnClick");
        Transform help = s.Dialog.transform.FindChild("Help");
        Assert.Equal((true, "help_tank"), (help.gameObject.activeSelf, help.FindChild("help_img").GetComponent<UISprite>().spriteName));
        Assert.StartsWith("战车打坦克很吃力", help.FindChild("text").GetComponent<UILabel>().text);
    }
}
