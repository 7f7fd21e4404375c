using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The GameScene as its scripts find it: the objects they look up by name (with the components and
/// named children they read) and, under each Resources path they load, the plainest prefab they use.
/// Build makes it for a level; the scripts start on the next frame.
/// </summary>
public class BattleScene
{
    public GameObject Camera, Root, PanelGame, MainBase, EnemyPanel, SelfPanel, EnemyFactory, Marks, Loading;
    public GameObject Curtain, Dialog, FailBox, Revive, Bank, BankList, WinTips, KillAll, BuildFx;
    public UILabel Money, Golden, CurMining, MaxMining, Wave, LevelTitle, LevelName, Tip, BankMoney, ReviveTime, RevivePrice;
    public UISlider Progress;
    public GameControl Control;
    public EnemyControlCenter Center;
    public DamageCalculator BaseHp;

    /// <summary>The battle of a selected level, with the save set to this reached level and money.</summary>
    public static BattleScene Build(int level, int reached = 0, int money = 300)
    {
        ResetStatics();
        PlayInfor save = PlayInfor.Instance;
        save.setSelectLevel(level);
        save.setGameLevel(Math.Max(level, reached));
        save.setMoney(money);
        save.saveAllData();
        Application.loadedLevelName = "GameScene";
        RegisterPrefabs();
        return new BattleScene();
    }

    /// <summary>The battle's static state as at program start (an earlier test may have left it changed).</summary>
    static void ResetStatics()
    {
        GameControl.money_delta = GameControl.golden_delta = GameControl.exp_delta = GameControl.orig_timescale = 1;
        EnemyControlCenter.enemy_left_num = 0;
        AndroidKeyEvent.IsCanClickBackKey = true;
        Array.Clear(ITank.skill, 0, ITank.skill.Length);
        typeof(BankBtn).GetField("buy_handler", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        LinesGL.ShowLine(true);
    }

    BattleScene()
    {
        Camera = Obj("Camera", null, typeof(Camera), typeof(UICamera), typeof(TouchLayerControl), typeof(LinesGL));
        var lines = Camera.GetComponent<LinesGL>();
        lines.SelectMaterial = Materials();
        lines.UsingMaterial = Materials();
        GameObject game = Obj("GameRoot", null);
        Root = Obj("ROOT", game);
        PanelGame = Obj("PanelGame", Root, typeof(MoveManager));
        PanelGame.GetComponent<MoveManager>().game_root = Root;
        Obj("Map", PanelGame, typeof(tk2dSprite), typeof(GameBackMapControl));
        Obj("Maps", PanelGame, typeof(GameSceneMapManager)).GetComponent<GameSceneMapManager>().Maps =
            new[] { Obj("Tile", PanelGame, typeof(tk2dSprite)).GetComponent<tk2dSprite>() };
        for (int i = 1; i <= 3; i++) Obj("Cloud" + i, PanelGame, typeof(tk2dSprite), typeof(GameCloudMove));
        foreach (string panel in new[] { "SelfPanel", "BulletPanel", "EffectPanel", "ShadowPanel", "RunTracePanel", "TipstPanel" }) Obj(panel, PanelGame);
        EnemyPanel = Obj("EnemyPanel", PanelGame);
        SelfPanel = GameObject.Find("SelfPanel");
        Marks = Obj("NotGameAndUI", game);

        GameObject ui = Obj("UI", game);
        Money = Label("Lb_Money", ui);
        Golden = Label("Lb_Golden", ui);
        CurMining = Label("Lb_Cur_Mining", ui);
        CurMining.gameObject.AddComponent<Mining>();
        MaxMining = Label("Lb_Max_Mining", ui);
        Progress = Obj("Progress", ui, typeof(UISlider)).GetComponent<UISlider>();
        Wave = Label("Lb_Wave", ui);
        var speedUp = Obj("Btn_SpeedUp", ui, typeof(UISprite)).GetComponent<UISprite>();

        MainBase = Obj("MainBase", PanelGame, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(Animation), typeof(SphereCollider));
        MainBase.tag = "MainBase";
        MainBase.GetComponent<SphereCollider>().radius = 60;
        BaseHp = MainBase.AddComponent<DamageCalculator>();
        BaseHp.blood = Obj("MainBaseBlood", MainBase, typeof(UISlider)).GetComponent<UISlider>();
        Platform("SelfCarPlatform", MainBase, typeof(TankFactory), typeof(LinearDrawLine));
        GameObject miner = Platform("MinePlatform", MainBase, typeof(SphereCollider), typeof(SelfMineFactory), typeof(LinearDrawOnMinePlatform));
        miner.tag = "MinePlatform";
        miner.GetComponent<SphereCollider>().radius = 30;
        Obj("Piece", Obj("Part", Obj("Damage", MainBase)));
        var blast = Obj("MainBase_Explosion", MainBase, typeof(MainBaseExplosion)).GetComponent<MainBaseExplosion>();
        blast.explosion1 = Obj("Blast1", blast.gameObject, typeof(tk2dSpriteAnimator));
        blast.explosion2 = Obj("Blast2", blast.gameObject, typeof(tk2dSpriteAnimator));
        blast.explosion3 = Obj("Blast3", blast.gameObject, typeof(tk2dSpriteAnimator));
        blast.game_root = Root;
        Obj("MainBase_Explosion_Step", MainBase, typeof(tk2dSpriteAnimator));
        var building = MainBase.AddComponent<Building>();
        building.building_sprite = MainBase.GetComponent<tk2dSprite>();
        building.shadow = Obj("Shadow", MainBase, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
        MainBase.AddComponent<BuildingFactory>();

        EnemyFactory = Obj("EnemyFactory", PanelGame, typeof(EnemyCarFactory), typeof(EnemyTankFactory), typeof(EnemyPlaneFactory),
            typeof(EnemyBossFactory), typeof(UFOFactory));
        EnemyFactory.AddComponent<MineManager>().mine_pos = Obj("MinePos", EnemyFactory);

        Dialog = Obj("StoryDialog", ui, typeof(StoryDialog));
        var story = Dialog.GetComponent<StoryDialog>();
        story.actor_left_dialog = Talk("Left", "actor");
        story.actor_right_diaog = Talk("Right", "actor");
        story.guide_image_dialog = Talk("Guide", "tool");
        story.image_dialog = Talk("Help", "help_img");
        story.disappear_obj = new GameObject[0];
        Dialog.SetActive(false);

        Bank = Obj("Bank", ui);
        BankMoney = Label("moneyNum", Bank);
        BankList = Obj("BankList", Bank, typeof(InitBankData));
        var list = BankList.GetComponent<InitBankData>();
        list.item_parent = Obj("Grid", BankList, typeof(UIGrid)).transform;
        list.item_obj = Obj("Item", BankList, typeof(BankDataItem), typeof(BankBtn));
        var item = list.item_obj.GetComponent<BankDataItem>();
        item.Icon = Obj("Icon", list.item_obj, typeof(UISprite));
        item.Description = Label("Description", list.item_obj).gameObject;
        item.BtnLabel = Label("BtnLabel", list.item_obj).gameObject;
        list.item_obj.SetActive(false);
        list.golden = Label("goldenNum", BankList);
        list.money = BankMoney;
        Obj("Bank_back", BankList, typeof(BankBtn));
        BankList.SetActive(false);
        Bank.SetActive(false);

        FailBox = Obj("GameFailBox", ui, typeof(GameFailBox));
        var fail = FailBox.GetComponent<GameFailBox>();
        ReviveTime = Label("Time", FailBox);
        RevivePrice = Label("Price", FailBox);
        fail.TimeLabel = ReviveTime.gameObject;
        fail.MoneyLabel = RevivePrice.gameObject;
        Revive = Obj("Resurgence", FailBox, typeof(Resurgence));
        var revive = Revive.GetComponent<Resurgence>();
        revive.disappear_obj = new GameObject[0];
        revive.game_fail_box = FailBox;
        revive.speed_up = speedUp;
        revive.bank = Bank;
        revive.bank_list = BankList;
        revive.money = Money.gameObject;
        FailBox.SetActive(false);
        building.game_fail_box_obj = FailBox;

        WinTips = Obj("GameWinTips", ui, typeof(LevelEndTips));
        WinTips.GetComponent<LevelEndTips>().win_tip = Obj("WinTip", WinTips, typeof(UISprite));
        WinTips.SetActive(false);
        KillAll = Obj("Btn_kill", ui);
        BuildFx = Obj("Btn_build", ui);

        Loading = Obj("Loading", ui, typeof(GameControl), typeof(EnemyControlCenter), typeof(VisualEnemy));
        Control = Loading.GetComponent<GameControl>();
        Control.money_lb = Money;
        Control.golden_lb = Golden;
        Control.main_base_damage = BaseHp;
        Control.mining_scrip = CurMining.GetComponent<Mining>();
        Control.story_dialog = Dialog;
        Center = Loading.GetComponent<EnemyControlCenter>();
        Center.progressbar = Progress;
        Center.progressbar_wave_lb = Wave;
        Center.mine_lb = CurMining;
        Center.game_root = Root;
        Center.all_kill_tip_go = Hidden("all_kill_tip", ui);
        Center.draw_line_tip_go = Hidden("draw_line_tip", ui);
        Center.hand_move_go = Hidden("hand_move", ui);
        Center.paodan_tip_go = Hidden("paodan_tip", ui);
        Center.hand_tip_go = Hidden("hand_tip", ui);
        Center.build_tip_go = Hidden("build_tip", ui);
        Center.show_label = Obj("ShowLabel", ui, typeof(UILabel), typeof(LabelEffect)).GetComponent<LabelEffect>();
        Center.game_win_tips = WinTips;
        Center.story_dialog = Dialog;
        Center.enemy_panel = EnemyPanel.transform;
        Center.kill_all_obj = KillAll;
        Center.build_obj = BuildFx;
        var visual = Loading.GetComponent<VisualEnemy>();
        visual.enemy_panel = EnemyPanel.transform;
        visual.main_base = MainBase.transform;

        Curtain = Obj("LoadingEffect", ui, typeof(LoadingEffect));
        var curtain = Curtain.GetComponent<LoadingEffect>();
        curtain.level = LevelTitle = Label("Level", Curtain);
        curtain.level_name = LevelName = Label("LevelName", Curtain);
        curtain.tips = Tip = Label("Tips", Curtain);
        curtain.light_block = Obj("LightBlock", Curtain);
        curtain.up = Obj("Up", Curtain);
        curtain.down = Obj("Down", Curtain);
    }

    /// <summary>Runs the game this long, reading each story dialog through as the player would.</summary>
    public void Play(float seconds)
    {
        for (float t = 0; t < seconds; t += Engine.Step)
        {
            if (Dialog != null && Dialog.activeSelf) Dialog.SendMessage("OnClick");
            Engine.Frame();
        }
    }

    /// <summary>The enemies on the field.</summary>
    public Enemy[] Enemies()
    {
        return Array.FindAll(EnemyPanel.GetComponentsInChildren<Enemy>(), e => !e.is_dead);
    }

    /// <summary>A tank platform: its count label (child 0) with the rebuild bar under it.</summary>
    public static GameObject Platform(string name, GameObject parent, params Type[] types)
    {
        GameObject go = Obj(name, parent);
        Obj("Bar", Obj("Count", go, typeof(UILabel)), typeof(UISlider));
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    Transform Talk(string name, string picture)
    {
        GameObject go = Obj(name, Dialog);
        Obj(picture, go, typeof(UISprite));
        Label("text", go);
        go.SetActive(false);
        return go.transform;
    }

    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.SetActive(false);
        return go;
    }

    static Material[] Materials()
    {
        return new[] { new Material(), new Material(), new Material(), new Material(), new Material() };
    }

    /// <summary>An object with these components under a parent (a prefab's children get no messages).</summary>
    public static GameObject Obj(string name, GameObject parent, params Type[] types)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    public static UILabel Label(string name, GameObject parent)
    {
        return Obj(name, parent, typeof(UILabel)).GetComponent<UILabel>();
    }

    /// <summary>A prefab under a Resources path, with a tag and components.</summary>
    public static GameObject Prefab(string path, string tag, params Type[] types)
    {
        GameObject go = Engine.Prefab(path);
        go.tag = tag;
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>A body that takes hits: its script, a damage calculator, sprite, animator and collider.</summary>
    static GameObject Body(string path, string tag, Type script, float radius)
    {
        GameObject go = Prefab(path, tag, script, typeof(DamageCalculator), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(SphereCollider), typeof(Rigidbody));
        go.GetComponent<SphereCollider>().radius = radius;
        return go;
    }

    static void RegisterPrefabs()
    {
        foreach (Type t in new[] { typeof(EnemyCar), typeof(EnemyTank), typeof(EnemyPlane), typeof(EnemyBoss) })
        {
            GameObject enemy = Body("GameScene/Enemy/" + t.Name, t.Name, t, 20);
            GameObject scope = Obj("AttackScope", enemy, typeof(EnemyAttackScope), typeof(SphereCollider));
            scope.GetComponent<SphereCollider>().radius = 120;
            scope.GetComponent<EnemyAttackScope>().Tank = enemy;
            Obj("Shield", enemy, typeof(tk2dSprite), typeof(SphereCollider));
        }
        Prefab("GameScene/Enemy/EnemyBossBlood", "Untagged", typeof(UISlider));
        foreach (string[] s in new[] { new[] { "SelfCar", "SelfCar" }, new[] { "SelfTank", "SelfTank" }, new[] { "SelfPlane", "SelfPlane" } })
        {
            GameObject tank = Body("GameScene/SelfTank/" + s[0], s[1], typeof(Tank), 20);
            GameObject scope = Obj("AttackScope", tank, typeof(TankAttackScope), typeof(SphereCollider));
            scope.GetComponent<SphereCollider>().radius = 100;
            scope.GetComponent<TankAttackScope>().Tank = tank;
        }
        Obj("LittleMine", Body("GameScene/SelfTank/SelfMine", "SelfMine", typeof(SelfMine), 20), typeof(tk2dSprite));
        GameObject ufo = Prefab("GameScene/Enemy/UFO", "UFO", typeof(UFO), typeof(UFODamageCalculator), typeof(tk2dSprite), typeof(SphereCollider));
        Obj("Spin", ufo, typeof(tk2dSprite));
        GameObject mine = Prefab("GameScene/MinePrefab/MineMountain", "MineMountain", typeof(MineMountain), typeof(DamageCalculator), typeof(tk2dSprite), typeof(SphereCollider));
        mine.GetComponent<MineMountain>().blood = Obj("Blood", mine, typeof(UISlider)).GetComponent<UISlider>();
        GameObject crate = Prefab("GameScene/MinePrefab/Supplieses", "Supplieses", typeof(Supplieses), typeof(DamageCalculator), typeof(tk2dSprite), typeof(SphereCollider));
        crate.GetComponent<Supplieses>().blood = Obj("Blood", crate, typeof(UISlider)).GetComponent<UISlider>();
        Prefab("GameScene/Bullet", "Untagged", typeof(Bullet), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(SphereCollider)).GetComponent<SphereCollider>().radius = 5;
        Prefab("GameScene/Fire_Effect", "Untagged", typeof(FireEffect), typeof(tk2dSprite));
        Prefab("GameScene/Shadow", "Untagged", typeof(Shadow), typeof(tk2dSprite));
        Prefab("GameScene/EnemyMark", "Untagged", typeof(EnemyMark), typeof(tk2dSprite));
        Obj("Icon", Prefab("GameScene/Tips", "Untagged", typeof(Tips), typeof(tk2dTextMesh)), typeof(tk2dSprite));
        Prefab("GameScene/Golden", "Untagged", typeof(GoldenMoney), typeof(UISprite));
        Prefab("GameScene/Money", "Untagged", typeof(GoldenMoney), typeof(UISprite)).GetComponent<GoldenMoney>().type = "Money";
        Obj("White", Prefab("GameScene/AllExplorsion_Sprite", "Untagged", typeof(AllExplorsion), typeof(tk2dSprite), typeof(tk2dSpriteAnimator)), typeof(UISprite));

        GameObject building = Prefab("GameScene/Building", "NormalBase", typeof(Building), typeof(DamageCalculator), typeof(BoxCollider));
        GameObject look = Obj("Sprite", building, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(Animation));
        building.GetComponent<Building>().building_sprite = look.GetComponent<tk2dSprite>();
        building.GetComponent<Building>().shadow = Obj("Shadow", look, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
        building.GetComponent<DamageCalculator>().blood = Obj("Blood", building, typeof(UISlider)).GetComponent<UISlider>();
    }
}
