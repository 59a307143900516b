/*
 * Drives the game through its menus to check achievements, daily tasks and gift boxes. Each test
 * seeds saved preferences through PlayerPrefs, relaunches, clicks UI paths with Run, and then
 * checks labels, sprites, row order and saved values. Menu2Test holds the shared launch step and
 * two lookups by path and child index. Tests read list rows by position, so their checks depend on
 * how the list is re-sorted after each claim.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Helpers of the issue-7 tests: the saved state a launch starts from, rows that share a name.</summary>
public abstract class Menu2Test : GameTest
{
    /// <summary>Saved settings of a player past both tutorials, plus the given keys, then title -> menu.</summary>
    protected static void Launch(params (string key, object value)[] saved)
    {
        // The given keys are set after this, so where the tutorial state writes the same key, the
        // caller's value wins.
        SaveTutorialsDone();
        foreach (var kv in saved)
        {
            // Only int and string values work: any other boxed type fails the string cast with
            // InvalidCastException, and a null value is stored as "" by SetString.
            if (kv.value is int) PlayerPrefs.SetInt(kv.key, (int)kv.value);
            else PlayerPrefs.SetString(kv.key, (string)kv.value);
        }
        PlayerPrefs.Save();
        StartToMenu();
    }

    /// <summary>
    /// GetChild indexes a List, so an index past the last row throws ArgumentOutOfRangeException
    /// instead of returning null.
    /// </summary>
    protected static Transform Child(string path, int index) { return Engine.FindExisting(path).transform.GetChild(index); }
    /// <summary>
    /// Find makes a placeholder for a missing child rather than returning null, so a wrong child
    /// name shows up at the GetComponent step.
    /// </summary>
    protected static string Label(Transform t, string child) { return t.Find(child).GetComponent<UILabel>().text; }
}

// Jobs 11-13: achievements, daily tasks, gift boxes.
public class AchieveTaskTests : Menu2Test
{
    const string List = "UI Root/UI_ACHIEVE(Clone)/window/list";

    static AchieveItem Row(int i) { return Child(List, i).GetComponent<AchieveItem>(); }

    [Fact]
    public void AchievementsShowSavedProgressByTierPayOnClaimAndResort()
    {
        Launch((GameSetting.GAME_GET_GOLD, 150000));
        // Counters raised during a run must come back after a restart.
        GameSetting.AddAchieveTaskInfo(GameSetting.AchieveTaskType.add_CiTie, 12);
        GameSetting.AddAchieveTaskInfo(GameSetting.AchieveTaskType.add_WuDi, 3);
        // Progress is read back after a fresh launch, so it must reach the saved preferences and
        // not stay only in memory.
        Relaunch();
        StartToMenu();
        Run("click UI Root/UI_MAIN/btn_achievement", "frames 20");

        Assert.Equal(8, Engine.FindExisting(List).transform.childCount);
        // Each row is one achievement series at its current tier, and a claim moves it to the next
        // ID, as the steps from 1 to 3 and from 13 to 14 below show.
        Assert.Equal(new[] { 1, 13, 4, 7, 10, 16, 19, 22 }, Enumerable.Range(0, 8).Select(i => Row(i).TableItem.ID));
        // The shields row is ID 16, and its 3 matches the three add_WuDi counts added above.
        Assert.Equal("3/10", Label(Child(List, 5), "aim"));                      // shields, tier 6
        // The fill is progress over aim: 3 / 10 = 0.3.
        Assert.Equal(0.3f, Child(List, 5).Find("aim/fore").GetComponent<UISprite>().fillAmount, 3);
        // The claim button stays hidden while progress (3) is below the aim (10).
        Assert.False(Child(List, 5).Find("btn").gameObject.activeSelf);

        string btn = List + "/UI_ACHIEVE_ITEM(Clone)/btn";
        // Every row has the same name, so the path hits the top row; the gold series stays on top
        // through its three claims, paying 1000 + 5000 = 6000 gold and 20 diamonds.
        Run("click " + btn, "click " + btn, "click " + btn);                      // gold tier: 1000 gold, 5000 gold, 20 diamonds
        Assert.Equal(6000, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Assert.Equal(20, PlayerPrefs.GetInt(GameSetting.DIAMOND_NUMBER));
        Assert.Equal("20", Label("UI Root/UI_TOP/diamond/num"));
        // The finished series drops to the end and the other seven rows move up one place.
        Assert.Equal(new[] { 13, 4, 7, 10, 16, 19, 22, 3 }, Enumerable.Range(0, 8).Select(i => Row(i).TableItem.ID));
        Assert.Equal(2, Row(7).State);                                           // tier done: last, three stars
        Assert.True(Child(List, 7).Find("finished").gameObject.activeSelf);
        Assert.All(Child(List, 7).Find("star").GetComponentsInChildren<UISprite>(), s => Assert.Equal("xingxing_1", s.spriteName));

        // Magnets at 12 of 10 pay 1000 more (6000 to 7000), and the row becomes ID 14 in fourth
        // place, after 4, 7 and 10, with the progress of 12 kept.
        Run("click " + btn);                                                     // magnets: 12/10
        Assert.Equal(7000, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Assert.Equal(14, Row(3).TableItem.ID);
        Assert.Equal("12/50", Label(Child(List, 3), "aim"));

        Run("click " + btn);                                                     // nothing left to claim: the tap does nothing
        Assert.Equal(7000, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        // In these id,flag pairs the flag is 0 for exactly the four claimed tiers (1, 2, 3 and 13)
        // and 1 for the others listed.
        Assert.StartsWith("1,0,2,0,3,0,4,1,5,1,6,1,7,1,8,1,9,1,10,1,11,1,12,1,13,0,14,1,", PlayerPrefs.GetString(GameSetting.ACHIEVE_GAIN));
        Run("click UI Root/UI_ACHIEVE(Clone)/window/btn", "frames 25");         // back: the window shrinks and goes
        Assert.Null(Engine.FindExisting("UI Root/UI_ACHIEVE(Clone)"));
        Assert.Empty(Engine.Errors);
    }
    /// <summary>
    /// Indexed by task ID; slot 0 is null, so IDs 1 to 9 index the array directly.
    /// </summary>
    static readonly string[] TaskKeys = { null, GameSetting.TASK_RUN_TIMES, GameSetting.TASK_GOLD, GameSetting.TASK_DISTANCE, GameSetting.TASK_BOSS,
        GameSetting.TASK_DASH, GameSetting.TASK_SHIELD, GameSetting.TASK_MAGNET, GameSetting.TASK_JUMP, GameSetting.TASK_SQUAT };
    const string Task = "UI Root/UI_TASK(Clone)/window/", Box = "UI Root/UI_GIFTBOX(Clone)/window/";

    /// <summary>
    /// PROPERTY_INFO holds id,count pairs; the counts at odd positions are summed, so "1,2,5,1,"
    /// gives 2 + 1 = 3, and the empty entry after the trailing comma is dropped before parsing.
    /// </summary>
    static int Props() { return PlayerPrefs.GetString(GameSetting.PROPERTY_INFO).Split(',').Where(c => c != "").Select(int.Parse).Where((v, i) => i % 2 == 1).Sum(); }

    [Fact]
    public void TasksShowProgressAndWhenAllAreDoneTheGiftIsTakenOnce()
    {
        Launch();
        // Today's tasks are those whose ID is in s_dicTask with a matching TypeID.
        List<TaskTable> now = TaskTableManager.GetInstance().GetTaskList().Where(t => GameSetting.s_dicTask.ContainsKey(t.ID) && GameSetting.s_dicTask[t.ID] == t.TypeID).ToList();
        Assert.Equal(3, now.Count);
        // The first two are set exactly at their aim and the third one short of it, so only the
        // third row shows unfinished.
        for (int i = 0; i < 3; i++) PlayerPrefs.SetInt(TaskKeys[now[i].ID], now[i].AimNumber - (i == 2 ? 1 : 0));
        Relaunch();
        StartToMenu();
        Run("click UI Root/UI_MAIN/btn_task", "frames 20");
        Assert.True(Active(Task + "list/item_0/finished") && Active(Task + "list/item_1/finished"));
        Assert.True(Active(Task + "list/item_2/unfinished"));
        Assert.Equal((now[2].AimNumber - 1) + "/" + now[2].AimNumber, Label(Task + "list/item_2/aim"));
        Assert.Equal((now[2].AimNumber - 1) / (float)now[2].AimNumber, Find<UISprite>(Task + "list/item_2/aim/fore").fillAmount, 3);
        Run("click " + Task + "btn_gift");                                       // not all done: the gift stays shut
        Assert.False(Active(Box + "btn") || Engine.FindExisting("UI Root/UI_GIFTBOX(Clone)") != null);
        Run("click " + Task + "btn_back", "frames 20");

        // Completing the third task as well should open the gift after the next launch.
        PlayerPrefs.SetInt(TaskKeys[now[2].ID], now[2].AimNumber);
        Relaunch();
        StartToMenu();
        int props = Props();
        Run("click UI Root/UI_MAIN/btn_task", "frames 20");
        Assert.True(Active(Task + "list/item_2/finished"));
        Assert.Equal("dakailihe", Find<UISprite>(Task + "btn_gift/Sprite").spriteName);
        // The claim is stored as GAIN_TASK_REWARD = 1 and adds one prop.
        Run("click " + Task + "btn_gift", "frames 200");
        Assert.Equal(1, PlayerPrefs.GetInt(GameSetting.GAIN_TASK_REWARD));
        Assert.Equal("yilingqu", Find<UISprite>(Task + "btn_gift/Sprite").spriteName);
        Assert.EndsWith(" x1", Label(Box + "lab_num"));
        Assert.Equal(props + 1, Props());
        // After the box is closed, a second tap on the gift adds nothing, so the count stays at
        // props + 1.
        Run("click " + Box + "btn", "click " + Task + "btn_gift");                // box closed; the gift is taken
        Assert.Null(Engine.FindExisting("UI Root/UI_GIFTBOX(Clone)"));
        Assert.Equal(props + 1, Props());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EachGiftBoxAddsARandomPropThenTheLastCallsBack()
    {
        Launch();
        int props = Props();
        int[] called = null;
        var gift = (GUIGift)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_GUIGIFT);
        // Two boxes; the callback should receive 11 and 22 only after the last box is closed.
        gift.Show(2, 11, 22, (a, b) => called = new[] { a, b });
        Run("click " + Box + "btn", "frames 10");                               // tapped while the box opens: hidden, nothing
        Assert.False(Active(Box + "btn"));
        var got = new List<string>();
        for (int n = 0; n < 2; n++)
        {
            // The callback must not run before the last box is closed.
            Assert.Null(called);
            Run("frames 200");
            Assert.True(Active(Box + "btn"));
            got.Add(Label(Box + "lab_num"));
            Run("click " + Box + "btn");
        }
        Assert.Equal(new[] { 11, 22 }, called);
        Assert.Equal(props + 2, Props());
        List<GiftTable> table = GiftTableManager.GetInstance().GetGiftList();
        foreach (GiftTable g in table)
            Assert.Equal(got.Count(l => l == g.Name + " x1"), GameSetting.s_dicPropertyInfo[g.ID]);
        Assert.Null(Engine.FindExisting("UI Root/UI_GIFTBOX(Clone)"));
        Assert.Empty(Engine.Errors);
    }
}
