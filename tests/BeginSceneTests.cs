/*
 * Drives the title scene through BeginScene.Build and the test engine. Each test builds the scene
 * and runs one second of simulated time so start-up work finishes. It then taps named objects and
 * checks sprites, visibility, save values, analytics events and the quit flag. Tap first asserts
 * that the tap was accepted, so a blocked button fails the test instead of passing silently. Tests
 * that need a second launch call Restart and rebuild the scene; this is how state kept across
 * starts, such as the daily sign-in, is checked.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The title screen, on the scene the player builds.</summary>
public class BeginSceneTests : SceneTest
{
    /// <summary>
    /// Every test starts on a freshly built title scene. The one-second run lets the opening
    /// windows appear before any tap, such as the sign-in window the third test closes.
    /// </summary>
    public BeginSceneTests()
    {
        BeginScene.Build();
        Engine.Run(1f);
    }

    /// <summary>
    /// Throws instead of returning when the object is absent, because GameObject.Find then returns
    /// null and the chained call dereferences it.
    /// </summary>
    static string Sprite(string name) { return GameObject.Find(name).GetComponent<UISprite>().spriteName; }

    /// <summary>
    /// GameObject.Find only finds active objects, so a hidden window counts as not shown.
    /// </summary>
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    static void Tap(string name)
    {
        Assert.True(BeginScene.Tap(name), name + " cannot be tapped");
        // The extra second lets any change a tap starts settle before the next assertion.
        Engine.Run(1f);
    }

    [Fact]
    public void TitleButtonsSwitchSoundAndMusicAndOpenAndCloseTheWindows()
    {
        // Settings opens with both toggles in their on state. Tapping each turns it off, and
        // tapping sound again turns only sound back on while music stays off.
        Tap("SettingBtn");
        Assert.Equal("sound", Sprite("SoundBtn"));
        Assert.Equal("music", Sprite("MusicBtn"));
        Tap("SoundBtn");
        Tap("MusicBtn");
        Assert.True(PlaySound.Instance.is_mute);
        Assert.False(PlaySound.Instance.is_bg_playing);
        Assert.Equal("no_sound", Sprite("SoundBtn"));
        Assert.Equal("no_music", Sprite("MusicBtn"));
        Tap("SoundBtn");
        Assert.False(PlaySound.Instance.is_mute);
        Assert.Equal("sound", Sprite("SoundBtn"));

        Tap("TeamInfo");
        Assert.True(Shown("Info_Box"));
        // While the team info box is open it takes taps, so the award button beneath it refuses
        // them.
        Assert.False(BeginScene.CanTap("AwardButton"));
        Tap("Info_Box");
        Assert.False(Shown("Info_Box"));
        Tap("HelpBtn");
        Tap("HelpExit");
        Assert.False(Shown("HelpWindow"));
        Tap("AwardButton");
        Assert.True(Shown("AchieveTipBox"));
        Tap("AchieveConfirmBtn");
        Assert.False(Shown("AchieveTipBox"));
        // None of these windows leaves the title scene.
        Assert.Equal("BeginScene", Application.loadedLevelName);
    }

    [Fact]
    public void BackShowsTheExitWindowCancelHidesItConfirmQuitsAfterGameEnd()
    {
        // BACK opens the exit window instead of quitting at once, and cancelling it leaves the
        // quit flag unset.
        BeginScene.Key("BACK");
        Assert.True(Shown("ExitGameWindow"));
        Tap("exit_cancle");
        Assert.False(Shown("ExitGameWindow"));
        Assert.False(Engine.Quit);
        BeginScene.Key("BACK");
        Tap("exit_confirm");
        // Confirming records a Game_End event whose value string ends in an hour-of-day field of
        // one or two digits, and it sets the quit flag.
        Assert.Equal("Game_End", Engine.AnalyticsEvents[Engine.AnalyticsEvents.Count - 1][0]);
        Assert.Matches(@"\|当前小时-\d{1,2}点$", Engine.AnalyticsEvents[Engine.AnalyticsEvents.Count - 1][1]);
        Assert.True(Engine.Quit);

        // After a restart, the Quit button quits directly, without the exit window.
        Restart();
        BeginScene.Build();
        Engine.Run(1f);
        Assert.True(BeginScene.Tap("Quit"));
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void FreshInstallClaimsDayOneOnceADayThenTheNextDayTheNextDaysReward()
    {
        // A fresh install opens on the sign-in window with day 1 unclaimed. The first SignExit tap
        // claims it and leaves the window open with day 1 marked. A second tap closes the window
        // without paying again.
        int money = PlayInfor.Instance.getMoney();
        Tap("SignExit");
        // Day 1 of Data/SignReward gives 100 money.
        Assert.Equal(money + 100, PlayInfor.Instance.getMoney());
        Assert.True(Shown("GetAward"));  // day 1's mark
        Tap("SignExit");
        Assert.False(Shown("SignWindow"));
        Assert.Equal(money + 100, PlayInfor.Instance.getMoney());

        // A second start on the same day: claimed, a tap only closes.
        Restart();
        BeginScene.Build();
        Engine.Run(1f);
        // Already claimed today, the button shows confirm_light and a tap only closes the window.
        Assert.Equal("confirm_light", Sprite("SignExit"));
        Tap("SignExit");
        Assert.False(Shown("SignWindow"));
        Assert.Equal(money + 100, PlayInfor.Instance.getMoney());

        // A start on the next day (the claim moved a day back) offers day 2: 10 gold, shown in its cell.
        PlayInfor.Instance.setSignSignLastTime(NetTime.GetBeijingTime().Date.AddDays(-1).Ticks.ToString());
        Restart();
        BeginScene.Build();
        Engine.Run(1f);
        // Day cells are named by zero-based index, so object "1" is day 2. Its number, icon and
        // active Twinkle child show the pending reward.
        GameObject day2 = GameObject.Find("1");
        Assert.Equal(("10", "golden", true), (day2.transform.FindChild("Number").GetComponent<UILabel>().text,
            day2.transform.FindChild("Icon").GetComponent<UISprite>().spriteName, day2.transform.FindChild("Twinkle").gameObject.activeSelf));
        int golden = PlayInfor.Instance.getGolden();
        Tap("SignExit");
        // Money is unchanged and gold rises by 10, so day 2 pays only gold.
        Assert.Equal((money + 100, golden + 10), (PlayInfor.Instance.getMoney(), PlayInfor.Instance.getGolden()));
    }

    [Fact]
    public void ShareSdkAnswersReachShareThroughTheCallbackObject()
    {
        // Console output is captured because the share answer is printed through Console. The
        // finally block restores the writer even if building the scene throws.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Restart();
            BeginScene.Build();
            Engine.Run(1f);
            // The answer arrives as a JSON string sent by SendMessage to the ShareRecall object;
            // its state value is expected on a line of its own.
            GameObject.Find("ShareRecall").SendMessage("_callback", "{\"state\":\"success\"}");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("ShareSDK open", output.ToString());
        // Carriage returns are stripped, so the check holds whichever newline Console writes.
        Assert.Contains("\nsuccess\n", output.ToString().Replace("\r", ""));
    }
}
