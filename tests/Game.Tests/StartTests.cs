/*
 * Runs the game scene by scene and frame by frame. It checks the title screen, the loading bar,
 * the first-run defaults and that they persist, the daily task reset, and stamina gained online
 * and offline. It also checks the tips dialog, pause, exit and the music message from the host.
 * Each test drives the engine with Run commands and reads labels, GameSetting statics and
 * PlayerPrefs. Relaunch followed by StartToMenu shows whether saved values are read back. Pause
 * and quit are the points where stamina and its timestamp are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1-4, 18, 19: title, loading, settings, daily reset and stamina, tips, exit.
public class StartTests : GameTest
{

    [Fact]
    public void TitleButtonGoesThroughTheLoadingBarIntoTheMenu()
    {
        // Loading the title scene is enough to log the host music call.
        Engine.LoadScene("Login");
        Assert.Contains("AndroidJavaObject.Call Musci()", Engine.Log);
        // One frame lets the title scene start before its button is clicked.
        Run("frames 1", "click UI Root/btn");
        Assert.Equal("SenceLoading", Engine.CurrentScene);
        var bar = new List<string>();
        // Loading gets at most 150 frames, and the loop stops as soon as the scene changes.
        for (int i = 0; i < 150 && Engine.CurrentScene == "SenceLoading"; i++)
        {
            // On the third frame the loading tip must be one of the tips in the tips table.
            if (i == 2) Assert.Contains(Find<UILabel>("UI Root/loading/tips").text, TipsTableManager.GetInstance().GetTipsList().Select(t => t.Info));
            string text = Find<UILabel>("UI Root/loading/progress").text;
            // A text is recorded only when it differs from the last one, so a percentage held over
            // several frames counts once. The comparison after the loop then needs every value
            // from 1% to 100% in order, with none skipped or repeated.
            if (text != null && (bar.Count == 0 || bar[bar.Count - 1] != text))
            {
                bar.Add(text);
                // The fill amount must match the label to three decimal places, so "37%" must give
                // 0.37.
                Assert.Equal(int.Parse(text.TrimEnd('%')) / 100f, Find<UISprite>("UI Root/loading/fore").fillAmount, 3);
            }
            Run("frames 1");
        }
        Assert.Equal(Enumerable.Range(1, 100).Select(p => p + "%"), bar);
        Assert.Equal("GUIScene", Engine.CurrentScene);
        // A few frames let the menu build before its objects are checked.
        Run("frames 5");
        Assert.True(Engine.FindExisting("UI Root").GetComponent<MainApp>() != null);
        Assert.True(Engine.FindExisting("UI Root/UI_MAIN").activeInHierarchy);
        // The model name follows the selected hero pair, which is 1,0 by default; after 2,0 is
        // selected the persistence test expects 2_0.
        Assert.True(Engine.FindExisting("3D/1_0(Clone)").activeSelf);
        // A new player starts with 0 gold, 0 diamonds and 10 stamina.
        Assert.Equal(new[] { "0", "0", "10" }, new[] { "gold", "diamond", "power" }.Select(n => Find<UILabel>("UI Root/UI_TOP/" + n + "/num").text));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FirstRunSeedsTheDefaultsAndSavedValuesComeBackInTheNextRun()
    {
        StartToMenu();
        // Maps 1 to 30 all start at 0.
        Assert.Equal(Enumerable.Range(1, 30).ToDictionary(i => i, i => 0), GameSetting.s_dicMapData);
        Assert.Equal(15, GameSetting.s_dicHeroProperty.Count);
        // Of the 15 hero entries, only the pair 1,0 starts unlocked.
        Assert.Equal(new[] { "1,0" }, GameSetting.s_dicHeroProperty.Where(h => h.Value.Unlock).Select(h => h.Key[0] + "," + h.Key[1]));
        Assert.Equal(Enumerable.Range(1, 27).ToDictionary(i => i, i => 1), GameSetting.s_dicAchieveGain);
        Assert.Equal(3, GameSetting.s_dicTask.Count);
        // Three tasks are drawn, with keys from 1 to 9 and values from 1 to 3, which matches the
        // ids and types in the task table.
        Assert.All(GameSetting.s_dicTask, t => Assert.True(t.Key >= 1 && t.Key <= 9 && t.Value >= 1 && t.Value <= 3));
        Assert.Equal(GameSetting.s_strTask, PlayerPrefs.GetString(GameSetting.TASK));
        Assert.Equal(new[] { 10001, 10002, 10003, 10004 }.ToDictionary(i => i, i => 0), GameSetting.s_dicPropertyInfo);
        Assert.Equal(new[] { 1, 0 }, GameSetting.s_arrHeroSelect);
        Assert.True(GameSetting.s_bMusicSet && GameSetting.s_bVoiceSet && GameSetting.s_bNewGuide);

        // Each change is followed by its own Save call, because only what reaches PlayerPrefs
        // survives the relaunch below.
        GameSetting.s_iGoldNumber = 1234; GameSetting.SaveGoldNumber();
        GameSetting.s_iDiamondNumber = 56; GameSetting.SaveDiamondNumber();
        GameSetting.s_dicPropertyInfo[10002] = 3; GameSetting.SavePropertyInfo();
        GameSetting.GetHeroProperty(new[] { 2, 0 }).Unlock = true; GameSetting.GetHeroProperty(new[] { 2, 0 }).MagnetLevel = 4; GameSetting.SaveHeroProperty();
        GameSetting.s_arrHeroSelect = new[] { 2, 0 }; GameSetting.SaveHeroSelect();
        GameSetting.s_dicMapData[1] = 3; GameSetting.SaveMapDatas();
        GameSetting.s_bMusicSet = false; GameSetting.SaveMusicAndVoice();
        // The drawn tasks are kept so the test can show that a relaunch on the same day does not
        // draw them again.
        string tasks = GameSetting.s_strTask;

        Relaunch();
        StartToMenu();
        Assert.Equal("1234", Find<UILabel>("UI Root/UI_TOP/gold/num").text);
        Assert.Equal("56", Find<UILabel>("UI Root/UI_TOP/diamond/num").text);
        Assert.Equal(3, GameSetting.s_dicPropertyInfo[10002]);
        Assert.True(GameSetting.GetHeroProperty(new[] { 2, 0 }).Unlock);
        Assert.Equal(4, GameSetting.GetHeroProperty(new[] { 2, 0 }).MagnetLevel);
        Assert.True(Engine.FindExisting("3D/2_0(Clone)").activeSelf);
        Assert.Equal(3, GameSetting.s_dicMapData[1]);
        Assert.False(GameSetting.s_bMusicSet);
        Assert.Equal(tasks, GameSetting.s_strTask);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void DailyTasksResetOnANewDayOnly()
    {
        StartToMenu();
        // Task gold survives a relaunch as long as the day has not changed.
        GameSetting.s_iTaskGold = 300; GameSetting.SaveTaskGold();
        Relaunch();
        StartToMenu();
        Assert.Equal(300, GameSetting.s_iTaskGold);

        // Setting the loading stamp to yesterday makes the next launch count as a new day.
        PlayerPrefs.SetString(GameSetting.LOADING_TIME, Stamp(DateTime.Now.AddDays(-1)));
        // The reward flag is set so that its reset on the new day can be seen.
        GameSetting.s_bGainTaskReward = true; GameSetting.SaveGainTaskReward();
        Relaunch();
        StartToMenu();
        Assert.Equal(0, GameSetting.s_iTaskGold);
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.TASK_GOLD));
        Assert.False(GameSetting.s_bGainTaskReward);
        Assert.Equal(3, GameSetting.s_dicTask.Count);
        Assert.Equal(GameSetting.s_strTask, PlayerPrefs.GetString(GameSetting.TASK));
        // Only the first three comma-separated fields of the rewritten stamp are compared with the
        // current time.
        Assert.Equal(Stamp(DateTime.Now).Split(',').Take(3), PlayerPrefs.GetString(GameSetting.LOADING_TIME).Split(',').Take(3));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void StaminaGrowsEvery1800SecondsBelowTheCapAndOfflineTimeRefillsIt()
    {
        StartToMenu();
        Run("frames 3");
        Assert.Equal("10", Find<UILabel>("UI Root/UI_TOP/power/num").text);
        // At the cap of 10, the countdown label is hidden.
        Assert.False(Engine.FindExisting("UI Root/UI_TOP/power/time").activeSelf);
        GameSetting.s_iPowerNumber = 7;
        // A countdown of 0.03 s runs out within a few frames, so one point is gained while stamina
        // is below the cap.
        GameSetting.s_fCountDown = 0.03f;
        Run("frames 2");
        Assert.Equal("7", Find<UILabel>("UI Root/UI_TOP/power/num").text);
        Run("frames 2");
        Assert.Equal("8", Find<UILabel>("UI Root/UI_TOP/power/num").text);
        // The countdown restarts and is shown as minutes and seconds, so 29:59 is just under 1800
        // s.
        Assert.Equal("29:59", Find<UILabel>("UI Root/UI_TOP/power/time").text);

        // A pause and resume within the second with a full countdown gains nothing (and loses nothing).
        GameSetting.s_iPowerNumber = 9;
        GameSetting.s_fCountDown = 1800;
        Run("pause on", "pause off");
        Assert.Equal(9, GameSetting.s_iPowerNumber);

        // Away for 700 s with 7/10 and 600 s to the next point: +1, and 1700 s to the one after.
        GameSetting.s_iPowerNumber = 7;
        GameSetting.s_fCountDown = 600;
        // Quitting writes the stamp, so the test overwrites it afterwards to pretend the player
        // was away for 700 s.
        Run("quit");
        PlayerPrefs.SetString(GameSetting.UNDERLINE_TIME, Stamp(DateTime.Now.AddSeconds(-700)));
        Relaunch();
        StartToMenu();
        Assert.Equal("8", Find<UILabel>("UI Root/UI_TOP/power/num").text);
        // 1800 − (700 − 600) = 1700 s remain, and the range allows for the seconds spent starting
        // up.
        Assert.InRange(GameSetting.s_fCountDown, 1690, 1700);

        // Away longer than the time to the cap: full.
        GameSetting.s_iPowerNumber = 7;
        GameSetting.s_fCountDown = 600;
        Run("quit");
        // Going from 7 to 10 needs 600 + 1800 + 1800 = 4200 s, so 4300 s away reaches the cap and
        // stops there.
        PlayerPrefs.SetString(GameSetting.UNDERLINE_TIME, Stamp(DateTime.Now.AddSeconds(-4300)));
        Relaunch();
        StartToMenu();
        Assert.Equal("10", Find<UILabel>("UI Root/UI_TOP/power/num").text);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TipsDialogCallsBackWithTheChoice()
    {
        StartToMenu();
        var answers = new List<bool>();
        // Mode 1 shows the single button and hides cancel. Mode 2 shows cancel and sure and hides
        // the single button.
        GUITips.ShowInfo("one", 1, answers.Add);
        Assert.Equal("one", Find<UILabel>("UI Root/UI_TIPS/tips_info/info").text);
        Assert.False(Engine.FindExisting("UI Root/UI_TIPS/tips_info/btn_cancel").activeSelf);
        Run("click UI Root/UI_TIPS/tips_info/btn");
        Assert.False(Engine.FindExisting("UI Root/UI_TIPS").activeSelf);

        GUITips.ShowInfo("two", 2, answers.Add);
        Assert.False(Engine.FindExisting("UI Root/UI_TIPS/tips_info/btn").activeSelf);
        Run("click UI Root/UI_TIPS/tips_info/btn_cancel");
        GUITips.ShowInfo("three", 2, answers.Add);
        Run("click UI Root/UI_TIPS/tips_info/btn_sure");
        // With no callback, the click only closes the dialog. The answers stay at three: true from
        // the single button, false from cancel and true from sure.
        GUITips.ShowInfo("no callback");
        Run("click UI Root/UI_TIPS/tips_info/btn_sure");
        Assert.Equal(new[] { true, false, true }, answers);
        Assert.False(Engine.FindExisting("UI Root/UI_TIPS").activeSelf);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EscapeExitsThroughTheHostAndPauseAndQuitSaveStamina()
    {
        Engine.LoadScene("Login");
        // Escape on the title hands the exit to the host and does not quit.
        Run("frames 1", "key Escape");
        Assert.Contains("AndroidJavaObject.Call onExitGameEx()", Engine.Log);
        Assert.False(Engine.QuitRequested);
        GameSetting.s_iPowerNumber = 6;                     // away 1100 s from the title with 1000 s to the next point
        GameSetting.s_fCountDown = 1000;
        // Pause writes the stamp, so the test moves it back between pause and resume. Being away
        // 1100 s covers the 1000 s left and gives one point, from 6 to 7.
        Run("pause on");
        PlayerPrefs.SetString(GameSetting.UNDERLINE_TIME, Stamp(DateTime.Now.AddSeconds(-1100)));
        Run("pause off");
        Assert.Equal(7, GameSetting.s_iPowerNumber);

        // 150 frames carry the game through the loading bar into the menu.
        Run("click UI Root/btn", "frames 150");
        GameSetting.s_iPowerNumber = 6;
        GameSetting.s_fCountDown = 1000;
        Run("pause on");
        Assert.Contains("AndroidJavaObject.Call onGamePause()", Engine.Log);
        Assert.Equal(6, PlayerPrefs.GetInt(GameSetting.POWER_NUMBER));
        Assert.Equal(1000, PlayerPrefs.GetFloat(GameSetting.COUNT_DOWN), 0);
        // Pause stores stamina, the countdown and a stamp whose first four fields match the
        // current time.
        Assert.Equal(Stamp(DateTime.Now).Split(',').Take(4), PlayerPrefs.GetString(GameSetting.UNDERLINE_TIME).Split(',').Take(4));
        PlayerPrefs.SetString(GameSetting.UNDERLINE_TIME, Stamp(DateTime.Now.AddSeconds(-1100)));
        Run("pause off");
        Assert.Contains("AndroidJavaObject.Call onGameResume()", Engine.Log);
        Assert.Equal(7, GameSetting.s_iPowerNumber);

        Run("key Escape");
        Assert.Equal("确认退出游戏", Find<UILabel>("UI Root/UI_TIPS/tips_info/info").text);
        // The exit dialog hides the hero model; cancelling shows it again and does not quit.
        Assert.False(Engine.FindExisting("3D/1_0(Clone)").activeSelf);
        Run("click UI Root/UI_TIPS/tips_info/btn_cancel");
        Assert.True(Engine.FindExisting("3D/1_0(Clone)").activeSelf);
        Assert.False(Engine.QuitRequested);
        Assert.DoesNotContain("AndroidJavaObject.Call onExitGame()", Engine.Log);
        Run("key Escape", "click UI Root/UI_TIPS/tips_info/btn_sure");
        Assert.True(Engine.QuitRequested);
        // On confirm, the host exit call is logged before the engine quit.
        Assert.True(Engine.Log.IndexOf("AndroidJavaObject.Call onExitGame()") < Engine.Log.IndexOf("Application.Quit"));

        GameSetting.s_iPowerNumber = 5;
        // Even with the stamp key deleted, quitting must still write stamina and a new stamp.
        PlayerPrefs.DeleteKey(GameSetting.UNDERLINE_TIME);
        Run("quit");
        Assert.Equal(5, PlayerPrefs.GetInt(GameSetting.POWER_NUMBER));
        Assert.True(PlayerPrefs.HasKey(GameSetting.UNDERLINE_TIME));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HostMusicAnswerTurnsSoundOnOnlyForCg()
    {
        Engine.LoadScene("Login");
        // An answer other than cg turns music and voice off and saves 0 for both.
        Run("frames 1", "send UI Root MsgMusic fail");
        Assert.False(GameSetting.s_bMusicSet || GameSetting.s_bVoiceSet);
        Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt(GameSetting.MUSIC_SET), PlayerPrefs.GetInt(GameSetting.VOICE_SET) });
        Run("send UI Root MsgMusic cg");
        Assert.True(GameSetting.s_bMusicSet && GameSetting.s_bVoiceSet);
        Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt(GameSetting.MUSIC_SET), PlayerPrefs.GetInt(GameSetting.VOICE_SET) });
        Assert.Empty(Engine.Errors);
    }
}
