/*
 * Builds the building catalogue scene by hand from prefabs and components, then checks what
 * initAllTable, alertBtnManager and the menu buttons make from the tank data and the save.
 * BuildCatalogue and TipScene run before the first frame, so the scene scripts start with every
 * object they look up already present. The fields zone, anchor and buy_tip keep handles to the
 * scroll zone, the tip parent and the guide, so assertions can walk their children. Tips queue
 * under Anchor and close one by one. When the last one closes, the purchase guide leads to item12,
 * into TankInfoScene and through its upgrade dialog.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The building catalogue: the six panels, their tips and menu, the guided first purchase that
/// opens a building's page, and the older NGUI table.
/// </summary>
public class CatalogueTests : SceneTest
{
    /// <summary>
    /// Set by BuildCatalogue and TipScene. xUnit makes a new instance for each test, so these never
    /// carry over between tests.
    /// </summary>
    GameObject zone, anchor, buy_tip;

    [Fact]
    public void PanelsFromTankDataWithTipsAndMenuButtons()
    {
        PlayInfor.Instance.setGameLevel(2);   // opens the first car factory, 121
        PlayInfor.Instance.setGolden(501);    // more than 500, the main base's next price
        BuildCatalogue();
        // 0.4 s covers start-up, including the check that decides whether the purchase guide runs.
        Engine.Run(0.4f);

        // There is one panel per menu button. Panel 1 lists 25 buildings and panel 2 lists five,
        // and only the first panel starts active.
        Assert.Equal(6, zone.transform.childCount);
        Transform panel1 = zone.transform.GetChild(0);
        Assert.Equal(25, panel1.GetChild(0).childCount);
        Assert.Equal(5, zone.transform.GetChild(1).GetChild(0).childCount);
        Assert.False(zone.transform.GetChild(1).gameObject.activeSelf);
        // item11's price label shows the 500 that the gold set above exceeds.
        Assert.Equal("500", Item("item11").costObj.GetComponent<tk2dTextMesh>().text);
        Assert.True(Item("item12").getOpen());
        itemScript locked = Item("item13");   // needs player level 2 and game level 6
        Assert.False(locked.getOpen());
        // A locked item shows the game level it needs.
        Assert.Equal("6", locked.lockGLevelObj.GetComponent<tk2dTextMesh>().text);

        // With more gold than the next upgrade costs, an upgrade tip queues ahead of the new car
        // factory tip, and the tips open in that order.
        Assert.Equal(2, anchor.transform.childCount);
        Assert.Equal("建筑升级吧！", Label(anchor.transform.GetChild(0), "tips_title"));
        Assert.Equal("战车工厂", Label(anchor.transform.GetChild(1), "tips_name"));
        // Closing a tip while another one remains does not start the guide.
        anchor.transform.GetChild(0).FindChild("confirm").SendMessage("OnClick");
        Assert.False(buy_tip.activeSelf);
        anchor.transform.GetChild(1).FindChild("confirm").SendMessage("OnClick");
        Assert.False(anchor.transform.GetChild(1).gameObject.activeSelf);
        Assert.True(buy_tip.activeSelf);   // the last tip closed: the guide to item12 follows

        // Choosing menu 3 shows panel 3 and hides panel 1. The chosen button takes tc6 and
        // menuBtn1 goes back to tc1.
        GameObject.Find("menuBtn3").SendMessage("OnClick");
        Assert.True(zone.transform.GetChild(2).gameObject.activeSelf);
        Assert.False(panel1.gameObject.activeSelf);
        Assert.Equal("tc6", GameObject.Find("menuBtn3").GetComponent<UISprite>().spriteName);
        Assert.Equal("tc1", GameObject.Find("menuBtn1").GetComponent<UISprite>().spriteName);
    }

    [Fact]
    public void ATipClosedAtOnceLeavesTheListTouchable()
    {
        // A stored FAIL_TIPS string queues a tip from FailTipsAlertDialog. Closing it in the first
        // frame, before the guide check, must still leave the first panel's collider enabled once
        // the check has run.
        PlayerPrefs.SetString("FAIL_TIPS", "more cannons");
        BuildCatalogue();
        Engine.Frame();
        anchor.transform.GetChild(0).FindChild("confirm").SendMessage("OnClick");
        Engine.Run(0.4f);   // past the guide check
        Assert.True(zone.transform.GetChild(0).collider.enabled);
    }

    [Fact]
    public void GuidedFirstPurchaseOpensItem12AndBuysIt()
    {
        PlayInfor.Instance.setGameLevel(2);
        BuildCatalogue();   // 500 gold is not more than the main base's next price: no upgrade tip
        Engine.Run(0.4f);
        // Only the new car factory tip is queued, and closing it starts the guide.
        Assert.Equal(1, anchor.transform.childCount);
        anchor.transform.GetChild(0).FindChild("confirm").SendMessage("OnClick");
        Engine.Frame();
        // The guide's first step opens panel 2, where item12 sits. Its buy step then opens that
        // building's page. The frames between the steps let each one show.
        buy_tip.transform.FindChild("bt").SendMessage("OnClick");
        Assert.True(zone.transform.GetChild(1).gameObject.activeSelf);
        Engine.Frame();
        buy_tip.transform.FindChild("buy_bg").SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal("TankInfoScene", Application.loadedLevelName);
        // BuildingInfoData.id carries the chosen building, 121, into TankInfoScene.
        Assert.Equal(121, BuildingInfoData.id);

        // Rebuilds the building page by hand. It makes BuildingInfoData with its panels and an
        // upgrade and confirm TankInfoBtn pair sharing one dialog. It also adds a second guide
        // whose buy and confirm steps hold the real upgrade and confirm buttons.
        var info = Make<BuildingInfoData>("BuildingInfo");
        info.attackbuidling_panel = new GameObject("attack");
        info.update_panel = new GameObject("update_panel");
        info.updateButton = Make<UISprite>("updateButton").gameObject;
        var dialog = new GameObject("upgrade_dialog");
        // upgrade_bg is given as the parent of "contain", so .transform.parent returns upgrade_bg,
        // which is then moved under the dialog.
        var bg = Make<UILabel>("contain", new GameObject("upgrade_bg")).transform.parent;
        bg.parent = dialog.transform;
        Make<UILabel>("cost", bg.gameObject);
        Make<UISprite>("cost_sprite", bg.gameObject);
        var gold = Make<UILabel>("LblGoldNum");
        var upgrade = Make<UISprite>("upgrade").gameObject.AddComponent<TankInfoBtn>();
        var confirm = Make<UISprite>("confirm").gameObject.AddComponent<TankInfoBtn>();
        upgrade.upgrade_dialog = confirm.upgrade_dialog = dialog;
        confirm.refresh_data = info.gameObject;
        confirm.new_building_dialog = new GameObject("new_building_dialog");
        // Both objects start inactive. The guide is expected to show itself in the next frame, and
        // the new building dialog to appear only after the purchase.
        confirm.new_building_dialog.SetActive(false);
        info.buy_tip = new GameObject("TankInfoBuyTip");
        var tip_buy = Make<TankInfoBuyTip>("buy", info.buy_tip);
        var tip_confirm = Make<TankInfoBuyTip>("confirm", info.buy_tip);
        tip_buy.buy = tip_buy.gameObject;
        tip_buy.confirm = tip_confirm.gameObject;
        tip_buy.hand = Make<TweenPosition>("hand", info.buy_tip).gameObject;
        tip_buy.real_buy = upgrade.gameObject;
        tip_confirm.real_confirm = confirm.gameObject;
        tip_confirm.gameObject.SetActive(false);
        info.buy_tip.SetActive(false);
        Engine.Frame();

        Assert.True(info.buy_tip.activeSelf);
        tip_buy.SendMessage("OnClick");
        // The guide's buy step opens the upgrade dialog with the first price, 150.
        Assert.Equal("150", Label(bg, "cost"));
        Engine.Frame();
        tip_confirm.SendMessage("OnClick");
        Assert.False(info.buy_tip.activeSelf);
        // Confirming records status 1 under (1, 2) and leaves 350 of the 500 gold, so the 150
        // price was taken.
        Assert.Equal(1, TankStatusInfor.Instance.getTankStatus(1, 2));
        Assert.Equal("350", gold.text);
        Assert.True(confirm.new_building_dialog.activeSelf);
    }

    [Fact]
    public void LegacyTableListsTheBuildingsAndAnItemOpensItsPage()
    {
        PlayInfor.Instance.setGameLevel(2);
        // This is the older NGUI table. TipScene supplies the tips, and initTheTableData fills
        // menuTableView with six TablePanel copies; the first panel's grid holds 25 BuildingItem
        // entries.
        TipScene();
        new GameObject("menuTableView");
        Make<UIGrid>("grid", Engine.Prefab("Tankchoose/TablePanel"));
        var item = Engine.Prefab("Tankchoose/BuildingItem");
        item.AddComponent<BuildingItemEvent>();
        foreach (string name in new[] { "name", "desc", "cost" }) Make<UILabel>(name, item);
        Make<UILabel>("level", Make<UISprite>("BuildingItem_level", item).gameObject);
        // Seven plain sprites per item. One of the item's sprites is dimmed to half alpha when the
        // building is locked, as item13 is.
        for (int i = 1; i < 8; i++) Make<UISprite>("sprite" + i, item);
        Make<initTheTableData>("TableData");
        Engine.Frame();

        Transform grid = GameObject.Find("TablePanel1").transform.GetChild(0);
        Assert.Equal(6, GameObject.Find("menuTableView").transform.childCount);
        Assert.Equal(25, grid.childCount);
        Assert.Equal(0.5f, grid.GetChild(2).GetComponentsInChildren<UISprite>()[1].alpha);   // item13 is locked
        Assert.Equal(2, anchor.transform.childCount);   // the upgrade tip, then the new car factory
        GameObject.Find("item12").SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal("TankInfoScene", Application.loadedLevelName);
        Assert.Equal(121, BuildingInfoData.id);
    }

    /// <summary>The catalogue scene: what initAllTable, alertBtnManager, buyTip and the menu buttons look up.</summary>
    void BuildCatalogue()
    {
        TipScene();
        zone = Make<TouchControl2dT>("ScrollZone").gameObject;
        // The panel and item are templates, so each component added here appears in every panel
        // and item built from them.
        var panel = Engine.Prefab("TankChoose2d/TablePanel");
        var content = new GameObject("content");
        content.transform.parent = panel.transform;
        panel.AddComponent<BoxCollider>();
        panel.AddComponent<tk2dUIScrollableArea>();
        panel.AddComponent<scrollManager>().panel = content;
        var item = Engine.Prefab("TankChoose2d/TankItem");
        var view = item.AddComponent<itemScript>();
        item.AddComponent<menuBtnManager>();
        item.AddComponent<BoxCollider>();
        // The six text fields are set by name through reflection, each to a tk2dTextMesh child
        // named after the field.
        foreach (string name in new[] { "nameObj", "levelObj", "costObj", "detailInforObj", "lockLevelObj", "lockGLevelObj" })
            typeof(itemScript).GetField(name).SetValue(view, Make<tk2dTextMesh>(name, item).gameObject);
        // Every other GameObject field of itemScript that is still null gets a tk2dSprite child of
        // the same name, so no GameObject field is left null.
        foreach (FieldInfo field in typeof(itemScript).GetFields())
            if (field.FieldType == typeof(GameObject) && field.GetValue(view) == null)
                field.SetValue(view, Make<tk2dSprite>(field.Name, item).gameObject);

        var alerts = Make<alertBtnManager>("AlertManager");
        buy_tip = alerts.buy_tip = new GameObject("BuyTip");
        var bt = Make<buyTip>("bt", buy_tip);
        bt.type_bt = bt.gameObject;
        bt.buy = Make<buyTip>("buy_bg", buy_tip).gameObject;
        bt.hand = Make<TweenPosition>("hand", buy_tip).gameObject;
        bt.real_scrollzone = zone;
        // The guide and its buy step start hidden; the guide appears when the tips finish.
        bt.buy.SetActive(false);
        buy_tip.SetActive(false);
        var table = Make<initAllTable>("Table");
        table.gameZone = zone;
        table.initObj = Make<initScene>("Init").gameObject;
        table.alertDiaObj = alerts.gameObject;
        // Each menu button holds the scroll zone, whose panels it switches.
        for (int i = 1; i <= 6; i++)
            Make<UISprite>("menuBtn" + i).gameObject.AddComponent<TankBtnManager>().ScrollZone = zone;
        // Looked up only after the loop has made menuBtn2. The guide's first step uses this button
        // to show panel 2.
        bt.real_type_bt = GameObject.Find("menuBtn2");
    }

    /// <summary>The touch camera, the tips' parent "Anchor" and the three tip dialogs.</summary>
    void TipScene()
    {
        Make<UICamera>("Camera").gameObject.AddComponent<TouchLayerControl>();
        anchor = new GameObject("Anchor");
        // All three dialog prefabs get the same labels, sprite and confirm button, so any tip
        // finds its parts by name.
        foreach (string path in new[] { "Public/TipsAlertDialog", "Public/NewBuildingTipsAlertDialog", "Public/FailTipsAlertDialog" })
        {
            var dialog = Engine.Prefab(path);
            dialog.AddComponent<AlertDialog>();
            foreach (string name in new[] { "tips_title", "tips_name", "tips_desc" }) Make<UILabel>(name, dialog);
            Make<UISprite>("building_sprite", dialog);
            Make<AlertDialogBtn>("confirm", dialog);
        }
    }

    static itemScript Item(string name) { return GameObject.Find(name).GetComponent<itemScript>(); }

    /// <summary>
    /// Throws if the child is missing, since FindChild then returns null.
    /// </summary>
    static string Label(Transform parent, string name) { return parent.FindChild(name).GetComponent<UILabel>().text; }
}
