/*
 * Drives the game scene through the same messages the engine and NGUI send, then reads labels, hit
 * points and child objects to check building, car routes, mining and crates. Each test builds a
 * fresh BattleScene at a level and its reached level, then advances time with Engine.Frame or
 * s.Play. Drag sends a real press, move and release, so the platforms' own input handling draws
 * the route. Several tests depend on order: a frame must pass after Build before a platform or
 * factory is used, and a menu item must be clicked before the building it places.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>GameScene: build, route tanks, mining and crates, from the scripts the engine and NGUI call.</summary>
public class BattleBuildTests : SceneTest
{
    /// <summary>A finger pressed on a platform, moved by this offset over 20 frames, then lifted.</summary>
    static void Drag(GameObject platform, float dx, float dy)
    {
        // Platform positions are read as offsets from the screen centre, so half the screen size
        // is added to give the pointer's screen position.
        Vector3 start = platform.transform.position + new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.mousePosition = start;
        Input.mouseButtons[0] = true;
        platform.SendMessage("OnPress", true);
        // Each frame moves the pointer a twentieth of the offset. With dy 160 the pointer climbs 8
        // units per frame to 160.
        for (int i = 1; i <= 20; i++)
        {
            Input.mousePosition = start + new Vector3(dx, dy, 0) * (i / 20f);
            Engine.Frame();
        }
        // Releasing after the last move, and running one more frame, lets the platform finish the
        // route on release.
        Input.mouseButtons[0] = false;
        platform.SendMessage("OnPress", false);
        Engine.Frame();
    }

    static GameObject Child(BattleScene s, string name) { return s.MainBase.transform.FindChild(name).gameObject; }

    static float Hp(GameObject go) { return go.GetComponent<DamageCalculator>().hp; }

    [Fact]
    public void BuildMenuListsOwnedTypesRefusesDearOnesAndBuildsTheChosenOneWithItsPlatform()
    {
        BattleScene s = BattleScene.Build(5, reached: 6);
        TankStatusInfor.Instance.setTankStatus(1, 2, 1);
        TankStatusInfor.Instance.setTankStatus(2, 1, 1);
        BtnControl build = s.BuildMenu(new Vector3(-150, 150, 0));
        Engine.Frame();
        // A time scale of 2 is set first so the test can check that the menu saves it: the menu
        // pauses at 0 and keeps 2 in orig_timescale.
        Time.timeScale = 2;
        build.SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal((0f, 2f), (Time.timeScale, GameControl.orig_timescale));
        SelectBuildingBtn[] items = GameObject.Find("TablePanel1").GetComponentsInChildren<SelectBuildingBtn>();
        // Each entry reads as name, cost label and whether its cover is shown. The 30-cost item is
        // covered, and the 20-cost item is not, with 20 mining at the start.
        Assert.Equal(new[] { "item121 20 False", "item211 30 True" }, items.Select(i => i.name + " " + i.mineCost.text + " " + i.Cover.activeSelf));
        // Clicking the covered item opens no CreateMenu.
        items[1].SendMessage("OnClick");
        Assert.Null(GameObject.Find("CreateMenu"));
        items[0].SendMessage("OnClick");
        Assert.False(build.building_panel.activeSelf);
        Engine.Frame();
        GameObject.Find("Building1").SendMessage("OnClick");
        // Placing restores the saved time scale of 2 and spends the 20 cost, leaving 0 mining.
        Assert.Equal((2f, 1, "0"), (Time.timeScale, GameControl.cur_game_buy_building, s.CurMining.text));
        Engine.Frame();
        GameObject built = GameObject.Find("Building(Clone)");
        Assert.Equal(new Vector3(-150, 150, 0), built.transform.position);
        // A building from item 121 carries a car platform whose factory makes tank id 121.
        Assert.Equal(121, built.transform.FindChild("SelfCarPlatform(Clone)").GetComponent<TankFactory>().tank_id);
        Assert.True(built.collider.enabled);
    }

    [Fact]
    public void CarsLeaveAlongTheDrawnRouteOneLoopEachAreRebuiltAndFight()
    {
        // With this skill on, a car's 10-point shot lands as 12.5, which is checked below.
        ITank.skill[1] = true;   // the cars' skill
        BattleScene s = BattleScene.Build(2, reached: 3);
        Engine.Frame();
        GameObject platform = Child(s, "SelfCarPlatform");
        Drag(platform, 0, 160);
        var route = platform.GetComponent<LinearDrawLine>().GetPath();
        // The route starts at the platform and ends at y 144. A 160 drag does not give the full
        // 160.
        Assert.Equal((Vector3.zero, 144f), (route[0], route[route.Count - 1].y));
        // The end marker sits exactly at the last route point.
        Assert.Equal(route[route.Count - 1], GameObject.Find("LineLastPoint(Clone)").transform.localPosition);
        s.Play(5);
        Tank[] cars = s.SelfPanel.GetComponentsInChildren<Tank>();
        Assert.Equal(3, cars.Length);
        foreach (Tank car in cars)
        {
            // Each car runs exactly one MoveByGuidPoint coroutine, and its x and y stay close to
            // the vertical route.
            Assert.Equal(1, Engine.Running(car, "MoveByGuidPoint"));
            Assert.InRange(car.transform.localPosition.x, -40, 40);
            Assert.InRange(car.transform.localPosition.y, -40, 200);
        }
        UILabel count = platform.transform.GetChild(0).GetComponent<UILabel>();
        // Damage far above a car's hit points kills it. The platform's count label then falls from
        // 3 to 2, and the same car object comes back active after 8 s.
        cars[0].GetComponent<DamageCalculator>().CalculateHp(1000, 1011);
        s.Play(1);
        Assert.Equal(("2", false), (count.text, cars[0].gameObject.activeSelf));
        s.Play(8);
        Assert.Equal(("3", true), (count.text, cars[0].gameObject.activeSelf));
        DamageCalculator hit = null;
        // Plays one step at a time, up to 1800 steps, until some enemy has lost hit points, so the
        // first hit can be measured alone.
        for (int i = 0; i < 1800 && hit == null; i++, s.Play(Engine.Step))
            hit = s.Enemies().Select(e => e.GetComponent<DamageCalculator>()).FirstOrDefault(d => d.hp < d.max_hp);
        Assert.Equal(10 * 1.25f, hit.max_hp - hit.hp);   // a car's shot, raised once by the skill
        for (int i = 0; i < 30 && GameControl.cur_game_kill_enemy == 0; i++) s.Play(1);
        Assert.True(GameControl.cur_game_kill_enemy > 0, "the cars shoot the enemies that come in range");
    }

    [Fact]
    public void ACarWhoseTargetLeavesRangeRejoinsItsRouteWithOneMover()
    {
        BattleScene s = BattleScene.Build(2, reached: 3);
        Engine.Frame();
        Drag(Child(s, "SelfCarPlatform"), 0, 160);
        s.Play(2);
        Tank car = s.SelfPanel.GetComponentInChildren<Tank>();
        // Losing the target sends the car back along its route. The count of 1 shows that no
        // second mover was started.
        car.TargetLeaveAttackScope();
        Assert.Equal(1, Engine.Running(car, "MoveByGuidPoint"));
    }

    [Fact]
    public void MinerBringsOreFromTheNearestMineToTheCapAndADragRetargetsIt()
    {
        BattleScene s = BattleScene.Build(3, reached: 4);
        s.Play(25.5f);
        GameObject[] mines = GameObject.FindGameObjectsWithTag("MineMountain").OrderBy(m => m.transform.localPosition.magnitude).ToArray();
        // Both mines start at 60. After 25.5 s only the nearer one has lost a load of 5.
        Assert.Equal((55f, 60f), (Hp(mines[0]), Hp(mines[1])));
        // Mining is 20 at the start, plus 8 from one point every 3 s over 25.5 s, plus a delivered
        // load of 5, so at least 33.
        Assert.True(int.Parse(s.CurMining.text) >= 28 + 5, "20 at start, one each 3 s, and a load of 5");
        // This drag points the miner at the second mine. After 14 s it too has lost 5.
        Drag(Child(s, "MinePlatform"), -130, -200);
        s.Play(14);
        Assert.Equal((55f, 55f), (Hp(mines[0]), Hp(mines[1])));
        s.Play(30);
        // Another 30 s fills mining to the cap, so the current and max labels both read 60.
        Assert.Equal(("60", "/60"), (s.CurMining.text, s.MaxMining.text));
    }

    [Fact]
    public void MinerTowsACrateHomeAndEveryBuildingHeals()
    {
        BattleScene s = BattleScene.Build(3, reached: 4);
        Engine.Frame();
        // Creator builds from the static building_id, so the id is set before the call.
        BuildingFactory.building_id = "121";
        s.MainBase.GetComponent<BuildingFactory>().Creator(new Vector3(150, 150, 0), 1);
        s.EnemyFactory.GetComponent<MineManager>().Create(6051, 2);
        Engine.Frame();
        GameObject crate = GameObject.FindGameObjectsWithTag("Supplieses")[0], built = GameObject.Find("Building(Clone)");
        // The base and the building are damaged first so the crate's heal can be measured. If the
        // 300 hit lands in full, the base drops from 1000 to 700, and the test expects 800 after
        // the heal.
        s.BaseHp.CalculateHp(300, 1011);
        built.GetComponent<DamageCalculator>().CalculateHp(150, 1011);
        // A destroyed Unity object compares equal to null, so the loop ends once the crate is
        // taken in, with 30 s at most.
        for (int i = 0; i < 30 && crate != null; i++)
        {
            s.Kill();
            s.Play(1);
        }
        Assert.True(crate == null, "the crate reaches the mine platform");
        Assert.Equal((800f, 250f), (s.BaseHp.hp, Hp(built)));
    }

    [Fact]
    public void AMinerLostWhileTowingACrateIsRebuiltAndTowsTheCrateHome()
    {
        BattleScene s = BattleScene.Build(3, reached: 4);
        Engine.Frame();
        s.EnemyFactory.GetComponent<MineManager>().Create(6051, 2);
        Engine.Frame();
        GameObject crate = GameObject.FindGameObjectsWithTag("Supplieses")[0];
        Vector3 at = crate.transform.localPosition;
        // Waits, up to 20 s in half steps, until the crate first moves, which shows that the miner
        // has begun towing it.
        for (int i = 0; i < 40 && crate.transform.localPosition == at; i++)
        {
            s.Kill();
            s.Play(0.5f);
        }
        SelfMine miner = s.SelfPanel.GetComponentInChildren<SelfMine>();
        // A hit far above the miner's hit points takes it down in the middle of a tow.
        miner.GetComponent<DamageCalculator>().CalculateHp(10000, 1011);
        s.Play(1);
        // Waits up to 20 s for the same miner object to become active again.
        for (int i = 0; i < 40 && !miner.gameObject.activeSelf; i++) s.Play(0.5f);
        s.Play(2);
        at = crate.transform.localPosition;
        // Being closer to the crate than the crate is to the origin shows that the rebuilt miner
        // is heading for the crate.
        Assert.True(Vector3.Distance(miner.transform.localPosition, at) < at.magnitude, "the rebuilt miner heads for the crate");
        for (int i = 0; i < 20 && crate != null; i++)
        {
            s.Kill();
            s.Play(1);
        }
        Assert.True(crate == null, "the rebuilt miner takes the crate up again");
    }

    [Theory]
    [InlineData(2, false)]
    [InlineData(3, true)]
    public void MainBaseMinerWorksFromLevel3(int level, bool works)
    {
        BattleScene s = BattleScene.Build(level, reached: level + 1);
        s.Play(16);
        // At level 2 the main base's mine platform stays inactive and no miner exists. From level
        // 3 there is one miner.
        Assert.Equal(works, Child(s, "MinePlatform").activeSelf);
        Assert.Equal(works ? 1 : 0, s.SelfPanel.GetComponentsInChildren<SelfMine>().Length);
    }

    [Fact]
    public void AMinerPlatformWhoseMinersDisappearedBuildsNewOnesForTheNextDrag()
    {
        BattleScene s = BattleScene.Build(3, reached: 4);
        s.Play(16);
        GameObject platform = Child(s, "MinePlatform");
        // Removes every miner, so the next drag has to build a new one.
        platform.GetComponent<SelfMineFactory>().DisappearAllTank();
        Engine.Frame();
        Assert.Empty(s.SelfPanel.GetComponentsInChildren<SelfMine>());
        Drag(platform, -130, -200);
        s.Play(3);
        Assert.NotEmpty(s.SelfPanel.GetComponentsInChildren<SelfMine>());
    }

    [Fact]
    public void ABuildingGetsThePlatformOfItsIdRangeAndAReplacedOneTakesItsStoreAlong()
    {
        BattleScene s = BattleScene.Build(5, reached: 6);
        Engine.Frame();
        BuildingFactory factory = s.MainBase.GetComponent<BuildingFactory>();
        // Each call builds at the same spot, which replaces the previous building. It returns the
        // platform children's names and the max mining label.
        string Build(string id)
        {
            BuildingFactory.building_id = id;
            factory.Creator(new Vector3(-150, 150, 0), 1);
            Engine.Frames(2);
            Transform built = GameObject.Find("Building(Clone)").transform;
            return string.Join(",", built.Cast<Transform>().Where(t => t.name.Contains("Platform")).Select(t => t.name)) + " " + s.MaxMining.text;
        }
        Assert.Equal("SelfTankPlatform(Clone) /60", Build("211"));
        Assert.Equal("SelfPlanePlatform(Clone) /60", Build("311"));
        // A 411 building adds a mine platform and raises the mining cap from 60 to 80. Replacing
        // it with 121 brings the cap back to 60.
        Assert.Equal("MinePlatform(Clone) /80", Build("411"));
        Assert.Equal("SelfCarPlatform(Clone) /60", Build("121"));
    }

    [Fact]
    public void ADragLinksTheMinerToOneResourceOnly()
    {
        BattleScene s = BattleScene.Build(3, reached: 4);
        s.Play(14);
        GameObject platform = Child(s, "MinePlatform");
        GameObject[] mines = GameObject.FindGameObjectsWithTag("MineMountain").OrderBy(m => m.transform.localPosition.magnitude).ToArray();
        Drag(platform, -130, -200);
        // The same drag twice leaves the nearer mine with no link and the second mine with exactly
        // one, so a repeat adds no duplicate.
        Drag(platform, -130, -200);
        Assert.Equal((0, 1), (mines[0].GetComponent<MineMountain>().baseList.Count, mines[1].GetComponent<MineMountain>().baseList.Count));
    }
}
