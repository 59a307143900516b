/*
 * Checks that table text loads into the table managers. The shipped tables all load through one
 * LoadSetting call, and the test samples values from each. A hero row with trailing separators
 * must not spill into the next row. Malformed rows are dropped with an error, which is logged, or
 * shown in the tips dialog for the hero table once the menu is up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Job 5: the nine shipped tables load through GameSetting.LoadSetting into their managers.
public class TablesTests : GameTest
{
    [Fact]
    public void ShippedTablesLoadIntoTheirManagers()
    {
        GameSetting.LoadSetting();

        var heroes = HeroTableManager.GetInstance().GetHeroTableList();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, heroes.Select(h => h.ID));
        Assert.Equal(new[] { "跑跑", "酷酷龙", "肥仔成", "凯蒂公主", "魔术师" }, heroes.Select(h => h.Name));
        // heroes[1] is the hero with ID 2. Its pipe-separated fields become arrays, and its skill
        // fields become dictionaries keyed by skill id.
        Assert.Equal(new[] { 20, 21, 22 }, heroes[1].arrTypeID);
        Assert.Equal(new[] { 300, 300, 500 }, heroes[1].Price);
        Assert.Equal(new[] { 101, 102, 103, 104 }, heroes[1].SkillData.Keys);
        Assert.Equal(new[] { 8, 9, 10, 11, 12, 13 }, heroes[1].SkillData[102]);
        Assert.Equal(new[] { 5, 5, 5, 5 }, heroes[1].SkillMaxLevel);
        Assert.Equal(new[] { 1000, 2000, 4000, 8000, 16000 }, heroes[1].SkillCost[104]);
        Assert.Equal(new[] { 30, 30, 30, 30 }, heroes[1].MaxLevelCost);
        Assert.Equal(new[] { 0, 30, 50, 80, 100 }, heroes.Select(h => h.CollectNum));

        var tasks = TaskTableManager.GetInstance().GetTaskList();
        // id * 10 + type packs each pair into one number, so id 3 with type 2 is 32. The list must
        // run 11, 12, 13, 21 and onward, ordered by id and then type, which makes tasks[1] the
        // task with id 1 and type 2.
        Assert.Equal(from id in Enumerable.Range(1, 9) from type in Enumerable.Range(1, 3) select id * 10 + type, tasks.Select(t => t.ID * 10 + t.TypeID));
        Assert.Equal("跑5局", tasks[1].Desc);
        Assert.Equal(5, tasks[1].AimNumber);

        var gates = MapAwardTableManager.GetInstance().GetMapAwardList();
        Assert.Equal(Enumerable.Range(1, 30), gates.Select(g => g.ID));
        Assert.Equal(new[] { 100, 150, 200 }, gates[0].Aim);
        Assert.Equal(new[] { 3000, 6000, 9000, 4, 5, 6 }, gates[29].AwardNumber);
        Assert.Equal("三星：跑到50000米", gates[29].Desc[2]);
        Assert.Equal(780, gates[29].Time);

        var achieve = AchieveTableManager.GetInstance().GetAchieveList();
        Assert.Equal(Enumerable.Range(1, 24), achieve.Select(a => a.ID));
        // Index 6 holds the achievement with ID 7.
        Assert.Equal(new object[] { "最高分达到10000", 10000, 2, 1000 }, new object[] { achieve[6].DESC, achieve[6].AimNumber, achieve[6].RewardType, achieve[6].RewardNumber });

        // The gift table holds three of the four prop ids, and 10003 is not among them.
        Assert.Equal(new[] { 10001, 10002, 10004 }, GiftTableManager.GetInstance().GetGiftList().Select(g => g.ID));
        Assert.Equal(8, TipsTableManager.GetInstance().GetTipsList().Count);
        Assert.Equal("左右滑动屏幕可以换道", TipsTableManager.GetInstance().GetTipsList()[0].Info);
        Assert.Contains("admin", PlayerNameSensitiveWordTableManager.GetInstance().GetAll().Select(w => w.SensitiveWord));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void HeroRowWithTrailingSeparatorsLeavesTheNextRowIntact()
    {
        HeroTableManager.GetInstance().LoadText("ID,TypeID,Name,Desc,Price,PriceType,SkillData,SkillCost,MaxLevelCost,CollectNum\n" +
            "1,10|11|12|,a,d,0|200|,1|1|1|,101|5|6;,500|1000;,30|30|,0\n2,20|21|22,b,d,300|300|500,1|1|1,101|5|6,500|1000,30|30|30|30,30\n");
        var heroes = HeroTableManager.GetInstance().GetHeroTableList();
        Assert.Equal(new[] { "a", "b" }, heroes.Select(h => h.Name));
        // The trailing | in 0|200| adds a third entry, which is read as 0.
        Assert.Equal(new[] { 0, 200, 0 }, heroes[0].Price);
        // The trailing ; leaves the costs 500 and 1000 under skill 101 unchanged.
        Assert.Equal(new[] { 500, 1000 }, heroes[0].SkillCost[101]);
        // The last field of each row still parses, which shows the second row was not swallowed by
        // the first.
        Assert.Equal(new[] { 0, 30 }, heroes.Select(h => h.CollectNum));
    }

    [Fact]
    public void MalformedTableTextIsCaughtAndReported()
    {
        // The non-numeric AimNumber in row 2 logs one error and drops that row, while row 1 is
        // kept.
        AchieveTableManager.GetInstance().LoadText("ID,Desc,AimNumber,RewardType,RewardNumber\n1,a,100,2,1000\n2,b,lots,2,5000\n");
        Assert.Equal(new[] { "Error: 成就配置表读取错误" }, Engine.Errors);
        Assert.Equal(new[] { 1 }, AchieveTableManager.GetInstance().GetAchieveList().Select(a => a.ID));

        // Row 2 has no AimNumber field, and the text uses CRLF line ends.
        TaskTableManager.GetInstance().LoadText("ID,TypeID,Desc,AimNumber\r\n1,1,a,3\r\n2,1,b\r\n");
        Assert.Equal("Error: 任务配置表读取错误", Engine.Errors.Last());

        // The hero and gift tables report through the tips dialog, once it is up.
        StartToMenu();
        // A non-numeric ID makes the hero table report its error through the tips dialog.
        HeroTableManager.GetInstance().LoadText("ID,TypeID,Name\nx,1|2|3,a\n");
        Assert.Equal("角色信息配置表错误", Find<UILabel>("UI Root/UI_TIPS/tips_info/info").text);
        Assert.True(Engine.FindExisting("UI Root/UI_TIPS").activeSelf);
    }
}
