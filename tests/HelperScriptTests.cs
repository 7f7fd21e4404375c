/*
 * Runs several helper scripts together in one frame with Console output captured. It then checks
 * their effects: which of four inactive objects turn on, which lines are printed, and whether the
 * save is wiped. loadObject and loadObjectById each turn on one object per frame, so the first of
 * each pair is active after one frame and all four after two. The printed lines are matched
 * exactly. The closing Restart shows that the earlier gold and TankFirstInit changes no longer
 * survive.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The helper scripts.</summary>
public class HelperScriptTests : SceneTest
{
    [Fact]
    public void HelperScriptsPrintWipeTheSaveAndActivateOneObjectAFrame()
    {
        PlayInfor.Instance.addGolden(100);
        DesCode.SetInt("TankFirstInit", 1);
        GameObject[] objects = { new GameObject("A"), new GameObject("B"), new GameObject("C"), new GameObject("D") };
        foreach (GameObject o in objects) o.SetActive(false);
        Make<loadObject>("loadObject").Objects = new[] { objects[0], objects[1] };
        Make<loadObjectById>("loadObjectById").Objects = new[] { objects[2], objects[3] };
        Make<des>("des");
        Make<md>("md");
        Make<CalLevelData>("CalLevelData");
        Make<test>("test");

        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try { Engine.Frame(); }
        finally { Console.SetOut(console); }

        Assert.Equal(new[] { true, false, true, false }, Array.ConvertAll(objects, o => o.activeSelf));
        Engine.Frame();
        Assert.All(objects, o => Assert.True(o.activeSelf));

        string[] lines = output.ToString().Split(Environment.NewLine);
        // The line two before "outs3 1000" is taken as an encoded value. It must differ from 1000
        // and reappear after "outs2 ".
        string cipher = lines[Array.IndexOf(lines, "outs3 1000") - 2];
        Assert.NotEqual("1000", cipher);
        Assert.Contains("outs2 " + cipher, lines);
        Assert.Contains("4122CB13C7A474C1976C9706AE36521D", lines);
        Assert.Contains("112 !=", lines);
        Assert.Contains("1230 ==", lines);
        Assert.Contains("level 1  Golden: 0", lines);
        Assert.Contains("level 6  Golden: 690", lines);
        Assert.Contains("level 30  Golden: 9120", lines);

        Restart();
        Assert.Equal(500, PlayInfor.Instance.getGolden());
        Assert.Equal(0, DesCode.GetInt("TankFirstInit"));
    }
}
