using UnityEngine;
using Xunit;

// Job 17: the UI tutorial on the first launch and after the first run.
public class GuideTests : Menu2Test
{
    const string G = "UI Root/UI_UIGuide/";

    [Fact]
    public void FirstLaunchWalksTheStartButtonAndAfterTheFirstRunTheUpgradeAndTheShop()
    {
        StartToMenu();
        Assert.Equal("先来跑一局!", Label(G + "FingerSpr/Lab"));
        Assert.False(Active("UI Root/UI_MAIN/btn_start"));
        Run("click UI Root/UI_MAIN/btn_start");                                // the hidden real button does nothing
        Assert.Equal("GUIScene", Engine.CurrentScene);
        Run("click " + G + "New_btn_start");
        Assert.Equal("SenceLoading", Engine.CurrentScene);
        Assert.Equal("Scene_1", GameInfo.ScenceName);

        // What the run saves when its tutorial ends (CACTORManager): the game guide is done, the UI guide is not.
        GameSetting.s_bNewGuide = false;
        GameSetting.SaveNewGuide();
        Relaunch();
        StartToMenu();
        Assert.Equal("恭喜你完成跑酷:金币+25000", Label(G + "Lab"));
        Run("click UI Root/UI_MAIN/btn_start", "frames 60");                     // not wired until the guide ends
        Assert.Equal("GUIScene", Engine.CurrentScene);
        Assert.Equal(25000, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Run("click " + G + "GrayBgSpr", "frames 20", "click " + G + "GrayBgSpr", "click " + G + "GrayBgSpr");
        Assert.Equal("点击角色选择按钮", Label(G + "FingerSpr/Lab"));
        Run("click " + G + "btn_changerole(Clone)", "frames 20");
        Assert.Equal("金币升级", Label(G + "FingerSpr/Lab"));
        Run("click " + G + "102(Clone)/btn_upgrade");                             // magnet skill +1 for 5000
        Assert.Equal(1, GameSetting.GetHeroProperty(new[] { 1, 0 }).MagnetLevel);
        Assert.StartsWith("1,0,0,1,", PlayerPrefs.GetString(GameSetting.HERO_PROPERTY));   // saved, as GUIRole saves it
        Assert.Equal(20000, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Run("click " + G + "GrayBgSpr", "click " + G + "btn_back(Clone)", "frames 20", "click " + G + "GrayBgSpr");
        Assert.Equal("开启商城界面", Label(G + "FingerSpr/Lab"));
        Run("click " + G + "btn_shop(Clone)", "frames 20", "click " + G + "10002(Clone)/btn_buy");   // a shield for 20000
        Assert.Equal("10001,0,10002,1,10003,0,10004,0,", PlayerPrefs.GetString(GameSetting.PROPERTY_INFO));
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Run("click " + G + "GrayBgSpr", "click " + G + "btn_back(Clone)", "frames 20");
        Assert.Equal("好了,我只能帮你到这里了!", Label(G + "Lab"));
        Run("click " + G + "GrayBgSpr");
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.NEW_UIGUIDE));
        Assert.Empty(Engine.Errors);
        Run("click UI Root/UI_MAIN/btn_start");                                 // now the start button starts a run
        Assert.Equal("SenceLoading", Engine.CurrentScene);
        Assert.Equal(9, GameSetting.s_iPowerNumber);
    }

    [Fact]
    public void QuittingAfterTheCoinGrantDoesNotGrantItAgain()
    {
        PlayerPrefs.SetInt(GameSetting.NEW_GUIDE, 0);                            // the first run is over, the UI guide is not
        StartToMenu();
        Run("frames 60");
        Assert.Equal(25000, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Relaunch();                                                             // quit before the walkthrough ends
        StartToMenu();
        Run("frames 60");
        Assert.Equal(25000, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Assert.Empty(Engine.Errors);
    }
}
