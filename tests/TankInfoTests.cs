/*
 * Builds TankInfoScene by hand: hidden panels and dialogs, an upgrade dialog parked at y -500, a
 * new-building dialog, and buttons wired to the data object and both dialogs. Tests then click and
 * run frames. A first purchase and upgrades move gold or money, the building status and the page
 * id to the next level. A shortfall changes nothing, a saved level survives Restart, and the stats
 * panels turn table values into labels and slider fractions.
 */
using UnityEngine;
using Xunit;

/// <summary>TankInfoScene: buying and upgrading a building type and its stats page.</summary>
public class TankInfoTests : SceneTest
{
    /// <summary>
    /// Set by OpenPage. Button reads page, dialog and new_building, so OpenPage must create those
    /// before its Button calls.
    /// </summary>
    BuildingInfoData page;
    TankInfoBtn upgrade, confirm;
    GameObject dialog, new_building, not_enough;
    UICamera ui;

    /// <summary>The page as menuBtnManager.OnUp opens it: the id, and whether the type is owned.</summary>
    void OpenPage(int id, bool bought)
    {
        // The page id is static and is set before the page object is made. Buying at 121 moves it
        // to 122, and at 154 to 155.
        BuildingInfoData.id = id;
        PlayInfor.Instance.hasTankStatus(bought);
        // The UI root carries the UICamera whose event mask the purchase test checks.
        ui = Make<UICamera>("UI Root");
        ui.gameObject.AddComponent<TouchLayerControl>();
        Make<UILabel>("LblGoldNum");
        Make<UILabel>("LblMoneyNum");
        page = Make<BuildingInfoData>("Data");
        page.mainbuidling_panel = Hidden("mainbuidling_panel");
        page.attackbuidling_panel = Hidden("attackbuidling_panel");
        page.minebuidling_panel = Hidden("minebuidling_panel");
        page.canonbuidling_panel = Hidden("canonbuidling_panel");
        page.buy_tip = Hidden("buy_tip");
        not_enough = Hidden("not_enough_money_dialog");
        not_enough.AddComponent<AlertDialog>();
        page.not_enough_money_dialog = not_enough;

        dialog = new GameObject("upgrade_dialog");
        // An upgrade click moves the dialog to y -15. A refused click leaves it at -500.
        dialog.transform.localPosition = new Vector3(0, -500, 0);
        GameObject bg = new GameObject("upgrade_bg");
        bg.transform.parent = dialog.transform;
        Make<UILabel>("contain", bg);
        Make<UILabel>("cost", bg);
        Make<UISprite>("cost_sprite", bg);
        page.update_panel = dialog;

        new_building = Hidden("new_building_dialog");
        BuyNewBuilding nb = new_building.AddComponent<BuyNewBuilding>();
        nb.newbuildingdialog = new_building;
        nb.building_sprite = Make<UISprite>("building_sprite", new_building);
        nb.building_name = Make<UILabel>("building_name", new_building);

        // The upgrade button has no parent, and it gets a collider so the max-level test can see
        // it disabled.
        upgrade = Button("upgrade", null);
        upgrade.gameObject.AddComponent<BoxCollider>();
        page.updateButton = upgrade.gameObject;
        confirm = Button("confirm", dialog);
        Button("cancle", dialog);
    }

    /// <summary>
    /// Starts inactive, so a test can assert that the scene switched it on.
    /// </summary>
    static GameObject Hidden(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    TankInfoBtn Button(string name, GameObject parent)
    {
        // Every button shares the same data object and dialogs.
        TankInfoBtn b = Make<UISprite>(name, parent).gameObject.AddComponent<TankInfoBtn>();
        b.refresh_data = page.gameObject;
        b.upgrade_dialog = dialog;
        b.new_building_dialog = new_building;
        return b;
    }

    static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }

    /// <summary>
    /// Runs a frame after confirm so the labels and page id show the purchase.
    /// </summary>
    void Buy()
    {
        upgrade.SendMessage("OnClick");
        confirm.SendMessage("OnClick");
        Engine.Frame();
    }

    [Fact]
    public void FirstPurchaseThenUpgradeTakeGoldAndAShortfallChangesNothing()
    {
        OpenPage(121, false);
        Engine.Frame();
        upgrade.SendMessage("OnClick");
        Assert.Equal(-15f, dialog.transform.localPosition.y);
        // The first purchase of 121 costs 150 in gold. Gold then reads 350, so it began at 500.
        Assert.Equal(("150", "golden_light"), (Label("cost"), GameObject.Find("cost_sprite").GetComponent<UISprite>().spriteName));

        confirm.SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal((350, "350", 1), (PlayInfor.Instance.getGolden(), Label("LblGoldNum"), TankStatusInfor.Instance.getTankStatus(1, 2)));
        Assert.True(new_building.activeSelf);
        Assert.Equal(TankData.Instance.GetBuildingNameById(121), Label("building_name"));
        // While the new-building dialog is open, the UI camera takes events only on the dialog
        // layer.
        Assert.Equal(1 << BeginScene.DialogLayer, (int)ui.eventReceiverMask);

        Buy();
        // The next level costs 300 gold: 350 - 300 leaves 50, and the status moves to 2.
        Assert.Equal((50, "50", 2, 122), (PlayInfor.Instance.getGolden(), Label("LblGoldNum"), TankStatusInfor.Instance.getTankStatus(1, 2), BuildingInfoData.id));
        Assert.False(TankStatusInfor.Instance.IsAllTankNotBuy());   // the one bought type is at level 2

        Buy();
        // 50 gold falls short of the next cost. Only the shortfall dialog opens, and gold, status
        // and id stay as they were.
        Assert.True(not_enough.activeSelf);
        Assert.Equal((50, "50", 2, 122), (PlayInfor.Instance.getGolden(), Label("LblGoldNum"), TankStatusInfor.Instance.getTankStatus(1, 2), BuildingInfoData.id));
    }

    [Fact]
    public void UpgradeWithMoneyToMaxLevelIsSavedAndGoesNoFurther()
    {
        TankStatusInfor.Instance.setTankStatus(1, 5, 4);
        PlayInfor.Instance.addMoney(300);
        OpenPage(154, true);
        Engine.Frame();
        Buy();
        // With status 4 set before the page opens, the upgrade from 154 is paid in money and
        // leaves 100, reaching level 5.
        Assert.Equal((100, "100", 5, 155), (PlayInfor.Instance.getMoney(), Label("LblMoneyNum"), TankStatusInfor.Instance.getTankStatus(1, 5), BuildingInfoData.id));

        Restart();
        // Money and status read the same after Restart.
        Assert.Equal((100, 5), (PlayInfor.Instance.getMoney(), TankStatusInfor.Instance.getTankStatus(1, 5)));
        OpenPage(155, true);
        Engine.Frame();
        // At max level the button shows finishUpdate2 and its collider is off. A click leaves the
        // dialog at -500.
        Assert.Equal("finishUpdate2", upgrade.GetComponent<UISprite>().spriteName);
        Assert.False(upgrade.GetComponent<BoxCollider>().enabled || dialog.activeSelf);
        upgrade.SendMessage("OnClick");
        Assert.Equal(-500f, dialog.transform.localPosition.y);
    }

    [Fact]
    public void StatsPageFillsLevelsAndBarsFromTankData()
    {
        // Id 412 opens the mine panel. Labels and sliders are made before the frame so the page
        // can fill them.
        OpenPage(412, true);
        GameObject panel = page.minebuidling_panel;
        foreach (string n in new[] { "cur_level", "next_level", "max_level", "carrymine_num", "next_carrymine_num" })
            Make<UILabel>(n, panel);
        foreach (string n in new[] { "hp_pb_bg_increase", "next_hp_pb_bg_increase", "minecar_speed_pb_bg_increase", "next_minecar_speed_pb_bg_increase" })
            Make<UISlider>(n, panel);
        Engine.Frame();

        Assert.True(panel.activeSelf);
        // Level 2 of 5 with next level 3, and a carry of 7 that the next level raises by 2.
        Assert.Equal(("2", "3", " / 5", "7", "+ 2"), (Label("cur_level"), Label("next_level"), Label("max_level"), Label("carrymine_num"), Label("next_carrymine_num")));
        // Each bar is the value over the maximum: hp 360 now and 420 next out of 540, speed 63 and
        // 66 out of 72. Matched to 4 decimal places.
        float[] bars = { 360f / 540, 420f / 540, 63f / 72, 66f / 72 };
        string[] names = { "hp_pb_bg_increase", "next_hp_pb_bg_increase", "minecar_speed_pb_bg_increase", "next_minecar_speed_pb_bg_increase" };
        for (int i = 0; i < bars.Length; i++)
            Assert.Equal(bars[i], GameObject.Find(names[i]).GetComponent<UISlider>().value, 4);
    }

    [Fact]
    public void CannonStatsPageShowsTheNextLevelsCooldown()
    {
        OpenPage(512, true);
        UISlider now = Make<UISlider>("attack_speed_pb_bg_increase", page.canonbuidling_panel);
        UISlider next = Make<UISlider>("next_attack_speed_pb_bg_increase", page.canonbuidling_panel);
        Engine.Frame();
        // A bar is 2 divided by the cooldown: 2.75 now and 2.5 next, so the shorter cooldown fills
        // more of the bar.
        Assert.Equal((2 / 2.75f, 2 / 2.5f), (now.value, next.value));
    }
}
