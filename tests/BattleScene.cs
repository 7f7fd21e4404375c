/*
 * Builds in code the object tree that the GameScene scripts look up by name, fills in the public
 * fields they use to reach one another, and registers a prefab for each Resources path they load.
 * Build first writes the chosen level and money into the PlayInfor save and sets the loaded level
 * name. It then registers every prefab and runs the constructor, which lays out the camera,
 * playfield, main base, enemy factory, dialogs, bank, fail box, win tips, controllers, loading
 * curtain and player controls, in that order. BuildMenu and BuildTips add the optional build menu
 * and its tutorial, and BuildTips needs BuildMenu's result. Play, Enemies, Kill and Fall then
 * drive the finished scene from the tests.
 */
using System;
using UnityEngine;

/// <summary>
/// The GameScene as its scripts find it: the objects they look up by name (with the components and
/// named children they read) and, under each Resources path they load, the plainest prefab they use.
/// Build makes it for a level; the scripts start on the next frame.
/// </summary>
public class BattleScene
{
    /// <summary>
    /// Handles to scene objects and components, kept so tests can read labels and send messages to
    /// objects without looking them up by name.
    /// </summary>
    public GameObject Camera, Root, PanelGame, MainBase, EnemyPanel, SelfPanel, EnemyFactory, Marks, Ui, Loading;
    public GameObject Curtain, Dialog, FailBox, Revive, Bank, BankList, WinTips, KillAll, BuildBtn;
    public UILabel Money, Golden, CurMining, MaxMining, Wave, LevelTitle, LevelName, Tip, BankMoney, ReviveTime, RevivePrice;
    public UISlider Progress;
    public UISprite SpeedUp;
    public GameControl Control;
    public EnemyControlCenter Center;
    /// <summary>
    /// The main base's DamageCalculator, which Fall hits and whose hp the tests read.
    /// </summary>
    public DamageCalculator BaseHp;

    /// <summary>The battle of a selected level, with the save set to this reached level and money.</summary>
    public static BattleScene Build(int level, int reached = 0, int money = 300)
    {
        // The save is written before anything is built, so a script that reads PlayInfor on its
        // first frame sees this level. The reached level is raised to at least the selected one:
        // Build(3) with reached 0 stores 3, and Build(3, reached: 5) stores 5.
        PlayInfor save = PlayInfor.Instance;
        save.setSelectLevel(level);
        save.setGameLevel(Math.Max(level, reached));
        save.setMoney(money);
        save.saveAllData();
        // Set before the objects exist, so any script checking the loaded level name reads
        // "GameScene".
        Application.loadedLevelName = "GameScene";
        // Prefabs are registered before the scene objects are made, so every Resources path
        // resolves from the first frame on.
        RegisterPrefabs();
        return new BattleScene();
    }

    BattleScene()
    {
        // The camera object gets Camera, UICamera and TouchLayerControl first and LinesGL last.
        // Each material field gets its own array of five new materials.
        LinesGL lines = Add<LinesGL>("Camera", null, typeof(Camera), typeof(UICamera), typeof(TouchLayerControl));
        Camera = lines.gameObject;
        lines.SelectMaterial = Materials();
        lines.UsingMaterial = Materials();
        // GameRoot holds ROOT (the playfield), NotGameAndUI (Marks) and UI, matching the names the
        // scripts search for.
        GameObject game = Obj("GameRoot", null);
        Root = Obj("ROOT", game);
        PanelGame = Obj("PanelGame", Root);
        PanelGame.AddComponent<MoveManager>().game_root = Root;
        Obj("Map", PanelGame, typeof(tk2dSprite), typeof(GameBackMapControl));
        // The map manager's Maps array holds a single Tile sprite. Tests read that Tile sprite's
        // current name.
        Add<GameSceneMapManager>("Maps", PanelGame).Maps = new[] { Add<tk2dSprite>("Tile", PanelGame) };
        // Makes Cloud1, Cloud2 and Cloud3, each with a sprite and GameCloudMove.
        for (int i = 1; i <= 3; i++) Obj("Cloud" + i, PanelGame, typeof(tk2dSprite), typeof(GameCloudMove));
        foreach (string panel in new[] { "BulletPanel", "EffectPanel", "ShadowPanel", "RunTracePanel", "TipstPanel" }) Obj(panel, PanelGame);
        SelfPanel = Obj("SelfPanel", PanelGame);
        EnemyPanel = Obj("EnemyPanel", PanelGame);
        Marks = Obj("NotGameAndUI", game);

        Ui = Obj("UI", game);
        Money = Label("Lb_Money", Ui);
        Golden = Label("Lb_Golden", Ui);
        CurMining = Label("Lb_Cur_Mining", Ui);
        // The Mining component sits on the current-mining label, and this same instance is later
        // passed to GameControl.mining_scrip.
        Mining mining = CurMining.gameObject.AddComponent<Mining>();
        MaxMining = Label("Lb_Max_Mining", Ui);
        Progress = Add<UISlider>("Progress", Ui);
        Wave = Label("Lb_Wave", Ui);
        SpeedUp = Add<UISprite>("Btn_SpeedUp", Ui);

        // The main base is tagged "MainBase" and given a sphere collider of radius 60. It also
        // holds Building, BuildingFactory and its own DamageCalculator, whose blood bar is a
        // MainBaseBlood slider child.
        MainBase = Obj("MainBase", PanelGame, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(Animation));
        MainBase.tag = "MainBase";
        MainBase.AddComponent<SphereCollider>().radius = 60;
        BaseHp = MainBase.AddComponent<DamageCalculator>();
        BaseHp.blood = Add<UISlider>("MainBaseBlood", MainBase);
        // Platform adds the Count label and Bar slider before the factory components, so the label
        // is child 0 of SelfCarPlatform.
        Platform(Obj("SelfCarPlatform", MainBase), typeof(TankFactory), typeof(LinearDrawLine));
        // The mine platform is tagged "MinePlatform" and has a smaller collider, radius 30.
        GameObject miner = Platform(Obj("MinePlatform", MainBase), typeof(SelfMineFactory), typeof(LinearDrawOnMinePlatform));
        miner.tag = "MinePlatform";
        miner.AddComponent<SphereCollider>().radius = 30;
        // Creates the chain Damage/Part/Piece under the base.
        Obj("Piece", Obj("Part", Obj("Damage", MainBase)));
        // The explosion object gets three animated blast children and ROOT as its game root.
        MainBaseExplosion blast = Add<MainBaseExplosion>("MainBase_Explosion", MainBase);
        blast.explosion1 = Obj("Blast1", blast.gameObject, typeof(tk2dSpriteAnimator));
        blast.explosion2 = Obj("Blast2", blast.gameObject, typeof(tk2dSpriteAnimator));
        blast.explosion3 = Obj("Blast3", blast.gameObject, typeof(tk2dSpriteAnimator));
        blast.game_root = Root;
        Obj("MainBase_Explosion_Step", MainBase, typeof(tk2dSpriteAnimator));
        // Building uses the base's own tk2dSprite and a Shadow child. Its game_fail_box_obj is
        // filled only once FailBox exists, further down.
        Building building = MainBase.AddComponent<Building>();
        building.building_sprite = MainBase.GetComponent<tk2dSprite>();
        building.shadow = Add<tk2dSprite>("Shadow", MainBase);
        MainBase.AddComponent<BuildingFactory>();

        // One object carries all five enemy factories, plus a MineManager whose mine_pos is the
        // MinePos child.
        EnemyFactory = Obj("EnemyFactory", PanelGame, typeof(EnemyCarFactory), typeof(EnemyTankFactory), typeof(EnemyPlaneFactory),
            typeof(EnemyBossFactory), typeof(UFOFactory));
        EnemyFactory.AddComponent<MineManager>().mine_pos = Obj("MinePos", EnemyFactory);

        // The story dialog gets four hidden speaker or picture children made by Talk. The dialog
        // itself starts hidden, and Play clicks it whenever it is shown.
        StoryDialog story = Add<StoryDialog>("StoryDialog", Ui);
        Dialog = story.gameObject;
        story.actor_left_dialog = Talk("Left", "actor");
        story.actor_right_diaog = Talk("Right", "actor");
        story.guide_image_dialog = Talk("Guide", "tool");
        story.image_dialog = Talk("Help", "help_img");
        // Empty arrays rather than null for the lists of objects to hide.
        story.disappear_obj = new GameObject[0];
        Dialog.SetActive(false);

        // Bank holds the moneyNum label, which is shared with the list's money field, and BankList
        // with its Grid, item template, goldenNum label and Bank_back button. Both start hidden.
        Bank = Obj("Bank", Ui);
        BankMoney = Label("moneyNum", Bank);
        InitBankData list = Add<InitBankData>("BankList", Bank);
        BankList = list.gameObject;
        list.item_parent = Add<UIGrid>("Grid", BankList).transform;
        // The inactive Item is the row template the list copies into Grid. Tests find each row's
        // Description and BtnLabel by these names.
        BankDataItem item = Add<BankDataItem>("Item", BankList, typeof(BankBtn));
        list.item_obj = item.gameObject;
        item.Icon = Obj("Icon", item.gameObject, typeof(UISprite));
        item.Description = Label("Description", item.gameObject).gameObject;
        item.BtnLabel = Label("BtnLabel", item.gameObject).gameObject;
        item.gameObject.SetActive(false);
        list.golden = Label("goldenNum", BankList);
        list.money = BankMoney;
        Obj("Bank_back", BankList, typeof(BankBtn));
        BankList.SetActive(false);
        Bank.SetActive(false);

        GameFailBox fail = Add<GameFailBox>("GameFailBox", Ui);
        FailBox = fail.gameObject;
        // Each assignment stores the label in the scene field and hands its object to the fail box
        // in the same step.
        fail.TimeLabel = (ReviveTime = Label("Time", FailBox)).gameObject;
        fail.MoneyLabel = (RevivePrice = Label("Price", FailBox)).gameObject;
        // Resurgence, inside the fail box, gets the speed-up sprite, bank, bank list and money
        // label, which it needs to open the bank when money is short.
        Resurgence revive = Add<Resurgence>("Resurgence", FailBox);
        Revive = revive.gameObject;
        revive.disappear_obj = new GameObject[0];
        revive.game_fail_box = FailBox;
        revive.speed_up = SpeedUp;
        revive.bank = Bank;
        revive.bank_list = BankList;
        revive.money = Money.gameObject;
        FailBox.SetActive(false);
        // Set only here, because the fail box did not exist when Building was added.
        building.game_fail_box_obj = FailBox;

        LevelEndTips win = Add<LevelEndTips>("GameWinTips", Ui);
        WinTips = win.gameObject;
        win.win_tip = Obj("WinTip", WinTips, typeof(UISprite));
        WinTips.SetActive(false);

        // The Loading object carries GameControl, EnemyControlCenter and VisualEnemy. They are
        // wired to labels, dialog, win tips and panels made above, which is why this block comes
        // after them.
        Loading = Obj("Loading", Ui);
        Control = Loading.AddComponent<GameControl>();
        Control.money_lb = Money;
        Control.golden_lb = Golden;
        Control.main_base_damage = BaseHp;
        Control.mining_scrip = mining;
        Control.story_dialog = Dialog;
        Center = Loading.AddComponent<EnemyControlCenter>();
        Center.progressbar = Progress;
        Center.progressbar_wave_lb = Wave;
        Center.mine_lb = CurMining;
        Center.game_root = Root;
        // Hidden tip objects under UI. Controls and BuildTips later hang their buttons under them.
        Center.all_kill_tip_go = Hidden("all_kill_tip");
        Center.draw_line_tip_go = Hidden("draw_line_tip");
        Center.hand_move_go = Hidden("hand_move");
        Center.paodan_tip_go = Hidden("PaoDanTip");
        Center.hand_tip_go = Hidden("hand_tip");
        Center.build_tip_go = Hidden("build_tip");
        Center.show_label = Add<LabelEffect>("ShowLabel", Ui, typeof(UILabel));
        Center.game_win_tips = WinTips;
        Center.story_dialog = Dialog;
        Center.enemy_panel = EnemyPanel.transform;
        // The kill and build buttons are stored both on the scene and on the control center.
        Center.kill_all_obj = KillAll = Obj("Btn_kill", Ui);
        Center.build_obj = BuildBtn = Obj("Btn_build", Ui);
        VisualEnemy visual = Loading.AddComponent<VisualEnemy>();
        visual.enemy_panel = EnemyPanel.transform;
        visual.main_base = MainBase.transform;

        // The loading curtain's Level, LevelName and Tips labels are the title texts the tests
        // check.
        LoadingEffect curtain = Add<LoadingEffect>("LoadingEffect", Ui);
        Curtain = curtain.gameObject;
        curtain.level = LevelTitle = Label("Level", Curtain);
        curtain.level_name = LevelName = Label("LevelName", Curtain);
        curtain.tips = Tip = Label("Tips", Curtain);
        curtain.light_block = Obj("LightBlock", Curtain);
        curtain.up = Obj("Up", Curtain);
        curtain.down = Obj("Down", Curtain);
        // Must run last: it uses KillAll, Bank, Menu, the control center's tip objects and the
        // base's SelfCarPlatform child.
        Controls();
    }

    /// <summary>Runs the game this long, reading each story dialog through as the player would.</summary>
    public void Play(float seconds)
    {
        // Advances in whole Engine.Step frames until the summed time reaches seconds:
        // Play(Engine.Step) runs one frame and Play(0) runs none. An active dialog gets OnClick
        // before each frame, so stories move on without stalling.
        for (float t = 0; t < seconds; t += Engine.Step)
        {
            if (Dialog.activeSelf) Dialog.SendMessage("OnClick");
            Engine.Frame();
        }
    }

    /// <summary>The enemies on the field.</summary>
    public Enemy[] Enemies()
    {
        // Only objects found under EnemyPanel count; GetComponentsInChildren skips inactive ones
        // by default. Enemies flagged is_dead are then dropped.
        return Array.FindAll(EnemyPanel.GetComponentsInChildren<Enemy>(), e => !e.is_dead);
    }

    /// <summary>Destroys every enemy on the field with the hit a bullet of the main base's cars deals.</summary>
    public void Kill()
    {
        // Each live enemy's DamageCalculator takes 10000 with code 111. The enemy list is copied
        // first, so removals during the loop don't disturb it.
        foreach (Enemy e in Enemies()) e.GetComponent<DamageCalculator>().CalculateHp(10000, 111);
    }

    /// <summary>The base takes a fatal hit, then the game runs until the revive countdown shows.</summary>
    public void Fall()
    {
        // Deals 10000 with code 1011 to the base, then runs 8.5 seconds before returning.
        BaseHp.CalculateHp(10000, 1011);
        Engine.Run(8.5f);
    }

    /// <summary>
    /// Creates a hidden child of Dialog holding a picture sprite and a "text" label, and returns
    /// its transform. The loss test reads Left/text.
    /// </summary>
    Transform Talk(string name, string picture)
    {
        GameObject go = Obj(name, Dialog);
        Obj(picture, go, typeof(UISprite));
        Label("text", go);
        go.SetActive(false);
        return go.transform;
    }

    /// <summary>
    /// Makes an inactive object directly under UI.
    /// </summary>
    GameObject Hidden(string name)
    {
        GameObject go = Obj(name, Ui);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Each call makes a new array, so the two LinesGL fields never share one.
    /// </summary>
    static Material[] Materials()
    {
        return new[] { new Material(), new Material(), new Material(), new Material(), new Material() };
    }

    /// <summary>An object with these components under a parent (a prefab's children get no messages).</summary>
    public static GameObject Obj(string name, GameObject parent, params Type[] types)
    {
        // A null parent leaves the object at the top level. Components are added in the order
        // given.
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>An object with these components, then T, whose component T is returned.</summary>
    public static T Add<T>(string name, GameObject parent, params Type[] types) where T : Component
    {
        // T is added after the listed types, so its component can reference them when it wakes.
        return Obj(name, parent, types).AddComponent<T>();
    }

    public static UILabel Label(string name, GameObject parent) { return Add<UILabel>(name, parent); }

    /// <summary>Makes a tank platform of an object or prefab: its count label (child 0) with the rebuild bar
    /// under it, then these components.</summary>
    public static GameObject Platform(GameObject go, params Type[] types)
    {
        // Count is added before anything else here, so on a fresh object or prefab it is child 0,
        // with Bar beneath it.
        Obj("Bar", Obj("Count", go, typeof(UILabel)), typeof(UISlider));
        foreach (Type t in types) go.AddComponent(t);
        return go;
    }

    /// <summary>A prefab under a Resources path, tagged (unless null), with these components; a sphere collider
    /// gets radius 20.</summary>
    public static GameObject Prefab(string path, string tag, params Type[] types)
    {
        // A sphere collider, even one from types, is set to radius 20. Callers needing another
        // size overwrite it afterwards, as the bullet does with 5. Colliders on children are
        // untouched.
        GameObject go = Engine.Prefab(path);
        if (tag != null) go.tag = tag;
        foreach (Type t in types) go.AddComponent(t);
        if (go.GetComponent<SphereCollider>() is SphereCollider c) c.radius = 20;
        return go;
    }

    /// <summary>A vehicle prefab, tagged as its kind: its script, damage calculator, sprite, animator, rigidbody, collider.</summary>
    public static GameObject Vehicle(string path, string tag, Type script)
    {
        // All vehicles share this component set. Only the script and the Resources path differ.
        return Prefab(path, tag, script, typeof(DamageCalculator), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(Rigidbody), typeof(SphereCollider));
    }

    static void RegisterPrefabs()
    {
        // Each enemy's path and tag is its class name, for example "GameScene/Enemy/EnemyTank"
        // tagged "EnemyTank". Each gets an AttackScope child with a radius-120 collider and a
        // Shield child.
        foreach (Type t in new[] { typeof(EnemyCar), typeof(EnemyTank), typeof(EnemyPlane), typeof(EnemyBoss) })
        {
            GameObject enemy = Vehicle("GameScene/Enemy/" + t.Name, t.Name, t);
            EnemyAttackScope scope = Add<EnemyAttackScope>("AttackScope", enemy);
            scope.Tank = enemy;
            scope.gameObject.AddComponent<SphereCollider>().radius = 120;
            Obj("Shield", enemy, typeof(tk2dSprite), typeof(SphereCollider));
        }
        Prefab("GameScene/Enemy/EnemyBossBlood", null, typeof(UISlider));
        // Player vehicles all use Tank, tagged by kind. Their attack scope is smaller, radius 100.
        foreach (string kind in new[] { "SelfCar", "SelfTank", "SelfPlane" })
        {
            GameObject tank = Vehicle("GameScene/SelfTank/" + kind, kind, typeof(Tank));
            TankAttackScope scope = Add<TankAttackScope>("AttackScope", tank);
            scope.Tank = tank;
            scope.gameObject.AddComponent<SphereCollider>().radius = 100;
        }
        // The player's mine vehicle gets a LittleMine sprite child. The UFO gets a Spin sprite
        // child.
        Obj("LittleMine", Vehicle("GameScene/SelfTank/SelfMine", "SelfMine", typeof(SelfMine)), typeof(tk2dSprite));
        Obj("Spin", Prefab("GameScene/Enemy/UFO", "UFO", typeof(UFO), typeof(UFODamageCalculator), typeof(tk2dSprite), typeof(SphereCollider)), typeof(tk2dSprite));
        // The mine mountain and the supply crate each get a Blood slider child assigned to their
        // script.
        GameObject mine = Prefab("GameScene/MinePrefab/MineMountain", "MineMountain", typeof(MineMountain), typeof(DamageCalculator), typeof(tk2dSprite), typeof(SphereCollider));
        mine.GetComponent<MineMountain>().blood = Add<UISlider>("Blood", mine);
        GameObject crate = Prefab("GameScene/MinePrefab/Supplieses", "Supplieses", typeof(Supplieses), typeof(DamageCalculator), typeof(tk2dSprite), typeof(SphereCollider));
        crate.GetComponent<Supplieses>().blood = Add<UISlider>("Blood", crate);
        Prefab("GameScene/Bullet", null, typeof(Bullet), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(SphereCollider)).GetComponent<SphereCollider>().radius = 5;
        Prefab("GameScene/Fire_Effect", null, typeof(FireEffect), typeof(tk2dSprite));
        Prefab("GameScene/Shadow", null, typeof(Shadow), typeof(tk2dSprite));
        Prefab("GameScene/EnemyMark", null, typeof(EnemyMark), typeof(tk2dSprite));
        Obj("Icon", Prefab("GameScene/Tips", null, typeof(Tips), typeof(tk2dTextMesh)), typeof(tk2dSprite));
        Prefab("GameScene/Golden", null, typeof(GoldenMoney), typeof(UISprite));
        // Coins and money drops both use GoldenMoney. Only the Money prefab changes type, to
        // "Money".
        Prefab("GameScene/Money", null, typeof(GoldenMoney), typeof(UISprite)).GetComponent<GoldenMoney>().type = "Money";
        Obj("White", Prefab("GameScene/AllExplorsion_Sprite", null, typeof(AllExplorsion), typeof(tk2dSprite), typeof(tk2dSpriteAnimator)), typeof(UISprite));

        // The building prefab is tagged "NormalBase" with a 100×100×1 box collider. Its animated
        // sprite child carries the shadow, and its DamageCalculator gets a Blood slider.
        GameObject building = Prefab("GameScene/Building", "NormalBase", typeof(Building), typeof(DamageCalculator));
        building.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
        Building script = building.GetComponent<Building>();
        script.building_sprite = Add<tk2dSprite>("Sprite", building, typeof(tk2dSpriteAnimator), typeof(Animation));
        script.shadow = Add<tk2dSprite>("Shadow", script.building_sprite.gameObject);
        building.GetComponent<DamageCalculator>().blood = Add<UISlider>("Blood", building);
        RegisterPlatforms();
        RegisterWeapons();
    }

    /// <summary>The platforms a building gets: vehicle platforms, the mining platform; and the mark at a route's end.</summary>
    static void RegisterPlatforms()
    {
        // The vehicle platforms come straight from Engine.Prefab, so they get no tag and no
        // collider, unlike the mine platform below.
        foreach (string kind in new[] { "SelfCar", "SelfTank", "SelfPlane" })
            Platform(Engine.Prefab("GameScene/SelfTank/" + kind + "Platform"), typeof(TankFactory), typeof(LinearDrawLine));
        Platform(Prefab("GameScene/SelfTank/MinePlatform", "MinePlatform", typeof(SphereCollider)), typeof(SelfMineFactory), typeof(LinearDrawOnMinePlatform));
        Prefab("GameScene/LineLastPoint", null, typeof(tk2dSprite));
    }

    /// <summary>The build menu with BtnControl on Btn_build: the list panel copies its tab and item templates
    /// (kept under a hidden object); CreateMenu holds the slots "Building1", ... at these places.</summary>
    public BtnControl BuildMenu(params Vector3[] slots)
    {
        // The building panel holds InitBuildingData. Its tab and item templates sit under a hidden
        // Templates object, so the templates never show.
        GameObject panel = Obj("BuildingPanel", Ui), list = Obj("BuildingPanelList", Ui);
        InitBuildingData data = panel.AddComponent<InitBuildingData>();
        data.menutable_obj = Obj("MenuTable", panel);
        data.tips = Obj("Tips", panel);
        GameObject templates = Hidden("Templates");
        data.building_list_prefab = Obj("TablePanel", templates);
        Obj("Grid", data.building_list_prefab, typeof(UIGrid));
        GameObject item = data.building_list_item_prefab = Obj("item", templates);
        foreach (string sprite in new[] { "BaseSprite", "Platform", "SelfSprite" }) Obj(sprite, item, typeof(UISprite));
        Label("lab_dec", item);
        SelectBuildingBtn select = item.AddComponent<SelectBuildingBtn>();
        select.mineCost = Label("whiteMine_number", item);
        select.Cover = Obj("Cover", item);
        CreateMenu menu = Add<CreateMenu>("CreateMenu", Ui);
        menu.untouch_list = new GameObject[0];
        select.create_building_obj = menu.gameObject;
        select.building_list_obj = panel;
        select.building_list = list;
        GameObject tip = Hidden("build_select_tip");
        // One CreateBuildingBtn per slot, numbered from 1: BuildMenu(a, b) puts Building1 at a and
        // Building2 at b. All slots share the panel, list and single build_select_tip.
        for (int i = 0; i < slots.Length; i++)
        {
            CreateBuildingBtn slot = Add<CreateBuildingBtn>("Building" + (i + 1), menu.gameObject);
            slot.transform.position = slots[i];
            slot.game_bg = PanelGame;
            slot.building_list_bg = panel;
            slot.building_list = list;
            slot.build_select_tip_go = tip;
        }
        // The slot menu starts hidden. Btn_build already exists from the constructor, so its
        // BtnControl is added here.
        menu.gameObject.SetActive(false);
        BtnControl build = BuildBtn.AddComponent<BtnControl>();
        build.building_panel = panel;
        build.building_panel_list = list;
        build.create_untouch_obj_list = new GameObject[0];
        build.ROOT = Root;
        return build;
    }

    /// <summary>The cannon and laser platforms a building gets, and what their shots use.</summary>
    static void RegisterWeapons()
    {
        // Cannon's target script is the CannonTarget on the same object, and its shots leave from
        // a FirePoint child.
        GameObject cannon = Prefab("GameScene/CannonPlatform", null, typeof(tk2dSprite), typeof(CannonTarget), typeof(Cannon));
        cannon.GetComponent<Cannon>().cannon_target_script = cannon.GetComponent<CannonTarget>();
        cannon.GetComponent<Cannon>().fire_point = Obj("FirePoint", cannon).transform;
        Obj("Small", Prefab("GameScene/CannonTarget", null));
        Prefab("GameScene/CannonFireEffect", null, typeof(CannonFireEffect), typeof(tk2dSprite));
        Prefab("GameScene/Missile", null, typeof(Missile), typeof(tk2dSprite));
        LaserPlatform laser = Prefab("GameScene/LaserPlatform", null, typeof(UISprite), typeof(LaserPlatform)).GetComponent<LaserPlatform>();
        laser.paohead = Add<tk2dSprite>("LaserHead", laser.gameObject);
        // Builds LaserHead/LaserStart/Laser. The beam collider is 70 wide and 800 long, centred at
        // -400, so it runs from the laser's origin to -800 along y. LaserStart starts hidden.
        laser.laser_sprite = Obj("Laser", Obj("LaserStart", laser.paohead.gameObject, typeof(tk2dSlicedSprite)), typeof(tk2dSlicedSprite), typeof(Laser));
        BoxCollider beam = laser.laser_sprite.AddComponent<BoxCollider>();
        beam.size = new Vector3(70, 800, 1);
        beam.center = new Vector3(0, -400, 0);
        laser.laser_sprite.transform.parent.gameObject.SetActive(false);
        laser.line_obj = Obj("Line", laser.gameObject, typeof(UITexture));
    }

    // The player's own controls: the kill-all and speed buttons, the pause menu, the back key and the
    // buttons of the tutorial tips.
    public GameObject PauseBtn, Menu, PauseWin, SureWin, Keys;
    /// <summary>
    /// The kill-all button's price label.
    /// </summary>
    public UILabel KillPrice;

    void Controls()
    {
        KillPrice = Label("Price", KillAll);
        KillPrice.text = "200";                 // as the scene shows it at the start
        // The kill button gets the bank and money references it needs when money runs short. The
        // speed button gets a bare BtnControl.
        BtnControl kill = KillAll.AddComponent<BtnControl>();
        kill.bank = Bank;
        kill.bank_list = BankList;
        kill.money = Money.gameObject;
        kill.create_untouch_obj_list = new GameObject[0];
        SpeedUp.gameObject.AddComponent<BtnControl>();

        // The pause menu holds its score labels and XP slider, plus PauseWin and SureWin. HelpWin
        // also sits under it, while EndLoading sits under UI with disabled up and down tweens.
        Menu = Obj("GameMenu", Ui, typeof(PauseMenu));
        foreach (string name in new[] { "LevelLabel", "Golden_lb", "Total_Golden_lb", "Money_lb", "Total_Money_lb", "XP_lb", "Level_lb" }) Label(name, Menu);
        Add<UISlider>("XP_Slider", Menu);
        PauseWin = Obj("PauseWin", Menu);
        SureWin = Obj("SureWin", Menu);
        GameObject help = Obj("HelpWin", Menu), loading = Obj("EndLoading", Ui);
        foreach (string side in new[] { "up", "down" }) Add<TweenPosition>(side, loading).enabled = false;
        PauseBtn = Obj("Btn_Pause", Ui, typeof(BtnControl));
        PauseBtn.GetComponent<BtnControl>().game_menu = Menu;
        PauseBtn.GetComponent<BtnControl>().pause_untouch_obj_list = new GameObject[0];
        UILabel text = Label("SureText", SureWin);
        foreach (string name in new[] { "Resume", "Restart", "Home", "Help", "Music", "Voice", "Confirm", "Cancel", "HelpExit", "PauseCancel" })
        {
            // PauseCancel goes under the menu, HelpExit under HelpWin, Confirm and Cancel under
            // SureWin, and the rest under PauseWin. The sprite name is the lowercased button name,
            // for example "pausecancel".
            GameObject parent = name == "PauseCancel" ? Menu : name == "HelpExit" ? help : name == "Confirm" || name == "Cancel" ? SureWin : PauseWin;
            PauseMenuBtnControl button = Add<PauseMenuBtnControl>(name, parent, typeof(UISprite));
            button.GetComponent<UISprite>().spriteName = name.ToLower();
            button.game_menu = Menu;
            button.pause_btn = PauseBtn;
            button.pause_win = PauseWin;
            button.sure_win = SureWin;
            button.help_win = help;
            button.sure_win_content = text;
            button.end_game_loading = loading;
        }
        // Hidden only after the buttons exist under them.
        SureWin.SetActive(false);
        help.SetActive(false);
        loading.SetActive(false);
        Menu.SetActive(false);
        // AndroidKeyEvent sits at the top level. It looks up PauseCancel by name, so it must come
        // after the button loop.
        AndroidKeyEvent keys = Add<AndroidKeyEvent>("AndroidKeyEvent", null);
        Keys = keys.gameObject;
        keys.pause_button = PauseBtn;
        keys.pause_cancle_bt = Menu.transform.FindChild("PauseCancel").gameObject;

        // Tutorial buttons hang under the control center's hidden tips. DrawLineBtn also gets Tip
        // and Num labels and the base's SelfCarPlatform, found by name.
        BtnControl strike = Add<BtnControl>("all_kill_btn", Center.all_kill_tip_go);
        strike.all_kill_tip_go = Center.all_kill_tip_go;
        strike.kill_all_obj = KillAll;
        Center.paodan_tip_go.AddComponent<PaodanTipsCheck>();
        DrawLineTip draw = Add<DrawLineTip>("DrawLineBtn", Center.draw_line_tip_go);
        draw.draw_line_tip_go = Center.draw_line_tip_go;
        draw.hand_move_go = Center.hand_move_go;
        draw.tip_label = Label("Tip", Center.draw_line_tip_go);
        draw.num_label = Label("Num", Center.draw_line_tip_go);
        draw.main_base_linear_draw_line = MainBase.transform.FindChild("SelfCarPlatform").gameObject;
        draw.main_base = MainBase;
    }

    /// <summary>The build tutorial over a build menu: the build tip's button, the steps of the select tip (tab,
    /// item, slot) and the menu's tabs menuBtn1..6.</summary>
    public void BuildTips(BtnControl build)
    {
        // Requires a menu from BuildMenu with at least one slot. The slots are inactive, so the
        // search includes inactive objects, and the first slot's select tip is used.
        GameObject panel = build.building_panel, select = Ui.GetComponentsInChildren<CreateBuildingBtn>(true)[0].build_select_tip_go;
        UISprite picture = Add<UISprite>("BuildingSprite", panel);
        GameObject none = Obj("NoBuilding", panel);
        // Tabs menuBtn1 to menuBtn6 share the panel's menu table, one BuildingSprite picture and
        // the NoBuilding tip.
        for (int i = 1; i <= 6; i++)
        {
            SelectBuildingTypeBtn tab = Add<SelectBuildingTypeBtn>("menuBtn" + i, panel, typeof(UISprite));
            tab.menuTableView = panel.GetComponent<InitBuildingData>().menutable_obj;
            tab.building_sprite = picture;
            tab.Tips = none;
        }
        GameObject hand = Obj("Hand", select, typeof(TweenPosition));
        // The first BuildTip sits on the select tip itself, then come the type, item and position
        // steps. Every step knows the hand and all three step objects. Only the first stays
        // active.
        BuildTip[] tips = { select.AddComponent<BuildTip>(), Add<BuildTip>("selectBulidType", select), Add<BuildTip>("selectType", select), Add<BuildTip>("selectPosition", select) };
        foreach (BuildTip tip in tips)
        {
            tip.hand_go = hand;
            tip.select_build_type_btn = tips[1].gameObject;
            tip.select_type_btn = tips[2].gameObject;
            tip.select_position_btn = tips[3].gameObject;
            if (tip != tips[0]) tip.gameObject.SetActive(false);
        }
        // The build tip's button opens the same panel and list as Btn_build.
        BtnControl start = Add<BtnControl>("build_btn", Center.build_tip_go);
        start.build_tip_go = Center.build_tip_go;
        start.build_select_tip_go = select;
        start.panel_game = PanelGame;
        start.building_panel = panel;
        start.building_panel_list = build.building_panel_list;
        start.create_untouch_obj_list = new GameObject[0];
    }
}
