/*
 * Drives the main menu, the top bar and the settings window through clicks, checking labels, saved
 * prefs and the game's statics. The MenuTest base saves a player whose tutorials are done, with
 * chosen currencies and power, and then walks from the title to the menu. Every paid offer tried
 * here is answered as unpaid, so each purchase path ends at the failure tip. Clearing data and
 * relaunching checks what the game seeds again, and a relaunch after the settings toggles checks
 * what was saved.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Menu tests start from saved settings where the tutorials are done (the prefs the game saves).</summary>
public abstract class MenuTest : GameTest
{
    protected const string Main = "UI Root/UI_MAIN/";

    /// <summary>Saves the given gold, diamonds and power (offline stamp = now, so no refill), then title -> menu.</summary>
    protected static void Launch(int gold, int diamonds, int power = 10, float countDown = 1000)
    {
        // Without both tutorial flags cleared, the UI guide would take over the menu and hide the
        // real start button.
        SaveTutorialsDone();
        PlayerPrefs.SetInt(GameSetting.GOLD_NUMBER, gold);
        PlayerPrefs.SetInt(GameSetting.DIAMOND_NUMBER, diamonds);
        PlayerPrefs.SetInt(GameSetting.POWER_NUMBER, power);
        // The countdown is the seconds left until the next power point. The top-bar test uses 5 s
        // to see one refill.
        PlayerPrefs.SetFloat(GameSetting.COUNT_DOWN, countDown);
        PlayerPrefs.SetString(GameSetting.UNDERLINE_TIME, Stamp(DateTime.Now));
        StartToMenu();
    }

    /// <summary>The billing stand-in answers unpaid: the failure tip shows; OK closes it.</summary>
    protected static void AssertPayFailedAndClose()
    {
        Assert.True(Active(Tip + "info"));
        Assert.Equal("支付失败", Label(Tip + "info"));
        Run("click " + Tip + "btn_sure");
        // A failed payment must leave the pay flag off.
        Assert.False(MainApp.s_bPay);
    }
}

// Jobs 6, 7, 10: main menu, top bar, settings menu.
public class MenuTests : MenuTest
{
    [Fact]
    public void MainMenuChoosesAndUnlocksSkinsAndStartsARun()
    {
        Launch(0, 250);
        // Unlocking costs 200 of the 250 diamonds, leaving 50, which is shown in the top bar and
        // saved. The hero property string records the unlocked skin.
        Run("click " + Main + "roleproperty/avatar/avatar_1");      // hero 1, skin 1: 200 diamonds
        Assert.Equal("200", Label(Main + "roleproperty/btn_unlock/price"));
        Run("click " + Main + "roleproperty/btn_unlock");
        Assert.Equal("50", Label("UI Root/UI_TOP/diamond/num"));
        Assert.Equal(50, PlayerPrefs.GetInt(GameSetting.DIAMOND_NUMBER));
        Assert.Contains("1,1,0,0,0,0,1,0,", PlayerPrefs.GetString(GameSetting.HERO_PROPERTY));
        Assert.True(Active("UI Root/UI_PURCHASE"));
        // Once the skin is unlocked, the same button chooses it, and HERO_SELECT saves it as
        // hero,skin.
        Run("click UI Root/UI_PURCHASE/btn_sure", "click " + Main + "roleproperty/btn_unlock");   // now choose it
        Assert.Equal("1,1", PlayerPrefs.GetString(GameSetting.HERO_SELECT));
        Assert.Equal("role_yixuanze", Find<UISprite>(Main + "roleproperty/btn_unlock/choose").spriteName);

        // Skin 2 costs 400 but only 50 diamonds are left, so the diamond gift opens instead and
        // nothing is charged.
        Run("click " + Main + "roleproperty/avatar/avatar_2", "click " + Main + "roleproperty/btn_unlock");   // 400 > 50
        Assert.True(Active("UI Root/UI_OVERFLOWGIFT"));
        Assert.Equal("zuanshilibao", Find<UISprite>("UI Root/UI_OVERFLOWGIFT/type").spriteName);
        Assert.Equal(50, GameSetting.s_iDiamondNumber);
        // Skin 2 is still the one shown, so the start is refused and power stays at 10.
        Run("click UI Root/UI_OVERFLOWGIFT/btn_back", "click " + Main + "btn_start");   // a locked skin can't run
        Assert.Equal("请先解锁该造型!", Label(Tip + "info"));
        Assert.Equal(10, GameSetting.s_iPowerNumber);
        Run("click " + Tip + "btn_sure", "click " + Main + "roleproperty/avatar/avatar_1");
        Assert.Empty(Engine.Errors);

        Run("click " + Main + "btn_start");
        // Starting a run spends one power. After 150 frames, loading has switched to the run
        // scene.
        Assert.Equal(9, GameSetting.s_iPowerNumber);
        Assert.Equal("Scene_1", GameInfo.ScenceName);
        Run("frames 150");
        Assert.Equal("Scene_1", Engine.CurrentScene);
    }

    [Fact]
    public void PaidOffersAnswerUnpaidAndClearDataResets()
    {
        // Power 0 makes the start button open the power gift instead of a run.
        Launch(300, 20, power: 0);
        Run("click " + Main + "gift/1", "click UI Root/UI_NEWPLAYERGIFT/btn_buy");
        AssertPayFailedAndClose();
        Run("click UI Root/UI_NEWPLAYERGIFT/btn_close", "click " + Main + "gift/2", "click UI Root/UI_RUNGIFT/btn_buy");
        AssertPayFailedAndClose();
        Run("click UI Root/UI_RUNGIFT/btn_close", "click " + Main + "btn_start");   // no power: the power gift
        Assert.True(Active("UI Root/UI_POWERGIFT"));
        Run("click UI Root/UI_POWERGIFT/btn_buy");
        AssertPayFailedAndClose();
        // After three failed payments, gold, power, the gift flag and every item count are
        // unchanged.
        Assert.Equal(300, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Assert.Equal(0, GameSetting.s_iPowerNumber);
        Assert.False(GameSetting.s_bBuyNewPlayerGift);
        Assert.All(GameSetting.s_dicPropertyInfo.Values, n => Assert.Equal(0, n));
        Assert.Equal("GUIScene", Engine.CurrentScene);
        Assert.Empty(Engine.Errors);

        Run("click UI Root/UI_POWERGIFT/btn_back", "click " + Main + "btn_clear");
        Assert.True(Engine.QuitRequested);
        Relaunch();
        StartToMenu();
        Assert.Equal("0", Label("UI Root/UI_TOP/gold/num"));
        Assert.Equal("0", Label("UI Root/UI_TOP/diamond/num"));
        Assert.Equal("10", Label("UI Root/UI_TOP/power/num"));
        // After clear and relaunch, the top bar shows the fresh-save values and the UI guide flag
        // is on again.
        Assert.Equal(Enumerable.Range(1, 30).ToDictionary(i => i, i => 0), GameSetting.s_dicMapData);   // the maps seeded again
        Assert.True(GameSetting.s_bUINewGuide);
    }

    [Fact]
    public void TopBarShowsCurrenciesAndTheRegenTimerAndOpensOffers()
    {
        // Power 9 with a 5 s countdown: the timer runs, and one refill brings power to the cap of
        // 10.
        Launch(1234, 56, power: 9, countDown: 5);
        const string Top = "UI Root/UI_TOP/";
        Assert.Equal("1234", Label(Top + "gold/num"));
        Assert.Equal("56", Label(Top + "diamond/num"));
        Assert.Equal("9", Label(Top + "power/num"));
        string time = Label(Top + "power/time");
        // A 5 s countdown can only show 0:00 to 0:04 on the first menu frame.
        Assert.Matches("^0:0[0-4]$", time);
        Run("frames 60");
        Assert.NotEqual(time, Label(Top + "power/time"));
        Run("click " + Top + "power");                                  // below the cap: the power gift
        Assert.True(Active("UI Root/UI_POWERGIFT"));
        // With 0.02 s frames, 250 frames are 5 s, which ends the countdown. At the cap, the timer
        // label is hidden.
        Run("click UI Root/UI_POWERGIFT/btn_back", "frames 250");       // the countdown ends: +1, the cap
        Assert.Equal("10", Label(Top + "power/num"));
        Assert.False(Active(Top + "power/time"));
        Run("click " + Top + "power");                                  // full: a tip only
        Assert.Equal("体力已满,快去跑一局吧!", Label(Tip + "info"));
        Assert.False(Active("UI Root/UI_POWERGIFT"));
        Run("click " + Tip + "btn_sure", "click " + Top + "gold");
        Assert.Equal("jinbilibao", Find<UISprite>("UI Root/UI_OVERFLOWGIFT/type").spriteName);
        Run("click UI Root/UI_OVERFLOWGIFT/btn_back", "click " + Top + "diamond");
        Assert.Equal("zuanshilibao", Find<UISprite>("UI Root/UI_OVERFLOWGIFT/type").spriteName);
        Run("click UI Root/UI_OVERFLOWGIFT/btn_buy");
        AssertPayFailedAndClose();
        Assert.Equal("56", Label(Top + "diamond/num"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SettingsMenuTogglesMusicAndSoundSavedAndSentToSoundManager()
    {
        Launch(0, 0);
        const string Win = "UI Root/UI_MENU(Clone)/window/";
        // The menu music is the fourth AudioSource on the UI camera and the run music is
        // SoundManager's first, so each toggle can be checked on both.
        AudioSource menuMusic = Find<Camera>("UI Root/Camera").GetComponents<AudioSource>()[3];
        AudioSource runMusic = Find<SoundManager>("SoundManager").GetComponents<AudioSource>()[0];
        Run("click " + Main + "btn_menu");
        Assert.Equal("btn_kaiqi", Find<UISprite>(Win + "music/btn").spriteName);
        Run("click " + Win + "music/btn", "click " + Win + "voice/btn");
        Assert.Equal("btn_guanbi", Find<UISprite>(Win + "music/btn").spriteName);
        Assert.Equal("btn_guanbi", Find<UISprite>(Win + "voice/btn").spriteName);
        // Both switches save 0 when off. A relaunch reads these back.
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.MUSIC_SET));
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.VOICE_SET));
        Assert.False(menuMusic.isPlaying);
        Run("click " + Win + "music/btn");                               // music on again: SoundManager starts its track
        Assert.True(runMusic.isPlaying);
        Assert.True(menuMusic.isPlaying);
        Run("click " + Win + "btn_back", "frames 30");
        Assert.True(Active(Main + "btn_start"));
        Relaunch();
        StartToMenu();
        Run("click " + Main + "btn_menu");
        // Music was turned back on before leaving and voice was not, so the saved settings reopen
        // as music on and voice off.
        Assert.Equal("btn_kaiqi", Find<UISprite>(Win + "music/btn").spriteName);
        Assert.Equal("btn_guanbi", Find<UISprite>(Win + "voice/btn").spriteName);
        Assert.Empty(Engine.Errors);
    }
}
