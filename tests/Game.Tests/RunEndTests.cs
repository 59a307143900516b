extern alias gameserver;
using System.Diagnostics;
using System.Linq;
using gameserver::GameServer;
using UnityEngine;
using Xunit;

/// <summary>End of a run: boss, death, results, pause, sound. Deaths come from a hazard hit delivered through the front
/// collider, as the physics engine would.</summary>
public abstract class RunEndTest : RunTest
{
    protected const string Conti = "UI Root/UI_CONTI_SELECT(Clone)/heroshow/", Relive = "UI_RELIVE(Clone)/window/",
        Reward = "UI Root/UI_REWARD(Clone)/window/";

    /// <summary>The hero list a first launch seeds (heroes 1-5, forms 0-2), with hero 1 and the given heroes unlocked.</summary>
    protected static void Heroes(params int[] unlocked)
    {
        PlayerPrefs.SetString(GameSetting.HERO_PROPERTY, string.Concat(Enumerable.Range(0, 15).Select(i => (i / 3 + 1) + "," + i % 3
            + ",0,0,0,0," + (i % 3 == 0 && (i == 0 || unlocked.Contains(i / 3 + 1)) ? 1 : 0) + ",0,")));
    }

    /// <summary>Runs into a hazard and waits until the death screens come (3 s).</summary>
    protected static void Die() { Run("collide PlayerFrontCollider Untagged tree", "frames 160"); }

    protected static string Music()
    {
        AudioSource a = Engine.FindExisting("SoundManager").GetComponents<AudioSource>()[0];
        return a.isPlaying ? a.clip.name : "";
    }
}

// Job 26: the boss.
public class BossTests : RunEndTest
{
    /// <summary>Frames until the track's boss warning; the boss comes at the theme after 40 pieces, so the piece count is
    /// set there as the track builder counts it.</summary>
    static void ToBossWarning()
    {
        Find<MapPrefabsData>("MapContian").CurbossNum = 40;
        for (int i = 0; i < 8000 && Engine.FindExisting(C + "BossWaringInfo(Clone)") == null; i++) Engine.Frame();
        Assert.NotNull(Engine.FindExisting(C + "BossWaringInfo(Clone)"));
    }

    static GameObject[] Thrown() { return Engine.Roots.Where(g => g.name.StartsWith("Item") && g.transform.Find("Tips").gameObject.activeSelf).ToArray(); }

    /// <summary>The player runs into a thrown item's bat zone: the item flies back at the boss.</summary>
    static void BatBack(GameObject item)
    {
        Engine.FindExisting("PlayerFrontCollider").SendMessage("OnCollisionEnter", new Collision(item.transform.Find("Collider3").gameObject.AddComponent<BoxCollider>()));
        Engine.Frame();
    }

    [Fact]
    public void BossComesThrowsWavesAndFallsToSevenHitsForScoreTaskAndShard()
    {
        Save(tasks: "4,1,8,1,9,1,");                        // today's tasks include beating the boss once
        Heroes(3, 4, 5);                                   // hero 2 still locked: its shard can drop
        LoadRun(300);
        ToBossWarning();
        Assert.Equal("1000", Label("UI Root/DIS_INFO/Label"));   // the distance banners on the way
        Assert.Equal("SOUND_BOSS", Music());
        Assert.False(Active(C + "ItemObjs"));
        Run("frames 130");
        Assert.True(Active(C + "BossAttackInfo(Clone)"));
        Run("frames 300");                                 // entry: it flies in ahead of the player and laughs
        Transform boss = Engine.FindExisting("Enemy").transform;
        Assert.InRange(boss.position.x - Player.transform.position.x, 200, 260);
        Assert.Equal(1.3f, boss.localScale.x, 3);
        for (int i = 0; i < 200 && Thrown().Length == 0; i++) Engine.Frame();
        Assert.Equal(6, Thrown().Length);                   // a wave: six items in three rows
        int hits = 0;
        string kinds = "";
        for (int i = 0; i < 400 && hits < 7; i++)
        {
            Engine.Frame();
            GameObject item = Thrown().FirstOrDefault();
            if (item == null) continue;
            BatBack(item);
            kinds += item.name[4];
            hits++;
        }
        Assert.Equal(7, hits);
        Assert.True(kinds.Distinct().Count() > 1);
        Assert.Equal("SOUND_BG", Music());
        BatBack(Thrown()[0]);                               // more hits than the fight needs count for nothing
        BatBack(Thrown()[0]);
        UnityEngine.Random.seed = 0;                       // the shard is a coin toss: the draws from here on are fixed
        Run("frames 150");
        Assert.Equal(5000, Actor.killBossScore);
        Assert.True(Active(C + "ItemObjs"));
        Assert.Empty(Thrown());
        Assert.Equal(1, PlayerPrefs.GetInt(GameSetting.TASK_BOSS));
        Assert.Equal("已完成任务: 击败BOSS1次", Label("UI Root/TASKTIPS/desc"));
        Assert.Equal("酷酷龙碎片+1", Label(C + "UI_GAME_BossRewordItem(Clone)/Label"));
        Assert.Equal(1, GameSetting.GetHeroProperty(new[] { 2, 0 }).CollectNum);
        Assert.Contains("2,0,0,0,0,0,0,1,", PlayerPrefs.GetString(GameSetting.HERO_PROPERTY));
        Run("frames 10");
        Assert.Equal(((Actor.disNumber + Actor.coinNumber) * 10 + 5000).ToString(), Label(C + "MeterLab"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void UnbeatenBossLeavesAfter120sAndDoesNotComeBackForADeath()
    {
        Save();
        LoadRun(300);
        ToBossWarning();
        Run("frames 700");
        Assert.NotEmpty(Thrown());
        Run("frames 5700");                                // 120 s of waves
        Assert.Equal("SOUND_BOSS", Music());
        Assert.NotEmpty(Thrown());
        Run("frames 90");                                  // it leaves, and says so
        Assert.Equal("SOUND_BG", Music());
        Assert.Equal(0.01f, Engine.FindExisting("Enemy").transform.localScale.x, 3);
        Assert.True(Active(C + "BossHH(Clone)"));
        Assert.True(Active(C + "ItemObjs"));
        Assert.Empty(Thrown());
        Assert.Equal(0, Actor.killBossScore);
        Vector3 enemy = Engine.FindExisting("Enemy").transform.position;
        Die();                                             // the boss that ran away does not come to pick the player up
        Assert.Equal(enemy, Engine.FindExisting("Enemy").transform.position);
        Assert.Empty(Engine.Errors);
    }
}

// Job 27: death, the continue-with-another-hero screen, relive.
public class DeathTests : RunEndTest
{
    static string[] Offered() { return Engine.FindExisting(Conti + "herolist").GetComponentsInChildren<UISprite>().Select(s => s.spriteName).ToArray(); }

    [Fact]
    public void DeathOffersAnotherHeroThenTheReliveOnceFreeThenPaidAndUnpaidEndsTheRun()
    {
        Save(props: new[] { 0, 0, 2, 0 });                 // two free-relive crystals (10003)
        Heroes(3, 4);
        LoadRun(300);
        float x = Player.transform.position.x;
        Die();
        Run("swipe left");                                 // a dead runner does not steer
        Assert.Equal(x, Player.transform.position.x, 0);  // the run stopped where the hazard was
        Assert.Equal(0f, Player.transform.position.z);
        Assert.True(Game.isGamePaused());
        Assert.Equal(new[] { "3_1", "4_1" }, Offered());
        Assert.True(Engine.FindExisting("UI Root/UI_CONTI_SELECT(Clone)/HELPER_INFO").transform.localPosition.x > -650);   // its help banner slides in
        Assert.InRange(int.Parse(Label(Conti + "count3")), 1, 7);   // 8 s to choose, counting down
        Run("click " + Conti + "btn_back", "frames 50");   // no: the relive screen, free with a crystal
        Assert.True(Active(Relive + "bt_Itemrelive"));
        Assert.False(Active(Relive + "bt_relive"));
        Assert.Equal("1", Label(Relive + "count3"));
        Run("click " + Relive + "bt_Itemrelive", "frames 100");
        Assert.Equal(1, GameSetting.s_dicPropertyInfo[10003]);
        Assert.Contains("10003,1,", PlayerPrefs.GetString(GameSetting.PROPERTY_INFO));
        Assert.Null(Engine.FindExisting("UI_RELIVE(Clone)"));
        Assert.False(Game.isGamePaused());
        Assert.True(Player.transform.position.x > x + 50);

        Run("frames 300");                                 // past the 5 s of safety after a relive
        Die();
        Run("click " + Conti + "herolist/UI_HERO_CONTIITEM(Clone)", "frames 100");   // go on as hero 3
        Assert.Null(Engine.FindExisting("UI Root/UI_CONTI_SELECT(Clone)"));
        Assert.Equal(3, Find<ControllerScript>("Player").playerType);
        Assert.False(Game.isGamePaused());
        x = Player.transform.position.x;
        Run("frames 50");
        Assert.True(Player.transform.position.x > x + 50);

        Run("frames 250");
        Die();
        Assert.Equal(new[] { "4_1" }, Offered());          // hero 3 is taken
        Run("click " + Conti + "btn_back");
        Assert.False(Active(Relive + "bt_Itemrelive"));    // the free relive is once a run, crystal or not
        Run("click " + Relive + "bt_relive", "frames 5");
        Assert.Single(Engine.Log, l => l == "AndroidJavaObject.Call Pay(014)");
        Assert.True(Active(Relive + "count3"));
        Run("frames 300");                                 // unpaid: the countdown runs out and the run ends
        Assert.Null(Engine.FindExisting("UI_RELIVE(Clone)"));
        Assert.True(Active("UI Root/UI_HIGHSCORE(Clone)"));
        Assert.Equal(1, GameSetting.s_dicPropertyInfo[10003]);
        Assert.Empty(Engine.Errors);
    }
}

// Job 28: results.
public class ResultTests : RunEndTest
{
    /// <summary>Dies and turns down both offers: the run ends.</summary>
    static void EndRun() { Die(); Run("click " + Conti + "btn_back", "click " + Relive + "bt_close", "frames 2"); }

    [Fact]
    public void NewBestShowsTheHighScoreThenTheRewardSavesItGivesGoldAndExperience()
    {
        Save(gold: 50);
        PlayerPrefs.SetInt(GameSetting.MAX_SCORE, 100);
        PlayerPrefs.SetInt(GameSetting.ROLE_LEVEL, 1);
        PlayerPrefs.SetInt(GameSetting.ROLE_EXP, 1980);
        LoadRun(300);
        Run("collide PlayerFrontCollider coin c1", "collide PlayerFrontCollider coin c2", "collide PlayerFrontCollider coin c3", "frames 2");
        EndRun();
        int dis = Actor.disNumber, score = (dis + 3) * 10;
        Assert.Equal(53, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Assert.Equal(2, PlayerPrefs.GetInt(GameSetting.ROLE_LEVEL));                 // 2000 experience a level
        Assert.Equal(1980 + dis - 2000, PlayerPrefs.GetInt(GameSetting.ROLE_EXP));
        Assert.Equal(score.ToString(), Label("UI Root/UI_HIGHSCORE(Clone)/window/title/Label"));
        Run("click UI Root/UI_HIGHSCORE(Clone)/window/btn_back", "frames 150");
        Assert.Null(Engine.FindExisting("UI Root/UI_HIGHSCORE(Clone)"));
        Assert.Equal(score.ToString(), Label(Reward + "lab_dis/num"));
        Assert.Equal("3", Label(Reward + "lab_gold/num"));
        Assert.Equal(score.ToString(), Label(Reward + "bg2/Label"));                 // counted up from the old best
        Assert.Equal(score, PlayerPrefs.GetInt(GameSetting.MAX_SCORE));
        Assert.Empty(Engine.Errors);
        var server = new GameServerStandIn();
        server.Start();
        try
        {
            HTTP.url = "http://127.0.0.1:" + server.HttpPort + "/index.php?r=pay/pay";
            Run("click " + Reward + "btn_double", "frames 5");                      // double gold by pay: unpaid
            Assert.Contains("AndroidJavaObject.Call Pay(003)", Engine.Log);
            Assert.False(GameSetting.s_bDoubleGold || PlayerPrefs.HasKey(GameSetting.DOUBLE_GOLD));
            Assert.True(Active(Reward + "btn_double"));
            Assert.Empty(Engine.Errors);
            AndroidJavaObject.AnswerPaidForTest(true);                              // paid: doubled and reported
            Run("click " + Reward + "btn_double", "frames 5");
            Assert.True(GameSetting.s_bDoubleGold && PlayerPrefs.HasKey(GameSetting.DOUBLE_GOLD));
            Assert.False(Active(Reward + "btn_double"));
            var sw = Stopwatch.StartNew();
            while (server.PayCounts.Count == 0 && sw.ElapsedMilliseconds < 5000) Run("frames 1");
            Assert.Equal("003", server.PayCounts.Single().Type);
            Assert.Empty(Engine.Errors);
        }
        finally { server.Stop(); }
        Run("click " + Reward + "btn_play", "frames 2");                            // play again
        Assert.Equal("Scene_1", Engine.CurrentScene);
        Assert.Equal(9, GameSetting.s_iPowerNumber);
        Assert.Equal(1800f, GameSetting.s_fCountDown, 0);
    }

    [Fact]
    public void BonusHeroesGiftBoxesFirstAndNoPowerToPlayAgain()
    {
        Save("4,1", levels: new[] { 0, 0, 0, 2 });        // coin hero, form 1: +10 % gold; score level 2: +10 % score
        PlayerPrefs.SetInt(GameSetting.MAX_SCORE, 1000000);
        PlayerPrefs.SetInt(GameSetting.POWER_NUMBER, 0);
        LoadRun(300);
        for (int i = 0; i < 10; i++) Run("collide PlayerFrontCollider coin c" + i);
        Run("collide PlayerFrontCollider Gift g1", "collide PlayerFrontCollider Gift g2", "frames 2");
        EndRun();
        int score = (int)((Actor.disNumber + 11) * 10 * 1.1f);
        Assert.Equal(11, GameSetting.s_iGoldNumber);
        Assert.Null(Engine.FindExisting("UI Root/UI_HIGHSCORE(Clone)"));           // not a new best
        Assert.Null(Engine.FindExisting("UI Root/UI_REWARD(Clone)"));
        for (int gift = 0; gift < 2; gift++)                                        // the two gift boxes open first
        {
            Run("frames 200");
            Assert.Contains(" x1", Label("UI Root/UI_GIFTBOX(Clone)/window/lab_num"));
            Run("click UI Root/UI_GIFTBOX(Clone)/window/btn");
        }
        Run("frames 100");
        Assert.Equal(score.ToString(), Label(Reward + "lab_dis/num"));
        Assert.Equal("11", Label(Reward + "lab_gold/num"));
        Assert.Equal("10%", Label(Reward + "lab_gold/add/Label"));
        Assert.Equal("10%", Label(Reward + "lab_dis/add/Label"));
        Assert.Equal(1000000, PlayerPrefs.GetInt(GameSetting.MAX_SCORE));
        Run("click " + Reward + "btn_play");                                        // no power: a tip, not a run
        Assert.Equal("体力不足,快去商店购买吧!", Label(Tip + "info"));
        Assert.Equal(0, GameSetting.s_iPowerNumber);
        Run("click " + Tip + "btn_sure");
        for (int i = 0; i < 20 && Engine.CurrentScene != "GUIScene"; i++) Run("frames 10");
        Assert.Equal("GUIScene", Engine.CurrentScene);
        Assert.Empty(Engine.Errors);
    }
}

// Job 29: challenge runs.
public class ChallengeRunTests : RunEndTest
{
    const string Map = "UI Root/UI_MAP(Clone)/", Hud = C + "UI_Challenge(Clone)/", Result = "UI Root/UI_CHALLENGEREWARD(Clone)/";

    /// <summary>Menu -> challenge map -> gate -> start, then frames until the run is under way.</summary>
    static void StartGate(int gate)
    {
        StartToMenu();
        Run("click UI Root/UI_MAIN/btn_challenge", "click " + Map + "map/bg_0/gate/" + gate, "click " + Map + "gateInfo/btn_challenge");
        while (Engine.CurrentScene != "Scene_1") Engine.Frame();
        Run("frames 130");
    }

    static string Stars() { return string.Concat(Enumerable.Range(1, 3).Select(i => Find<UISprite>(Result + "score/star/" + i).spriteName == "star_0" ? "*" : "-")); }

    static void WaitResult() { for (int i = 0; i < 5000 && Engine.FindExisting(Result + "title/Sprite") == null; i++) Engine.Frame(); }

    [Fact]
    public void DistanceGateCountsDownLightsStarsRewardsAndUnlocksTheNext()
    {
        Save(gold: 100);
        StartGate(1);                                       // run 100 / 150 / 200 m in 60 s
        Assert.Equal("100米", Label(Hud + "aim0"));
        Assert.Equal("200米", Label(Hud + "aim2"));
        Assert.False(Active(C + "MeterLab") || Active(C + "ScoreLab"));
        int t0 = int.Parse(Label(Hud + "time"));
        Assert.InRange(t0, 1, 59);
        for (int i = 0; i < 2000 && Actor.disNumber < 160; i++) Engine.Frame();
        Assert.True(int.Parse(Label(Hud + "time")) < t0);
        Assert.Equal(new[] { "xingxing_11", "xingxing_11", "xingxing_10" }, Enumerable.Range(0, 3).Select(i => Find<UISprite>(Hud + "star" + i).spriteName));
        Assert.InRange(Find<UISprite>(Hud + "bar").fillAmount, 0.67f, 0.8f);
        WaitResult();                                       // 200 m: done, the run stops and the result comes
        Assert.True(Game.isGamePaused());
        Assert.Equal("tiaozhanchenggong", Find<UISprite>(Result + "title/Sprite").spriteName);
        Assert.Equal("***", Stars());
        Assert.Equal(100 + 600, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Assert.Equal(1 + 2 + 3, PlayerPrefs.GetInt(GameSetting.DIAMOND_NUMBER));
        Assert.Equal(2, PlayerPrefs.GetInt(GameSetting.CHALLENGE_GATE_ID));
        Assert.StartsWith("1,3,", PlayerPrefs.GetString(GameSetting.MAP_DATA));
        Assert.True(Active(Result + "btn_next"));
        Run("click " + Result + "btn_challenge", "frames 2");   // replay: power -1, the same gate again
        Assert.Equal("Scene_1", Engine.CurrentScene);
        Assert.Equal(8, GameSetting.s_iPowerNumber);
        Run("frames 2000");
        WaitResult();                                       // three stars again: nothing more to earn
        Assert.Equal("***", Stars());
        Assert.Equal(700, GameSetting.s_iGoldNumber);
        Assert.Equal(6, GameSetting.s_iDiamondNumber);
        Run("click " + Result + "btn_next");                // next: the map with gate 2 chosen
        for (int i = 0; i < 20 && Engine.CurrentScene != "GUIScene"; i++) Run("frames 10");
        Run("frames 2");
        Assert.Equal("一星：使用1个护盾", Label(Map + "gateInfo/award/1/desc"));
        Assert.True(Active(Map + "gateInfo/btn_challenge"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShieldGatePaysOnlyNewStarsAndTimeRunningOutFails()
    {
        Save(props: new[] { 0, 2, 0, 0 });
        PlayerPrefs.SetInt(GameSetting.CHALLENGE_GATE_ID, 3);
        PlayerPrefs.SetString(GameSetting.MAP_DATA, "1,3,2,1," + string.Concat(Enumerable.Range(3, 28).Select(i => i + ",0,")));
        StartGate(2);                                       // use 1 / 2 / 3 shields in 90 s; one star won before
        Run("click " + C + "ItemObjs/Item3", "frames 600", "click " + C + "ItemObjs/Item3", "frames 5");   // after the cooldown
        Assert.Equal("xingxing_11", Find<UISprite>(Hud + "star1").spriteName);
        Die();
        Run("click " + Conti + "btn_back", "click " + Relive + "bt_close");
        WaitResult();
        Assert.Equal("tiaozhanchenggong", Find<UISprite>(Result + "title/Sprite").spriteName);
        Assert.Equal("**-", Stars());
        Assert.Equal(400, GameSetting.s_iGoldNumber);       // only the second star pays
        Assert.Equal(2, GameSetting.s_iDiamondNumber);
        Assert.Equal(2, GameSetting.s_dicMapData[2]);
        Assert.Equal(3, GameSetting.s_iChallengeGateID);    // an older gate unlocks nothing
        Assert.True(Active(Result + "btn_next"));
        Run("click " + Result + "btn_challenge", "frames 2", "frames 4600");   // again, without a shield: time runs out
        WaitResult();
        Assert.Equal("tiaozhanshibai", Find<UISprite>(Result + "title/Sprite").spriteName);
        Assert.Equal("---", Stars());
        Assert.StartsWith("1,3,2,2,", PlayerPrefs.GetString(GameSetting.MAP_DATA));
        Assert.Equal(400, GameSetting.s_iGoldNumber);
        Run("click " + Result + "btn_back");                // back to the map
        for (int i = 0; i < 20 && Engine.CurrentScene != "GUIScene"; i++) Run("frames 10");
        Run("frames 2");
        Assert.True(Active(Map + "map/bg_0/gate/2"));
        Assert.Empty(Engine.Errors);
    }
}

// Job 30: pause and resume, the pause screen's settings and home; task banners, distance banners, state icons.
public class PauseTests : RunEndTest
{
    const string Task = "UI Root/UI_TASK(Clone)/window/", Pause = "UI_PAUSE(Clone)/window/";

    [Fact]
    public void PauseStopsTheRunAndContinueResumesAfterTheCountdownWithBannersAndStateIcons()
    {
        Save(props: new[] { 2, 0, 0, 0 }, tasks: "1,1,8,1,9,1,");
        PlayerPrefs.SetInt(GameSetting.TASK_RUN_TIMES, 2);  // this is the third run of "run 3 times"
        LoadRun(100);
        Transform banner = Engine.FindExisting("UI Root/TASKTIPS").transform;
        float top = banner.localPosition.y;
        Run("frames 60");
        Assert.Equal("已完成任务: 跑3局", Label("UI Root/TASKTIPS/desc"));
        Assert.True(banner.localPosition.y < top);          // the banner drops in, then goes back up
        Run("frames 200");
        Assert.Equal(top, banner.localPosition.y, 1);
        Run("click " + C + "ItemObjs/Item0", "frames 50");   // magnet: its state icon and time bar
        Assert.Equal("icon_4", Find<UISprite>(C + "StateControll/State").spriteName);
        UISprite bar = Find<UISprite>(C + "StateControll/Bar");
        Run("click " + C + "PauseBtn");
        float x = Player.transform.position.x, fill = bar.fillAmount;
        Assert.True(Game.isGamePaused());
        Assert.True(Active(Task + "btn_continue") && Active(Task + "btn_quit"));
        Run("click " + C + "PauseBtn", "click " + C + "ItemObjs/Item0", "frames 100");   // taps while paused do nothing
        Assert.Equal(x, Player.transform.position.x);
        Assert.Equal(fill, bar.fillAmount);
        Assert.Equal(1, GameSetting.s_dicPropertyInfo[10001]);
        Run("click " + Task + "btn_continue", "frames 25");
        Assert.False(Active("UI Root/UI_TASK(Clone)"));
        Assert.True(Active(C + "TimeCutDown"));
        Assert.True(Game.isGamePaused());
        Run("frames 140");                                 // resumes 3 to 4 s after continue
        Assert.False(Active(C + "TimeCutDown"));
        Assert.False(Game.isGamePaused());
        Run("frames 25");
        Assert.True(Player.transform.position.x > x + 50);
        Assert.True(bar.fillAmount > fill);
        Run("click " + C + "PauseBtn", "click " + Task + "btn_quit");   // quit: home through the loading screen
        Assert.Equal("SenceLoading", Engine.CurrentScene);
        for (int i = 0; i < 20 && Engine.CurrentScene != "GUIScene"; i++) Run("frames 10");
        Assert.Equal("GUIScene", Engine.CurrentScene);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PauseScreenSettingsReturnToItAndHomeGoesToTheMenu()
    {
        Save();
        LoadRun(300);
        Run("click " + C + "PauseBtn");
        GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_PAUSE).Show();        // the pause screen (GUIPause)
        Run("click " + Pause + "btn_meau", "frames 20");    // settings
        Assert.False(Active("UI_PAUSE(Clone)"));
        Run("click UI Root/UI_MENU(Clone)/window/voice/btn", "click UI Root/UI_MENU(Clone)/window/btn_back", "frames 20");
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.VOICE_SET));
        Assert.Null(Engine.FindExisting("UI Root/UI_MENU(Clone)"));
        Assert.True(Active("UI_PAUSE(Clone)"));             // back to the pause screen
        Run("click " + Pause + "bt_continue", "frames 200");
        Assert.False(Active("UI_PAUSE(Clone)"));
        Assert.False(Game.isGamePaused());
        GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_PAUSE).Show();
        Run("click " + Pause + "bt_backhome");
        for (int i = 0; i < 20 && Engine.CurrentScene != "GUIScene"; i++) Run("frames 10");
        Assert.Equal("GUIScene", Engine.CurrentScene);
        Assert.Empty(Engine.Errors);
    }
}

// Job 31: sound.
public class RunSoundTests : RunEndTest
{
    static string Ui() { return string.Concat(Engine.FindExisting("UI Root/Camera").GetComponents<AudioSource>().Select(a => a.isPlaying ? "1" : "0")); }
    static string Fx() { return string.Concat(Engine.FindExisting("SoundManager").GetComponents<AudioSource>().Skip(1).Select(a => a.isPlaying ? "1" : "0")); }

    [Fact]
    public void ClicksMusicAndEffectsPlayAndPauseSilencesTheMusic()
    {
        Save();
        LoadRun(300);
        Assert.Equal("SOUND_BG", Music());
        Run("collide PlayerFrontCollider coin c1");
        Assert.Equal("00100", Fx());                       // the coin effect
        Run("click " + C + "PauseBtn");
        Assert.Equal("10000", Ui());                       // the click
        Assert.Equal("", Music());
        Run("click UI Root/UI_TASK(Clone)/window/btn_continue", "frames 200");
        Assert.Equal("", Music());
        Run("frames 60");                                  // the music comes back after the countdown
        Assert.Equal("SOUND_BG", Music());
        Die();
        Run("click " + Conti + "btn_back", "click " + Relive + "bt_close", "click UI Root/UI_HIGHSCORE(Clone)/window/btn_back");
        Assert.Equal("SOUND_REWARD", Music());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SoundOffKeepsTheRunSilent()
    {
        Save();
        PlayerPrefs.SetInt(GameSetting.VOICE_SET, 0);
        PlayerPrefs.SetInt(GameSetting.MUSIC_SET, 0);
        LoadRun(300);
        Run("collide PlayerFrontCollider coin c1", "swipe up", "frames 40");
        Assert.Equal("", Music());
        Assert.Equal("00000", Fx());
        Run("click " + C + "PauseBtn");
        Assert.Equal("00000", Ui());
        Run("click UI Root/UI_TASK(Clone)/window/btn_continue", "frames 300");
        Assert.Equal("", Music());
        Assert.Empty(Engine.Errors);
    }
}
