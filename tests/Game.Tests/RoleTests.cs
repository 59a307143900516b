/*
 * Walks the role screen from the main menu. It browses the heroes and their skill prices, and
 * checks that showing the screen again leaves the scrolled strip where it is. It then maxes one
 * skill with gold, hits the gold offer when gold runs short, and tries a pay-only max-out. Finally
 * it unlocks one hero with diamonds and fails to unlock a pay-only hero. ClickHero picks a row by
 * the "#N" suffix for rows with the same name, and Stars counts the lit "xingxing_1" sprites under
 * a skill's level bar.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Job 9: the role screen (GUIRole, RoleData, SkillData).
public class RoleTests : MenuTest
{
    const string Role = "UI Root/UI_ROLE(Clone)/", Skills = Role + "skillbg/Panel/list/";

    static void ClickHero(int id) { Run("click " + Role + "head/list/UI_ROLE_ITEM(Clone)#" + id); }
    static int Stars(int skill) { return Find<Transform>(Skills + skill + "/skilllevel").GetComponentsInChildren<UISprite>().Count(s => s.spriteName == "xingxing_1"); }

    [Fact]
    public void RoleScreenBrowsesHeroesUnlocksForDiamondsAndUpgradesSkillsToMax()
    {
        // The 16000 gold covers the 15500 spent on the five upgrades and leaves 500; the 350
        // diamonds less the 300 for hero 2 leave 50.
        Launch(16000, 350);
        Run("click " + Main + "roleproperty/btn_changerole");
        Assert.Contains("  UI_ROLE_ITEM(Clone)#3\n    head [role_3]", Run("show " + Role + "head/list"));   // same-named rows: "#N" in a path
        Assert.Equal(new[] { "role_1", "role_2", "role_3", "role_4", "role_5" },
            Enumerable.Range(1, 5).Select(id => Find<Transform>(Role + "head/list").GetChild(id - 1).Find("head").GetComponent<UISprite>().spriteName));
        Assert.Equal(new[] { "500", "500", "500", "1000" }, new[] { 101, 102, 103, 104 }.Select(s => Label(Skills + s + "/price")));
        Transform strip = Find<Transform>(Role + "head");
        float x = strip.localPosition.x;
        (GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE) as GUIRole).Show();       // shown again on the same screen: the strip stays put
        Assert.Equal(x, strip.localPosition.x);
        // The panel's clip offset is the negative of the strip's position, so the visible part
        // stays aligned after the repeated Show.
        Assert.Equal(-x, strip.GetComponent<UIPanel>().clipOffset.x);

        // Shield skill of hero 1 from level 0 to its max 5: 500+1000+2000+4000+8000 gold.
        for (int i = 0; i < 5; i++) Run("click " + Skills + "101/btn_upgrade");
        Assert.Equal(5, Stars(101));
        Assert.Equal("10", Label(Skills + "101/detail"));
        Assert.Equal("yimanji", Find<UISprite>(Skills + "101/btn_upgrade/Sprite").spriteName);
        Assert.Equal("500", Label("UI Root/UI_TOP/gold/num"));
        // At max level the click must show the tip and take no gold; the later check of 500 gold
        // covers this.
        Run("click " + Skills + "101/btn_upgrade");                     // at max: a tip, no gold taken
        Assert.Equal("该技能已满级!", Label(Tip + "info"));
        Run("click " + Tip + "btn_sure", "click " + Skills + "104/btn_upgrade");   // 1000 > 500 gold: the gold offer
        Assert.Equal("jinbilibao", Find<UISprite>("UI Root/UI_OVERFLOWGIFT/type").spriteName);
        Assert.Equal(0, Stars(104));
        Assert.Equal(500, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Run("click UI Root/UI_OVERFLOWGIFT/btn_back", "click " + Role + "skillbg/btn_skill");   // max-out by pay
        AssertPayFailedAndClose();
        Assert.Equal(0, Stars(102));

        ClickHero(2);                                                    // 300 diamonds
        Assert.Equal("role_name_2", Find<UISprite>(Role + "skillbg/spr_name").spriteName);
        Assert.Equal("300", Label(Role + "lock/cost"));
        // The newly selected hero's skills start at zero stars.
        Assert.Equal(0, Stars(101));
        Run("click " + Role + "btn_unlock");
        Assert.Equal("50", Label("UI Root/UI_TOP/diamond/num"));
        // After the unlock, the selection saved is hero 2, form 0.
        Assert.Equal("2,0", PlayerPrefs.GetString(GameSetting.HERO_SELECT));
        Assert.Contains("2,0,0,0,0,0,1,0,", PlayerPrefs.GetString(GameSetting.HERO_PROPERTY));
        Run("click UI Root/UI_PURCHASE/btn_sure");
        Assert.True(Active(Role + "btn_unlock"));

        ClickHero(3);                                                    // 10.00 by pay: unpaid, stays locked
        Run("click " + Role + "btn_unlock");
        AssertPayFailedAndClose();
        // Hero 3 stays locked and the selection is unchanged. Hero 1's saved entry still holds 5
        // in its first skill field from the earlier max-out.
        Assert.False(GameSetting.GetHeroProperty(new[] { 3, 0 }).Unlock);
        Assert.Equal("2,0", PlayerPrefs.GetString(GameSetting.HERO_SELECT));
        Assert.Contains("1,0,5,0,0,0,1,0,", PlayerPrefs.GetString(GameSetting.HERO_PROPERTY));
        Assert.Empty(Engine.Errors);
    }
}
