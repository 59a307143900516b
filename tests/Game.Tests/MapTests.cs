/*
 * Opens the challenge map from the main menu and checks gate locking, star display, the gate info
 * panel and the entry rules. Launch is given prefs as key/value pairs for the reached gate and the
 * per-gate star data. Each test clicks gates and the info panel's buttons, then reads button
 * state, sprite names, labels and the statics a started challenge fills in.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Job 14: the challenge map.
public class MapTests : Menu2Test
{
    const string Map = "UI Root/UI_MAP(Clone)/", Gate = Map + "map/bg_0/gate/", Info = Map + "gateInfo/";

    /// <summary>
    /// GetComponentsInChildren lists the gate's own sprite first, so Skip(1) leaves only its star
    /// sprites in child order.
    /// </summary>
    static string Stars(string gate) { return string.Join(",", Engine.FindExisting(gate).GetComponentsInChildren<UISprite>().Skip(1).Select(s => s.spriteName)); }

    [Fact]
    public void MapShowsThirtyGatesLockedAboveTheReachedOneAndAValidStartSpendsPower()
    {
        // MAP_DATA is a list of gate,stars pairs: gate 1 has 3 stars, gate 2 has 1, and Range(3,
        // 28) adds gates 3 through 30 with 0. With gate 3 reached, gates 1–3 open and 4–30 stay
        // locked.
        Launch((GameSetting.CHALLENGE_GATE_ID, 3), (GameSetting.MAP_DATA, "1,3,2,1," + string.Concat(Enumerable.Range(3, 28).Select(i => i + ",0,"))));
        Run("click UI Root/UI_MAIN/btn_challenge");
        Assert.Equal(30, Engine.FindExisting(Gate.TrimEnd('/')).GetComponentsInChildren<MapItem>().Length);
        Assert.Equal("xingxing_1,xingxing_1,xingxing_1", Stars(Gate + "1"));
        Assert.Equal("xingxing_1,xingxing_0,xingxing_0", Stars(Gate + "2"));
        Assert.True(Find<UIButton>(Gate + "3").isEnabled);
        // A locked gate disables both its button and its collider, so a click cannot get through
        // either way.
        Assert.False(Find<UIButton>(Gate + "4").isEnabled || Find<BoxCollider>(Gate + "4").enabled);
        Assert.False(Find<UIButton>(Gate + "30").isEnabled);

        Run("click " + Gate + "2");
        Assert.True(Active(Info + "btn_challenge"));
        // For gate 2, with one star, the panel shows star_0 first and star_1 for the other two.
        Assert.Equal("star_0,star_1,star_1", string.Join(",", Enumerable.Range(1, 3).Select(i => Find<UISprite>(Info + "score/star/" + i).spriteName)));
        Assert.Equal("一星：使用1个护盾", Label(Info + "award/1/desc"));
        Assert.Equal("400", Label(Info + "award/2/award/gold/Label"));
        Assert.Equal("2", Label(Info + "award/2/award/diamond/Label"));
        // Only the first award is marked gained, matching the single star.
        Assert.True(Active(Info + "award/1/gain"));
        Assert.False(Active(Info + "award/2/gain"));

        Run("click " + Info + "btn_challenge");
        // A valid start spends one power (10 to 9) and fills the challenge record from gate 2's
        // data before the loading scene opens.
        Assert.Equal(9, GameSetting.s_iPowerNumber);
        Assert.Equal(1800f, GameSetting.s_fCountDown, 0);
        Assert.Equal(2, GameSetting.s_TaskChallengeRecord.TaskID);
        Assert.Equal(new[] { 1, 2, 3 }, GameSetting.s_TaskChallengeRecord.DataCounts);
        Assert.Equal(90, GameSetting.s_TaskChallengeRecord.TimeCount);
        Assert.Equal("Scene_1", GameInfo.ScenceName);
        Assert.Equal("SenceLoading", Engine.CurrentScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void EntryRulesRefuseWithATip()
    {
        // With gate 10 reached, gates 5, 8 and 10 can all be opened. Each has its own entry
        // condition that the fresh save fails.
        Launch((GameSetting.CHALLENGE_GATE_ID, 10));
        Run("click UI Root/UI_MAIN/btn_challenge");
        foreach (var rule in new[] { ("5", "请先选择酷酷龙再来挑战吧!"), ("8", "请选择技能都已满级的角色再来挑战吧!"), ("10", "成就全部达成才能挑战本关卡") })
        {
            Run("click " + Gate + rule.Item1, "click " + Info + "btn_challenge");
            Assert.Equal(rule.Item2, Label(Tip + "info"));
            Run("click " + Tip + "btn_sure", "click " + Info + "btn_back");
        }
        // Refused entries spend no power and never leave the menu scene.
        Assert.Equal(10, GameSetting.s_iPowerNumber);
        Assert.Equal("GUIScene", Engine.CurrentScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void AfterClearingTheDataTheMapStillOpens()
    {
        Launch((GameSetting.CHALLENGE_GATE_ID, 3));
        // Clearing data asks the app to quit. Relaunch then starts from a save that has lost its
        // map data.
        Run("click UI Root/UI_MAIN/btn_clear");
        Assert.True(Engine.QuitRequested);
        Relaunch();
        StartToMenu();
        Run("click UI Root/UI_MAIN/btn_challenge", "click " + Gate + "1");
        // The thirty gates are seeded again, with only gate 1 open.
        Assert.Equal(30, GameSetting.s_dicMapData.Count);
        Assert.True(Find<UIButton>(Gate + "1").isEnabled);
        Assert.False(Find<UIButton>(Gate + "2").isEnabled);
        Assert.True(Active(Info + "btn_challenge"));
        Assert.Empty(Engine.Errors);
    }
}
