using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>GameScene jobs G1, G2, G16, G17 and G18, from the scripts the engine and NGUI call.</summary>
public class BattleTests : SceneTest
{
    static string Sprite(string name) { return GameObject.Find(name).GetComponent<tk2dSprite>().CurrentSprite.name; }

    [Fact]
    public void G1_LevelStartsWithTitleLabelsReplayRateThenWaves()
    {
        BattleScene s = BattleScene.Build(3, reached: 5, money: 300);
        Engine.Frame();
        Assert.Equal("第 3 关", s.LevelTitle.text);
        Assert.Equal("矿区争夺", s.LevelName.text);
        Assert.StartsWith("__", s.Tip.text);
        Assert.Equal("300", s.Money.text);
        Assert.Equal("500", s.Golden.text);
        Assert.Equal("1/11", s.Wave.text);
        Assert.Equal(0.61f, GameControl.money_delta);
        Assert.Equal(("snow_map", "wasteland"), (Sprite("Map"), Sprite("Tile")));
        Assert.False(s.Center.IsInvoking("LanuchEnemy"));
        Engine.Run(6);
        Assert.False(s.Curtain.activeSelf);
        Assert.True(s.Center.IsInvoking("LanuchEnemy"));
        Assert.StartsWith("cloud", Sprite("Cloud2"));
        Assert.True(GameObject.Find("Cloud2").transform.localPosition.y < 900);
    }

    [Fact]
    public void G2_WavesComeEvery15sAlongTheirRoadsAndWearDownTheBase()
    {
        // Level 9: waves "5042*2&1011*4", "2021*4&1011*2", "7061*1&3031*4" from start points 6, 7, 1;
        // mines at 2|3, the UFO at 3.
        BattleScene s = BattleScene.Build(9);
        s.Play(8);
        Assert.Equal("1/14", s.Wave.text);
        Enemy car = s.Enemies()[0];
        Assert.Equal(4, s.Enemies().Count(e => e.id == 1011));
        Assert.Contains(car.path_list[0], new[] { EnemyRoad.car_path6[0, 0], EnemyRoad.car_path6[1, 0] });
        Assert.Equal(new[] { EnemyRoad.mine_pos[1], EnemyRoad.mine_pos[2] },
            GameObject.FindGameObjectsWithTag("MineMountain").Select(m => m.transform.localPosition));
        Assert.Contains(s.Marks.GetComponentsInChildren<EnemyMark>(), m => m.transform.localPosition.y == -390f);
        float nearest = float.MaxValue;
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
        Assert.Equal("3/14", s.Wave.text);
        Assert.Equal(4, s.Enemies().Count(e => e is EnemyPlane));
        Assert.Equal(EnemyRoad.ufo_path2, s.PanelGame.GetComponentInChildren<UFO>().path_list);
    }
}
