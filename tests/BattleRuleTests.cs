/*
 * Checks the battle's rule tables and damage sums directly: TankDetect's ranking of target tags,
 * BulletDetect's hit rules by the shooter's tag, and DamageCalculator's hit-point arithmetic. It
 * also parses wave strings into enemies, mines, crates and UFOs at a level's points. Scene tests
 * then show that these rules steer live behaviour: the choice of target, single hits, a boss
 * stopping, and UFO relaunches. Wave strings are `id*count` pairs joined by `&`.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the battle rests on: who shoots and hits whom, how much a hit takes, and how a
/// wave string becomes enemies, mines, crates and UFOs.</summary>
public class BattleRuleTests : SceneTest
{
    /// <summary>
    /// F is the result expected when a pair does not match: not a target, or no hit.
    /// </summary>
    const int F = int.MaxValue;

    [Fact]
    public void TankDetectRanksTargetsOfTheOtherSideOnly()
    {
        var cases = new (string, string, int)[] {
            ("SelfCar", "EnemyCar", 1), ("SelfCar", "EnemyPlane", 3), ("SelfTank", "EnemyCar", 2), ("SelfPlane", "EnemyPlane", 1),
            ("SelfPlane", "EnemyBoss", 2), ("SelfCar", "UFO", F), ("SelfCar", "SelfTank", F), ("SelfMine", "EnemyCar", F),
            ("EnemyCar", "MainBase", 1), ("EnemyCar", "SelfCar", 4), ("EnemyPlane", "SelfCar", 2), ("EnemyPlane", "MainBase", 6),
            ("EnemyTank", "NormalBase", 2), ("EnemyCar", "Supplieses", 3), ("EnemyCar", "MineMountain", F),
            ("EnemyBoss", "MineMountain", 3), ("EnemyBoss", "SelfCar", F), ("UFO", "MainBase", F), ("EnemyCar", "EnemyTank", F),
            ("Untagged", "EnemyCar", F), (null, "EnemyCar", F) };
        // A lower rank is preferred, which the next test confirms by which target is shot first.
        // Same-side tags, UFOs for cars, an untagged shooter and a null tag all give F.
        Assert.All(cases, c => Assert.Equal(c.Item3, TankDetect.GetInstance().Dectect(c.Item1, c.Item2)));
    }

    [Fact]
    public void ACarShootsTheBestTargetInRangeAlsoAfterItsFirstTargetIsGone()
    {
        BattleScene s = BattleScene.Build(2);
        Engine.Frame();
        GameObject car = (GameObject)Object.Instantiate(Resources.Load("GameScene/SelfTank/SelfCar"));
        car.transform.parent = s.SelfPanel.transform;
        car.transform.localPosition = new Vector3(0, -200, 0);
        car.GetComponent<Tank>().Init();
        car.GetComponent<Tank>().SetData(111);
        // Builds a bare target with a 20-radius collider, Body and Shield children, and 1000 hit
        // points, 100 units above the car.
        DamageCalculator Target(string tag, float x)
        {
            GameObject go = BattleScene.Obj(tag, s.EnemyPanel, typeof(SphereCollider));
            go.tag = tag;
            go.GetComponent<SphereCollider>().radius = 20;
            go.transform.localPosition = new Vector3(x, -100, 0);
            BattleScene.Obj("Body", go);
            BattleScene.Obj("Shield", go);
            DamageCalculator dc = go.AddComponent<DamageCalculator>();
            dc.hp = dc.max_hp = 1000;
            return dc;
        }
        DamageCalculator first = Target("EnemyCar", 0), plane = Target("EnemyPlane", -60);
        s.Play(1.5f);
        // The car is rank 1 and the plane rank 3, so only the car loses hit points.
        Assert.True(first.hp < 1000 && plane.hp == 1000, "the car, the best target, is shot first");
        first.gameObject.SetActive(false);
        s.Play(1.5f);
        Assert.True(plane.hp < 1000, "then the plane, the only one left");
        // The tank arrives while the plane is being shot. After a second to settle, the plane
        // takes no more damage, because rank 2 beats rank 3.
        DamageCalculator tank = Target("EnemyTank", 60);
        s.Play(1);
        float left = plane.hp;
        s.Play(2);
        Assert.True(tank.hp < 1000 && plane.hp == left, "a tank that comes in range ranks above the plane");
    }

    [Fact]
    public void BulletsHitTheOtherSideByTheirShootersTagButNeverUfos()
    {
        var cases = new (int, string, int)[] {
            (111, "EnemyCar", 1), (311, "EnemyBoss", 1), (211, "SelfTank", F), (111, "UFO", F), (111, "MineMountain", F),
            (1011, "MainBase", 1), (1011, "SelfMine", 1), (1011, "Supplieses", 1), (1011, "MineMountain", F),
            (2021, "Supplieses", F), (3031, "SelfPlane", 1), (4031, "MineMountain", 1), (4031, "SelfCar", F), (4031, "NormalBase", 1),
            (200, "EnemyCar", F), (5041, "MainBase", F) };
        // A BulletPanel object exists before BulletPool.Instance is first reached in the loop
        // below.
        new GameObject("BulletPanel");
        // Each bullet id is mapped to its shooter's tag, and the detection rules are applied to
        // that tag.
        Assert.All(cases, c => Assert.Equal(c.Item3, BulletDetect.GetInstance().Detect(BulletPool.Instance.GetTagById(c.Item1), c.Item2)));
        // Missiles hit UFOs and bosses but not the player's cars.
        Assert.Equal(new[] { 1, 1, F }, new[] { "UFO", "EnemyBoss", "SelfCar" }.Select(BulletDetect.GetInstance().MissileDetect));
    }

    [Fact]
    public void DamageCalculatorScalesHitsByShieldAndKindAndShowsTheBaseDamaged()
    {
        BattleScene s = BattleScene.Build(9);
        Engine.Frame();
        s.Center.GetEnemyData("1012*1&5042*1");
        Engine.Frame();
        Enemy car = s.Enemies()[0];
        DamageCalculator dc = car.GetComponent<DamageCalculator>();
        Assert.Equal((59f, 0.7f), (dc.hp, dc.protect_percent));           // 50 + level 9; protect 0.3
        // The same hit counts in full from 111, but at 0.12 from 211 or 311.
        Assert.Equal((1f, 0.12f, 0.12f), (dc.GetDamagePercent(111), dc.GetDamagePercent(211), dc.GetDamagePercent(311)));
        dc.CalculateHp(10, 111);
        // 59 − 10 × 0.7 = 52.
        Assert.Equal(52f, dc.hp, 3);
        dc.CalculateHp(10, 211);
        // 52 − 10 × 0.7 × 0.12 = 51.16.
        Assert.Equal(51.16f, dc.hp, 3);
        GameObject shield = car.transform.GetChild(1).gameObject;
        Assert.True(shield.activeSelf);
        // A 50-point hit takes the car to about 16.16, which hides the shield (the second child).
        // The next hit kills it.
        dc.CalculateHp(50, 111);
        Assert.False(shield.activeSelf);
        dc.CalculateHp(50, 111);
        Assert.True(car.is_dead);

        DamageCalculator mine = GameObject.FindGameObjectsWithTag("MineMountain")[0].GetComponent<DamageCalculator>();
        mine.CalculateHp(30, 4031);
        // A 30-point hit from 4031 takes the mine from 100 to 70.
        Assert.Equal(70f, mine.hp);

        Assert.Equal(1f, s.BaseHp.GetDamagePercent(4031));
        s.BaseHp.CalculateHp(400, 1011);
        s.BaseHp.AddHp(100);
        // The base starts at 1000, so 1000 − 400 + 100 = 700. The next heal of 1000 is capped at
        // 1000.
        Assert.Equal(700f, s.BaseHp.hp);
        s.BaseHp.AddHp(1000);
        Assert.Equal(1000f, s.BaseHp.hp);
        s.BaseHp.CalculateHp(600, 1011);
        // At 400 hit points the base shows its first damaged sprite. A further 200 leaves 200,
        // hides the sprite and turns on the Damage effect.
        Assert.Equal("MainBase_damage01", s.MainBase.GetComponent<tk2dSprite>().CurrentSprite.name);
        s.BaseHp.CalculateHp(200, 1011);
        Assert.Equal(0f, s.MainBase.GetComponent<tk2dSprite>().color.a);
        Assert.True(s.MainBase.transform.FindChild("Damage").GetChild(0).GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void WaveStringPlacesEnemiesMinesCratesAndUfosAtTheLevelsPoints()
    {
        // Level 9: enemy start 6 for wave 1, mines 2|3|4|5|6|7|8|1, crates 2|3|4|1, UFOs 3|5|7.
        BattleScene s = BattleScene.Build(9);
        Engine.Frame();
        // Ids 1011 and 2021 become enemies, 5042*9 gives nine mines, 6051*5 gives five crates and
        // 7061*2 gives two UFOs.
        s.Center.GetEnemyData("2021*1&1011*2&5042*9&6051*5&7061*2");
        Engine.Frame();
        Enemy[] enemies = s.Enemies();
        Assert.Equal(new[] { 1011, 1011, 2021 }, enemies.Select(e => e.id).OrderBy(i => i));
        // Enemy start 6 is index 5, and every enemy appears within 150 units of it.
        Assert.All(enemies, e => Assert.True(Vector3.Distance(e.transform.localPosition, EnemyRoad.enemy_factory_pos[5]) < 150));
        Vector3[] mines = GameObject.FindGameObjectsWithTag("MineMountain").Select(m => m.transform.localPosition).ToArray();
        // The level's eight mine points are 1-based. The ninth mine wraps back to the first point,
        // so the indexes run 1–7, 0, 1.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 0, 1 }.Select(i => EnemyRoad.mine_pos[i]), mines);
        Vector3[] crates = GameObject.FindGameObjectsWithTag("Supplieses").Select(m => m.transform.localPosition).ToArray();
        // The four crate points wrap the same way for five crates: 1, 2, 3, 0, 1.
        Assert.Equal(new[] { 1, 2, 3, 0, 1 }.Select(i => EnemyRoad.tool_pos[i]), crates);
        Assert.Equal(100f, GameObject.FindGameObjectsWithTag("Supplieses")[0].GetComponent<Supplieses>().heal_hp);
        // The two UFOs begin at the first points of ufo_path2 and ufo_path3.
        Assert.Equal(new[] { EnemyRoad.ufo_path2[0], EnemyRoad.ufo_path3[0] }, s.PanelGame.GetComponentsInChildren<UFO>().Select(u => u.path_list[0]));
    }
    [Fact]
    public void ABulletHitsOnlyOneOfTwoEnemiesItMeetsAtOnce()
    {
        BattleScene s = BattleScene.Build(9);
        Engine.Frame();
        s.Center.GetEnemyData("1011*2");
        Engine.Frame();
        Enemy[] cars = s.Enemies();
        foreach (Enemy car in cars)
        {
            // Both cars are stopped and stacked at one point, so a bullet fired 40 units below,
            // heading up, reaches both at once.
            car.enabled = false;
            car.transform.position = new Vector3(0, -300, 0);
        }
        BulletPool.Instance.PlaceBullet(111, 10, Vector3.up, new Vector3(0, -340, 0), 100);
        Engine.Frames(5);
        // A total loss of 10, a single bullet's damage, shows that only one car was hit.
        Assert.Equal(10f, cars.Sum(c => c.GetComponent<DamageCalculator>().max_hp - c.GetComponent<DamageCalculator>().hp));
    }

    [Fact]
    public void ABossThatStoppedToFireDrivesOnWhenItsOnlyTargetLeavesItsRange()
    {
        BattleScene s = BattleScene.Build(9);
        Engine.Frame();
        s.Center.GetEnemyData("4031*1");
        Engine.Frame();
        Enemy boss = s.Enemies()[0];
        GameObject building = BattleScene.Obj("Building", s.PanelGame, typeof(SphereCollider));
        building.tag = "NormalBase";
        // The building is placed 60 units ahead along the boss's up direction, which is enough to
        // make it stop and fire.
        building.transform.position = boss.transform.position + boss.transform.up * 60;
        Engine.Frames(3);
        Assert.False(boss.is_moveforward);
        // Moving the building 1000 units aside takes it out of range, and the boss drives forward
        // again.
        building.transform.position += new Vector3(1000, 0, 0);
        Engine.Frames(3);
        Assert.True(boss.is_moveforward);
    }
    [Fact]
    public void AUfoBackFromItsFirstFlightFollowsItsNewPath()
    {
        BattleScene s = BattleScene.Build(9);
        Engine.Frame();
        UFOFactory factory = s.EnemyFactory.GetComponent<UFOFactory>();
        factory.LanuchUFO(3);
        UFO ufo = s.PanelGame.GetComponentInChildren<UFO>();
        // Plays up to 40 s until the UFO finishes its path and goes inactive.
        for (int i = 0; i < 40 && ufo.gameObject.activeSelf; i++) s.Play(1);
        Assert.False(ufo.gameObject.activeSelf);   // flown its path and off the field
        factory.LanuchUFO(5);
        Engine.Frame();
        // Launching with 5 reactivates the same UFO object, which now aims at the first point of
        // ufo_path3.
        Assert.Equal((true, EnemyRoad.ufo_path3[0]), (ufo.gameObject.activeSelf, ufo.guiding_point));
    }
}
