/*
 * Checks the data tables against each other: single cells looked up by column and id, the empty or
 * zero answer for a missing row or column, and, for all thirty levels, that the wave cells name
 * known enemy types and that each placement list has enough positions. Also checks how DialogItem
 * splits a dialog cell into items.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>The table rules the game rests on: cells, missing ids, the levels' waves, DialogItem.</summary>
public class TableTests : SceneTest
{
    [Fact]
    public void ACellIsFoundByColumnAndIdAndAMissingOneIsEmpty()
    {
        // Row 122 holds buy type golden, cost 300 and max level 5.
        Assert.Equal(("golden", 300, 5), (TankData.Instance.GetBuildingBuyTypeById(122), TankData.Instance.GetBuildingBuyCostById(122), TankData.Instance.GetBuildingMaxLevelById(122)));
        Assert.Equal(4, EnemyData.Instance.GetTypeByID(4031));
        Assert.NotEqual("", LevelInfor.Instance.getLevelName(1));
        Assert.Equal(1, DialogData.Instance.GetWaveByID(101));

        // Id 126 has no row, so a text column gives "" and a number column gives 0. An unknown
        // column also gives "".
        Assert.Equal(("", 0), (TankData.Instance.GetBuildingBuyTypeById(126), TankData.Instance.GetBuildingMaxLevelById(126)));
        Assert.Equal("", TankData.Instance.GetProperty("no_such_column", 121));
        Assert.Equal(0, DialogData.Instance.GetWaveByID(102));
    }

    /// <summary>
    /// Parses a '|'-separated list of 1-based positions and requires each one to lie in 1..max. An
    /// empty cell gives an empty array, not a parse error.
    /// </summary>
    static int[] Positions(string cell, int max)
    {
        int[] p = cell.Length == 0 ? new int[0] : cell.Split('|').Select(int.Parse).ToArray();
        Assert.All(p, i => Assert.InRange(i, 1, max));
        return p;
    }

    [Fact]
    public void EveryLevelHasItsWavesAndEnoughPositionsWithinTheRoads()
    {
        LevelData data = LevelData.Instance;
        for (int level = 1; level <= 30; level++)
        {
            int waves = data.GetWaveNumByID(level);
            Assert.InRange(waves, 1, 25);
            Assert.NotEqual("", data.GetLevelNameById(level));
            // Counts enemies per type. Types run 1..7, so slot 0 stays unused.
            int[] count = new int[8];
            for (int w = 1; w <= waves; w++)
            {
                // A wave cell holds '&'-separated parts of the form "enemyId*count". For example,
                // "4031*3" adds 3 to count[4], because enemy 4031 is of type 4.
                foreach (string part in data.GetProperty("wave" + w, level).Split('&'))
                {
                    string[] v = part.Split('*');
                    int type = EnemyData.Instance.GetTypeByID(int.Parse(v[0]));
                    Assert.InRange(type, 1, 7);
                    count[type] += Convert.ToInt32(v[1]);
                }
            }
            // The column after the last wave must be empty, so the wave number agrees with the
            // filled wave cells.
            Assert.Equal("", data.GetProperty("wave" + (waves + 1), level));
            // Each wave needs a factory position. The top of the range is the array length minus
            // one.
            Assert.True(Positions(data.GetPositionByID(level), EnemyRoad.enemy_factory_pos.Length - 1).Length >= waves, "level " + level);
            // Only odd UFO positions count, and they must cover every type-7 enemy.
            Assert.True(Positions(data.GetUFOPositionByID(level), 7).Where(p => p % 2 == 1).Count() >= count[7], "level " + level);
            // Mine positions must cover the type-5 enemies up to 8. Tool positions below must
            // cover the type-6 enemies up to 4.
            Assert.True(Positions(data.GetMineMountainPositionByID(level), EnemyRoad.mine_pos.Length).Length >= Math.Min(count[5], 8), "level " + level);
            Assert.True(Positions(data.GetToolPositionByID(level), EnemyRoad.tool_pos.Length).Length >= Math.Min(count[6], 4), "level " + level);
        }
    }

    [Fact]
    public void DialogItemSplitsACellIntoTypedItems()
    {
        DialogItem story = new DialogItem(DialogData.Instance.GetContentByID(101));
        Assert.Equal(3, story.Count);
        // Item 0 is a msg with the commander image, and item 2 is a guide_image showing
        // guide_line.
        Assert.Equal(("msg", "commander", "guide_image", "guide_line"), (story.getTypeById(0), story.getImageById(0), story.getTypeById(2), story.getImageById(2)));
        Assert.StartsWith("指挥官", story.getContentById(0));

        // Items are split on "||" and fields on '#': type, image, then content. The content keeps
        // any further '#', giving "a#b". An empty trailing field gives "", an id past the end
        // gives "", and an empty string gives no items.
        DialogItem item = new DialogItem("help_image#help#a#b||msg#x#");
        Assert.Equal((2, "a#b", "", ""), (item.Count, item.getContentById(0), item.getContentById(1), item.getTypeById(2)));
        Assert.Equal(0, new DialogItem("").Count);
        Assert.True(new DialogItem(LoseTipsData.Instance.GetDiaStr(30)).Count > 0);
    }
}
