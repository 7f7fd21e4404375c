using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the battle rests on: who shoots and hits whom, how much a hit takes, and how a
/// wave string becomes enemies, mines, crates and UFOs.</summary>
public class BattleRuleTests : SceneTest
{
    const int F = int.MaxValue;

    [Fact]
    public void TankDetectRanksTargetsOfTheOtherSideOnly()
    {
        TankDetect d = TankDetect.GetInstance();
        Assert.Equal(new[] { 1, 3, 4, F, F }, new[] { "EnemyCar", "EnemyPlane", "EnemyBoss", "UFO", "SelfTank" }.Select(t => d.Dectect("SelfCar", t)));
        Assert.Equal(new[] { 1, 2 }, new[] { "EnemyPlane", "EnemyBoss" }.Select(t => d.Dectect("SelfPlane", t)));
        Assert.Equal(F, d.Dectect("SelfMine", "EnemyCar"));
        Assert.Equal(new[] { 1, 4, 3, F, F }, new[] { "MainBase", "SelfCar", "Supplieses", "MineMountain", "EnemyTank" }.Select(t => d.Dectect("EnemyCar", t)));
        Assert.Equal(new[] { 1, 3 }, new[] { "SelfPlane", "MineMountain" }.Select(t => d.Dectect(t == "SelfPlane" ? "EnemyPlane" : "EnemyBoss", t)));
        Assert.Equal(F, d.Dectect("UFO", "MainBase"));
        Assert.Equal(F, d.Dectect("Untagged", "EnemyCar"));
        Assert.Equal(F, d.Dectect(null, "EnemyCar"));
    }

    [Fact]
    public void BulletDetectLetsBulletsHitTheOtherSideButNotUfosAndMinesOnlyByBosses()
    {
        BulletDetect d = BulletDetect.GetInstance();
        Assert.Equal(new[] { 1, 1, F, F, F }, new[] { "EnemyCar", "EnemyBoss", "SelfTank", "UFO", "MineMountain" }.Select(t => d.Detect("SelfCar", t)));
        Assert.Equal(new[] { 1, 1, 1, F, 1 }, new[] { "MainBase", "NormalBase", "SelfMine", "MineMountain", "Supplieses" }.Select(t => d.Detect("EnemyCar", t)));
        Assert.Equal(new[] { F, 1, F }, new[] { "Supplieses", "MineMountain", "SelfCar" }.Select(t => d.Detect(t == "Supplieses" ? "EnemyTank" : "EnemyBoss", t)));
        Assert.Equal(F, d.Detect("MainBase", "EnemyCar"));
        Assert.Equal(F, d.Detect("", "EnemyCar"));
        Assert.Equal(new[] { 1, 1, F }, new[] { "UFO", "EnemyBoss", "SelfCar" }.Select(d.MissileDetect));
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
        Assert.Equal((1f, 0.12f, 0.12f), (dc.GetDamagePercent(111), dc.GetDamagePercent(211), dc.GetDamagePercent(311)));
        dc.CalculateHp(10, 111);
        Assert.Equal(52f, dc.hp, 3);
        dc.CalculateHp(10, 211);
        Assert.Equal(51.16f, dc.hp, 3);
        GameObject shield = car.transform.GetChild(1).gameObject;
        Assert.True(shield.activeSelf);
        dc.CalculateHp(50, 111);
        Assert.False(shield.activeSelf);
        dc.CalculateHp(50, 111);
        Assert.True(car.is_dead);

        DamageCalculator mine = GameObject.FindGameObjectsWithTag("MineMountain")[0].GetComponent<DamageCalculator>();
        mine.CalculateHp(30, 4031);
        Assert.Equal(70f, mine.hp);

        s.BaseHp.CalculateHp(400, 1011);
        s.BaseHp.AddHp(100);
        Assert.Equal(700f, s.BaseHp.hp);
        s.BaseHp.AddHp(1000);
        Assert.Equal(1000f, s.BaseHp.hp);
        s.BaseHp.CalculateHp(600, 1011);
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
        s.Center.GetEnemyData("2021*1&1011*2&5042*9&6051*5&7061*2");
        Engine.Frame();
        Enemy[] enemies = s.Enemies();
        Assert.Equal(new[] { 1011, 1011, 2021 }, enemies.Select(e => e.id).OrderBy(i => i));
        Assert.All(enemies, e => Assert.True(Vector3.Distance(e.transform.localPosition, EnemyRoad.enemy_factory_pos[5]) < 150));
        Vector3[] mines = GameObject.FindGameObjectsWithTag("MineMountain").Select(m => m.transform.localPosition).ToArray();
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 0, 1 }.Select(i => EnemyRoad.mine_pos[i]), mines);
        Vector3[] crates = GameObject.FindGameObjectsWithTag("Supplieses").Select(m => m.transform.localPosition).ToArray();
        Assert.Equal(new[] { 1, 2, 3, 0, 1 }.Select(i => EnemyRoad.tool_pos[i]), crates);
        Assert.Equal(100f, GameObject.FindGameObjectsWithTag("Supplieses")[0].GetComponent<Supplieses>().heal_hp);
        Assert.Equal(new[] { EnemyRoad.ufo_path2[0], EnemyRoad.ufo_path3[0] }, s.PanelGame.GetComponentsInChildren<UFO>().Select(u => u.path_list[0]));
    }
}
