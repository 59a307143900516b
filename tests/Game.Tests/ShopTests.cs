/*
 * Drives the shop screen by clicking paths in its hierarchy. It checks the treasure and props
 * tabs, buying props with gold and diamonds, and the overflow panel that opens when gold runs
 * short. It also checks a treasure purchase whose billing fails, and that the counts and balances
 * come back after a relaunch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Job 8: the shop (GUIShop, ShopItem, PropertyItem).
public class ShopTests : MenuTest
{
    /// <summary>
    /// Every shop path below is built on this prefix, so a change to the shop hierarchy only needs
    /// this string changed.
    /// </summary>
    const string Shop = "UI Root/UI_SHOP(Clone)/shop/";

    /// <summary>
    /// Returns the list's children in sibling order, so the name comparison below also checks the
    /// order the rows are shown in.
    /// </summary>
    static Transform[] Rows(string list)
    {
        Transform t = Find<Transform>(Shop + list);
        return Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
    }

    [Fact]
    public void ShopTabsAndBuyingPropsForGoldAndDiamonds()
    {
        Launch(25000, 110);
        Run("click " + Main + "btn_shop");
        // Opens on the treasure tab: the seven treasure rows, the props list hidden.
        Assert.True(Active(Shop + "list"));
        Assert.False(Active(Shop + "list_1"));
        // The filter counts only children that carry a ShopItem, so any other child under the list
        // is left out of the seven.
        Assert.Equal(7, Rows("list").Count(r => r.GetComponent<ShopItem>() != null));
        Run("click " + Shop + "btn_prop");
        Assert.False(Active(Shop + "list"));
        Assert.Equal(new[] { "10001", "10002", "10004", "10003" }, Rows("list_1").Select(r => r.name));

        Run("click " + Shop + "list_1/10001/btn_buy");                  // magnet: 10000 gold
        Run("click " + Shop + "list_1/10003/btn_buy");                  // green mushroom: 100 diamonds
        Assert.Equal("1", Label(Shop + "list_1/10001/spr_head/lab_num"));
        Assert.Equal("1", Label(Shop + "list_1/10003/spr_head/lab_num"));
        // The labels show 25000 − 10000 = 15000 gold and 110 − 100 = 10 diamonds, which are the
        // launch balances less the two prices.
        Assert.Equal("15000", Label("UI Root/UI_TOP/gold/num"));
        Assert.Equal("10", Label("UI Root/UI_TOP/diamond/num"));
        (GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_SHOP) as GUIShop).UpdatePropertyList();   // refilled in place
        // Refilling the list must neither add rows nor reset the bought counts.
        Assert.Equal(4, Rows("list_1").Length);
        Assert.Equal("1", Label(Shop + "list_1/10003/spr_head/lab_num"));
        Run("click " + Shop + "list_1/10002/btn_buy");                  // shield: 20000 gold > 15000
        Assert.Equal("jinbilibao", Find<UISprite>("UI Root/UI_OVERFLOWGIFT/type").spriteName);
        Assert.True(Active("UI Root/UI_OVERFLOWGIFT"));
        Assert.Equal("0", Label(Shop + "list_1/10002/spr_head/lab_num"));
        Run("click UI Root/UI_OVERFLOWGIFT/btn_back");

        Run("click " + Shop + "btn_shop");                              // treasure: real money, via billing
        Assert.True(Active(Shop + "list"));
        Run("click " + Shop + "list/UI_SHOP_ITEM(Clone)#3/btn_buy");     // 150 diamonds for 6.00
        // The billing call fails here, so the diamond balance must stay at 10.
        AssertPayFailedAndClose();
        Assert.Equal(10, GameSetting.s_iDiamondNumber);
        Assert.Empty(Engine.Errors);

        Run("click " + Shop + "btn_back", "frames 30");
        Assert.True(Active(Main + "btn_start"));
        Relaunch();
        StartToMenu();
        Assert.Equal(15000, GameSetting.s_iGoldNumber);
        Assert.Equal(10, GameSetting.s_iDiamondNumber);
        // The ids are listed here in numeric order, which differs from the display order checked
        // earlier where 10004 comes before 10003.
        Assert.Equal(new[] { 1, 0, 1, 0 }, new[] { 10001, 10002, 10003, 10004 }.Select(id => GameSetting.s_dicPropertyInfo[id]));
    }
}
