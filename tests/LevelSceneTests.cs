/*
 * Builds the world map, the level buttons and the player bar from bare objects, then checks the
 * level choice, the map position and the save values they change. Level n sits at 40n - 600, and
 * choosing a level moves the map so that level comes to x = 0. An arrow shows its _light sprite
 * while it can still move. The end points depend on both the unlocked game level and the last
 * level, 30.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// LevelScene: choosing a level on the world map, the player bar and the map drag.
/// </summary>
public class LevelSceneTests : SceneTest
{
    [Fact]
    public void ArrowsAndLevelButtonsChooseTheLevelAndFocusTheMap()
    {
        PlayInfor.Instance.setGameLevel(31);   // a save unlocked past the last level
        PlayInfor.Instance.setSelectLevel(28);
        var map = Make<MapManager>("SprWorldMap");
        LevelChoose first = null;
        foreach (int n in new[] { 1, 29, 30 })
        {
            var level = new GameObject("Level" + n.ToString("00"));
            level.transform.parent = map.transform;
            level.transform.localPosition = new Vector3(40 * n - 600, 0, 0);
            var button = Make<LevelChoose>("LevelBtn", level);
            if (n == 1) first = button;
        }
        var back = Make<UISprite>("BtnLevelBack");
        var next = Make<UISprite>("BtnLevelNext");
        back.gameObject.AddComponent<BtnLevel>();
        next.gameObject.AddComponent<BtnLevel>();
        Engine.Frame();

        next.SendMessage("OnClick");
        Assert.Equal(29, PlayInfor.Instance.getSelectLevel());
        // Level 29 sits at 40 * 29 - 600 = 560, so the map moves to -560.
        Assert.Equal(-560, map.transform.localPosition.x, 3);
        Assert.Equal("left_light", back.spriteName);
        next.SendMessage("OnClick");
        next.SendMessage("OnClick");   // level 30 is the last
        Assert.Equal(30, PlayInfor.Instance.getSelectLevel());
        // At level 30, next loses its light sprite.
        Assert.Equal("right", next.spriteName);

        first.SendMessage("OnClick");
        // Level 1 sits at -560, which pulls the map to 560. At the first level, back goes dark and
        // next lights up.
        Assert.Equal(560, map.transform.localPosition.x, 3);
        Assert.Equal("left", back.spriteName);
        Assert.Equal("right_light", next.spriteName);

        PlayInfor.Instance.setGameLevel(2);   // one step changes both ends
        // With game level 2, moving from level 1 to level 2 reaches the last unlocked level. Next
        // goes dark as back lights up, and one step back reverses both.
        next.SendMessage("OnClick");
        Assert.Equal(("left_light", "right"), (back.spriteName, next.spriteName));
        back.SendMessage("OnClick");
        Assert.Equal(("left", "right_light"), (back.spriteName, next.spriteName));

        // A restart reads these values back from the save: selection 1 and game level 30.
        Restart();
        Assert.Equal(1, PlayInfor.Instance.getSelectLevel());
        Assert.Equal(30, PlayInfor.Instance.getGameLevel());
    }

    [Fact]
    public void PlayerBarShowsTheSaveTheMapScrollsAndGetMoreOpensTheShop()
    {
        PlayInfor.Instance.setGolden(1234);
        PlayInfor.Instance.setMoney(56);
        PlayInfor.Instance.addExp(1000);   // level 3 and 97 % of the way to 4
        PlayInfor.Instance.saveExp();
        var bar = Make<PlayerInforBar>("PlayerInforBar");
        bar.goldenLabel = Make<UILabel>("golden", bar.gameObject);
        bar.moneyLabel = Make<UILabel>("money", bar.gameObject);
        bar.levelLabel = Make<UILabel>("level", bar.gameObject);
        bar.LevelBar = Make<UISlider>("xp", bar.gameObject);
        var get_more = Make<PlayerInforBar>("GetMore");
        var drag = Make<MapControl>("MapDrag");
        drag.DragTarget = new GameObject("SprWorldMap").transform;
        Engine.Frame();

        Assert.Equal("1234", bar.goldenLabel.text);
        Assert.Equal("56", bar.moneyLabel.text);
        // The level is shown with two digits.
        Assert.Equal("03", bar.levelLabel.text);
        Assert.Equal(0.97f, bar.LevelBar.value, 2);

        drag.SendMessage("OnDrag", new Vector2(10, 0));
        drag.SendMessage("OnDrag", new Vector2(700, 0));   // would pass the map's edge at 800
        // The final x of 12.5 shows that the second drag was held at the map's edge instead of
        // being applied in full.
        Assert.Equal(12.5f, drag.DragTarget.localPosition.x, 3);

        // A second PlayerInforBar on an object named GetMore serves as the shop button.
        get_more.SendMessage("OnClick");
        Engine.Frame();
        Assert.Equal("ShopScene", Application.loadedLevelName);
    }
}
