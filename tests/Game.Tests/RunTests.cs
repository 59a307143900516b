using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Run tests start from saved settings (the prefs the game saves); the run is loaded from the menu's start
/// button or directly, as the loading screen does once the settings are loaded.</summary>
public abstract class RunTest : GameTest
{
    protected const string C = "UI Root/Anchor_Center/";

    /// <summary>Saves a player who has done the tutorials: hero "hero,skin" with its skill levels, inventory
    /// 10001-10004, gold, diamonds and today's tasks ("id,type,...").</summary>
    protected static void Save(string hero = "1,0", int[] levels = null, int[] props = null, int gold = 0, int diamonds = 0, string tasks = "8,1,9,1,2,1,")
    {
        string[] h = hero.Split(',');
        levels = levels ?? new int[4];
        props = props ?? new int[4];
        SaveTutorialsDone();
        PlayerPrefs.SetString(GameSetting.HERO_SELECT, hero);
        // hero,skin,shield,magnet,sprint,score level,unlocked,shards; the levels are kept on skin 0
        PlayerPrefs.SetString(GameSetting.HERO_PROPERTY, (h[0] == "1" ? "" : "1,0,0,0,0,0,1,0,") + h[0] + ",0," + string.Join(",", levels) + ",1,0,"
            + (h[1] == "0" ? "" : hero + ",0,0,0,0,1,0,"));
        PlayerPrefs.SetString(GameSetting.PROPERTY_INFO, string.Concat(props.Select((n, i) => (10001 + i) + "," + n + ",")));
        PlayerPrefs.SetInt(GameSetting.GOLD_NUMBER, gold);
        PlayerPrefs.SetInt(GameSetting.DIAMOND_NUMBER, diamonds);
        PlayerPrefs.SetString(GameSetting.TASK, tasks);
        PlayerPrefs.SetString(GameSetting.UNDERLINE_TIME, Stamp(DateTime.Now));
    }

    /// <summary>The run scene loaded directly once the settings are loaded; frames until the run is under way.</summary>
    protected static void LoadRun(int frames = 130)
    {
        GameSetting.LoadSetting();
        Engine.LoadScene("Scene_1");
        Run("frames " + frames);
    }

    /// <summary>A track piece ahead of the player holding what a piece prefab holds: the piece's UnStaticObstacleControll
    /// and, per thing, an AddItem of its kind (with the script a bullet, rock or rock monster carries), at a distance
    /// ahead and a lane offset.</summary>
    protected static GameObject Piece(params (string name, ItemTypeC type, float ahead, float lane)[] things)
    {
        GameObject piece = SceneList.Obj("MapContian/piece" + ++s_pieces, typeof(UnStaticObstacleControll));
        Vector3 p = Player.transform.position;
        foreach (var t in things)
        {
            GameObject go = SceneList.Obj("MapContian/piece" + s_pieces + "/" + t.name);
            if (t.type == ItemTypeC.bullet || t.type == ItemTypeC.rock) go.AddComponent<NpcBallControll>();
            if (t.type == ItemTypeC.rockMonster) go.AddComponent<RockMonsterControll>();
            go.AddComponent<AddItem>().type = t.type;
            go.transform.position = new Vector3(p.x + t.ahead, p.y, t.lane);
        }
        return piece;
    }
    static int s_pieces;

    protected static GameObject Player { get { return Engine.FindExisting("Player"); } }
    protected static CACTORManager Actor { get { return Find<CACTORManager>("Player"); } }
    protected static InGameScript Game { get { return Find<InGameScript>("Player"); } }
    /// <summary>The icon of the running power-up on the HUD's state bar ("" when none).</summary>
    protected static string State { get { return Active(C + "StateControll/State") ? Find<UISprite>(C + "StateControll/State").spriteName : ""; } }
}

// Job 21: the start of a run.
public class RunStartTests : RunTest
{
    [Fact]
    public void MenuStartBringsTheHeroReadyGoHudAndSkillTimes()
    {
        Save("1,2", levels: new[] { 0, 2, 0, 0 }, props: new[] { 3, 0, 0, 1 });
        StartToMenu();
        Run("click UI Root/UI_MAIN/btn_start");
        while (Engine.CurrentScene != "Scene_1") Engine.Frame();
        Run("frames 55");                       // 1.1 s: Ready shows, the HUD appears
        Assert.Equal(200f, Engine.FindExisting("UI Root/ReadGo").transform.localPosition.y);
        Assert.True(Active(C + "ScoreLab"));
        Assert.Equal("3", Label(C + "ItemObjs/Item0/Count"));
        Assert.Equal("0", Label(C + "ItemObjs/Item3/Count"));
        Assert.Equal("1", Label(C + "SprintBtn/Sprint300/sprintLab"));
        Assert.True(Game.isGamePaused());
        Run("frames 50");                       // 2.1 s: Go, and the start message has launched the run
        Assert.Equal("Go", Find<UISprite>("UI Root/ReadGo").spriteName);
        Assert.False(Game.isGamePaused());
        Assert.Equal(1, Find<ControllerScript>("Player").playerType);
        Assert.NotNull(Engine.FindExisting("Player/PlayerRotation/PlayerMesh/Prisoner(MecAnim)"));
        Assert.Equal(13f, Actor.m_CiTieTime);   // magnet level 2 (10 s) + 3 s for hero 1, skin 2
        Run("frames 30");
        Assert.Equal(2000f, Engine.FindExisting("UI Root/ReadGo").transform.localPosition.y);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SkillTimesFollowTheHeroTableAndTheSkinPerks()
    {
        Save("3,0", levels: new[] { 1, 0, 0, 0 }, props: new[] { 0, 1, 0, 0 });   // shield hero, skin 0: no shield bonus
        LoadRun();
        Assert.Equal(8f, Actor.m_CiTieTime);               // magnet level 0, no magnet perk
        Run("click " + C + "ItemObjs/Item3", "frames 295");   // shield level 1: 6 s
        Assert.Equal("icon_2", State);
        Run("frames 10");
        Assert.Equal("", State);
        Relaunch();
        Save("5,1", levels: new[] { 0, 0, 0, 2 });        // score hero: level 2 is 10 %, skin 1 adds 10 %
        LoadRun(60);
        Assert.Equal(0.2f, Actor.m_DeFenJiaCheng, 3);
        Assert.Equal(0f, Actor.m_JinBiJiaCheng);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FirstRunTutorialWaitsForTheMatchingSwipe()
    {
        GameSetting.LoadSetting();                         // a first launch: the tutorial is due
        Engine.LoadScene("Scene_1");
        string[] swipes = { "up", "down", "left", "right", "up" };
        float[] arrow = { 0, 180, 90, 270, 0 };
        Run("frames 210", "swipe up");                    // 4.2 s, running, before the first mark: not an answer
        Assert.False(Active(C + "NewPlayerGrid(Clone)"));
        for (int step = 0; step < 5; step++)
        {
            for (int i = 0; i < 1000 && !Game.isGamePaused() || Time.time < 3; i++) Engine.Frame();
            Assert.True(Active(C + "NewPlayerGrid(Clone)"));
            Assert.Equal(arrow[step], Engine.FindExisting(C + "NewPlayerGrid(Clone)/arrows").transform.localEulerAngles.z, 1);
            float x = Player.transform.position.x;
            Run("swipe " + (swipes[step] == "up" ? "down" : "up"), "frames 10");   // the wrong swipe: the player stays stopped
            Assert.True(Game.isGamePaused());
            Run("swipe " + swipes[step], "frames 10");
            Assert.False(Game.isGamePaused());
            Assert.True(Player.transform.position.x > x);
        }
        Assert.True(GameSetting.s_bNewGuide);
        Run("frames 60");
        Assert.False(Active(C + "NewPlayerGrid(Clone)"));
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.NEW_GUIDE));
        Run("click " + C + "PauseBtn");                   // the tutorial over, the buttons work
        Assert.True(Game.isGamePaused());
        Assert.Empty(Engine.Errors);
    }
}

// Job 22: running along the generated track, the camera, the labels.
public class RunRunningTests : RunTest
{
    [Fact]
    public void PlayerRunsAlongTheTrackAndTheLabelsCountUp()
    {
        Save();
        PlayerPrefs.SetInt(GameSetting.POWER_NUMBER, 9);
        PlayerPrefs.SetFloat(GameSetting.COUNT_DOWN, 5);
        LoadRun();
        Transform map = Engine.FindExisting("MapContian").transform, cam = Engine.FindExisting("Main Camera").transform;
        float x = Player.transform.position.x;
        Assert.Equal("mapBox_1_100", map.GetChild(0).name);
        var url = Find<ObstacleData>("MapContian").mapUrl;
        foreach (int first in new[] { 101, 201, 301 })          // each map's random pieces: from the pools (2 up), none twice
        {
            var names = Enumerable.Range(first, first == 301 ? 29 : 30).Select(k => url[k]).ToList();
            Assert.Equal(names.Count, names.Distinct().Count());
            Assert.All(names, n => Assert.InRange(int.Parse(n.Substring(n.IndexOf('_') + 1)), 2, 33));
        }
        Run("frames 150");                                  // 5.6 s: on the first straight, faster and faster
        Assert.InRange(Player.transform.position.x - x, 300, 600);
        Assert.Equal(Player.transform.position + new Vector3(-35, 0, 0), new Vector3(cam.position.x, Player.transform.position.y, cam.position.z));
        Assert.Equal((Actor.disNumber * 10).ToString(), Label(C + "MeterLab"));
        Assert.True(Actor.disNumber > 20);
        Assert.Equal(10, PlayerPrefs.GetInt(GameSetting.POWER_NUMBER));   // the stamina timer ran out in the run
        var xs = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 200; i++) { Engine.Frame(); xs.Add(Player.transform.position.x); }   // 9.6 s: the third piece brings the speed-up tip
        Assert.Contains(xs, p => p > 1000);
        var steps = xs.Zip(xs.Skip(1), (a, b) => b - a).ToList();   // also where the runner passes from one piece to the next
        Assert.All(steps.Zip(steps.Skip(1), (a, b) => b / a), r => Assert.InRange(r, 0.9f, 1.1f));
        Assert.True(Active(C + "HarderTip"));
        Assert.Null(Engine.FindExisting("MapContian/mapBox_1_100"));          // passed pieces go
        Assert.Equal(2, map.childCount);
        Run("frames 2300");                                 // 55.6 s: the distance banner at 500
        Assert.Equal("500", Label("UI Root/DIS_INFO/Label"));
        Assert.True(Player.transform.position.x > 10000);
        Assert.Empty(Engine.Errors);
    }
}

// Job 4: stamina counts the time away on the loading screen and in the run, as on the menu.
public class RunStaminaTests : RunTest
{
    static void Away(int seconds)
    {
        Run("pause on");
        PlayerPrefs.SetString(GameSetting.UNDERLINE_TIME, Stamp(DateTime.Now.AddSeconds(-seconds)));
        Run("pause off");
    }

    [Fact]
    public void TimeAwayOnTheLoadingScreenAndInTheRunRefillsStamina()
    {
        Save();
        PlayerPrefs.SetInt(GameSetting.POWER_NUMBER, 6);
        PlayerPrefs.SetFloat(GameSetting.COUNT_DOWN, 1000);
        StartToMenu();
        Run("click UI Root/UI_MAIN/btn_start");             // 5 left, 1000 s to the next
        Assert.Equal("SenceLoading", Engine.CurrentScene);
        Away(1100);                                         // +1, then 1700 s to the next
        Assert.Equal(6, GameSetting.s_iPowerNumber);
        Run("frames 150");
        Assert.Equal("Scene_1", Engine.CurrentScene);
        Away(1800);
        Assert.Equal(7, GameSetting.s_iPowerNumber);
        Assert.Empty(Engine.Errors);
    }
}

// Job 22: swipes steer; jump and duck counts reach the tasks.
public class RunSwipeTests : RunTest
{
    [Fact]
    public void SwipesChangeLaneJumpAndDuckAndCountForTheTasks()
    {
        Save(tasks: "8,1,9,1,2,1,");                      // jump 20 times, duck 20 times, 500 coins
        LoadRun();
        Run("swipe left", "frames 10");
        Assert.Equal(40f, Player.transform.position.z, 1);
        Run("swipe left", "frames 10");                     // already in the left lane: stays
        Assert.Equal(40f, Player.transform.position.z, 1);
        Run("swipe right", "frames 10", "swipe right", "frames 10");
        Assert.Equal(-40f, Player.transform.position.z, 1);
        float ground = Player.transform.position.y;
        Run("swipe up", "frames 10");
        Assert.True(Player.transform.position.y > ground + 10);
        Run("frames 40");
        Assert.Equal(ground, Player.transform.position.y, 1);
        Assert.Equal(1, PlayerPrefs.GetInt(GameSetting.TASK_JUMP));
        Transform front = Engine.FindExisting("PlayerFrontCollider").transform;
        Run("swipe down", "frames 5");
        Animator anim = Find<Animator>("Player/PlayerRotation/PlayerMesh/Prisoner(MecAnim)");
        Assert.True(anim.GetBool("DuckAnim"));
        Assert.Equal(0.5f, front.localScale.y);
        Run("frames 30", "swipe up", "frames 5");             // a jump ends the duck
        Assert.False(anim.GetBool("DuckAnim"));
        Assert.Equal(1f, front.localScale.y);
        Run("frames 30");
        Assert.Equal(1, PlayerPrefs.GetInt(GameSetting.TASK_SQUAT));
        Assert.Equal(2, PlayerPrefs.GetInt(GameSetting.TASK_JUMP));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ADuckOnTheGroundAfterAHitInMidJumpStaysOnTheGround()
    {
        Save(props: new[] { 0, 0, 1, 0 });                  // a free-relive crystal
        LoadRun();
        float ground = Player.transform.position.y;
        Run("swipe up", "frames 8", "collide PlayerFrontCollider Untagged tree", "frames 160");   // hit at the top of a jump
        Run("click UI Root/UI_CONTI_SELECT(Clone)/heroshow/btn_back", "frames 50", "click UI_RELIVE(Clone)/window/bt_Itemrelive", "frames 100");
        Assert.Equal(ground, Player.transform.position.y, 1);
        Run("swipe down");
        for (int i = 0; i < 10; i++) { Engine.Frame(); Assert.InRange(Player.transform.position.y, ground - 1, ground + 0.1f); }
        Assert.Empty(Engine.Errors);
    }
}

// Job 23: coins and pickups.
public class RunCoinTests : RunTest
{
    [Fact]
    public void CoinsCountByKindWithPopupsAndTheMagnetPullsThemIn()
    {
        Save();
        LoadRun();
        PowerupsMainController units = Find<PowerupsMainController>("Player");
        Piece(("Coin_1", ItemTypeC.coin, 500, 0), ("Coin_2", ItemTypeC.coin, 520, 0), ("Coin_4", ItemTypeC.coin, 540, 0), ("Coin_5", ItemTypeC.coin, 560, 40));
        string popups = "";
        for (int i = 0; i < 300 && units.iCurrencyUnits < 16; i++)
        {
            Engine.Frame();
            popups += string.Concat(UnityEngine.Object.FindObjectsOfType<AddCoinControll>().Select(c => c.transform.Find("Count").GetComponent<UISprite>().spriteName));
        }
        Run("frames 60");
        Assert.Equal(16, units.iCurrencyUnits);             // 1 + 5 + 10; the coin in the other lane is missed
        Assert.Contains("+5", popups);
        Assert.Contains("+10", popups);
        Assert.Equal("16", Label(C + "ScoreLab"));
        Run("collide PlayerFrontCollider CiTie");           // the magnet pickup, once for the magnet task
        Assert.Equal("icon_4", State);
        Assert.Equal(1, PlayerPrefs.GetInt(GameSetting.TASK_MAGNET));
        Piece(("Coin_6", ItemTypeC.coin, 600, 40), ("Coin_3", ItemTypeC.coin, 650, -40));
        Run("frames 250");
        Assert.InRange(units.iCurrencyUnits, 16 + 20 + 5, 16 + 20 + 10);
        Assert.Equal("icon_4", State);
        Run("frames 200");                                  // 8 s: the magnet is over
        Assert.Equal("", State);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FrontColliderPicksUpCoinsBuffsGiftBoxesAndTheTunnel()
    {
        Save(props: new[] { 1, 1, 0, 1 });
        LoadRun();
        SceneList.Obj("coins/Coin_1", typeof(BoxCollider)).tag = "coin";
        Run("collide PlayerFrontCollider coins/Coin_1", "collide PlayerFrontCollider coins/Coin_1",
            "collide PlayerFrontCollider coin", "frames 2");   // the same coin twice counts once: its collider is off
        Assert.Equal("2", Label(C + "ScoreLab"));
        Run("collide PlayerFrontCollider Buff");            // a random prop into the inventory, saved
        Assert.Equal(4, GameSetting.s_dicPropertyInfo[10001] + GameSetting.s_dicPropertyInfo[10002] + GameSetting.s_dicPropertyInfo[10004]);
        Assert.Equal(string.Concat(GameSetting.s_dicPropertyInfo.Select(kv => kv.Key + "," + kv.Value + ",")), PlayerPrefs.GetString(GameSetting.PROPERTY_INFO));
        Assert.NotNull(Engine.FindExisting(C + "ItemObjs/ItemSprObj(Clone)"));
        for (int i = 0; i < 4; i++) Run("collide PlayerFrontCollider Buff b" + i, "frames 100");
        Assert.Equal(new[] { 10001, 10002, 10004 }.Select(id => GameSetting.s_dicPropertyInfo[id].ToString()),
            new[] { "ItemObjs/Item0/Count", "ItemObjs/Item3/Count", "SprintBtn/Sprint300/sprintLab" }.Select(l => Label(C + l)));
        Run("collide PlayerFrontCollider Gift", "collide PlayerFrontCollider Gift");
        Assert.Equal(2, Actor.GiftItem);
        Run("collide PlayerFrontCollider Tunnel", "frames 20");   // the flash, then the tunnel theme from its start
        Assert.True(Active(C + "ShireSpr"));
        Assert.True(Game.isGamePaused());
        Assert.Equal("mapBox_4_401", Engine.FindExisting("MapContian").transform.GetChild(0).name);
        Run("frames 60");
        Assert.False(Game.isGamePaused());
        Assert.InRange(Player.transform.position.x, 0, 400);
        Assert.Empty(Engine.Errors);
    }
}

// Job 24: items used from the HUD, paid from the inventory or currency, with durations and cooldowns.
public class RunItemTests : RunTest
{
    [Fact]
    public void MagnetAndShieldArePaidFromInventoryOrGoldWithCooldownsAndThePackOffer()
    {
        Save(props: new[] { 1, 0, 0, 0 }, gold: 10000, tasks: "7,1,9,1,2,1,");   // hero 1: magnet 8 s + 1 s; pick up 3 magnets
        LoadRun();
        Run("click " + C + "ItemObjs/Item3");              // shield: none left and 10000 < 20000 gold
        Assert.True(Active("UI Root/UI_BUYITEM"));
        Assert.Equal("jinbilibao", Find<UISprite>("UI Root/UI_BUYITEM/type").spriteName);
        Assert.True(Game.isGamePaused());
        Run("click UI Root/UI_BUYITEM/btn_buy", "frames 5");  // the billing answers unpaid
        Assert.False(Active("UI Root/UI_BUYITEM"));
        Assert.Equal(10000, GameSetting.s_iGoldNumber);
        Run("frames 200");                                  // the resume countdown, then on
        Assert.False(Game.isGamePaused());

        Run("click " + C + "ItemObjs/Item0");              // magnet from the inventory
        Assert.Equal("0", Label(C + "ItemObjs/Item0/Count"));
        Assert.StartsWith("10001,0,", PlayerPrefs.GetString(GameSetting.PROPERTY_INFO));
        Assert.Equal("icon_4", State);
        Assert.Equal(1, PlayerPrefs.GetInt(GameSetting.TASK_MAGNET));     // counted once
        Run("frames 100", "click " + C + "ItemObjs/Item0"); // still cooling down: nothing happens
        Assert.Equal(10000, GameSetting.s_iGoldNumber);
        Run("frames 360");                                  // 9.2 s: the magnet is over
        Assert.Equal("", State);
        Assert.False(Find<BoxCollider>(C + "ItemObjs/Item0").enabled);
        Run("frames 250");                                  // 14.2 s: the cooldown is over
        Assert.True(Find<BoxCollider>(C + "ItemObjs/Item3").enabled);
        Run("click " + C + "ItemObjs/Item0");              // magnet paid with 10000 gold
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.GOLD_NUMBER));
        Assert.Equal("icon_4", State);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SprintDoubleCoinAndGrowth()
    {
        Save(diamonds: 80);
        LoadRun();
        float x = Player.transform.position.x;
        Run("click " + C + "SprintBtn/Sprint300", "frames 50");   // 20 diamonds, sprint 5 s
        Assert.Equal(60, PlayerPrefs.GetInt(GameSetting.DIAMOND_NUMBER));
        Assert.Equal("icon_1", State);
        Assert.False(Active(C + "SprintBtn/Sprint300"));
        Assert.True(Player.transform.position.x - x > 220);
        Run("frames 220");
        Assert.Equal("", State);
        Run("click " + C + "SprintBtn/DoubleCoin", "collide PlayerFrontCollider coin", "frames 2");
        Assert.Equal(0, PlayerPrefs.GetInt(GameSetting.DIAMOND_NUMBER));
        Assert.Equal("2", Label(C + "ScoreLab/DoubleCoin/DoubleLab"));
        Assert.Equal("2", Label(C + "ScoreLab"));            // one coin counts two
        Run("click " + C + "SprintBtn/DoubleCoin");        // no second double for this run
        Assert.Equal(0, GameSetting.s_iDiamondNumber);

        Transform model = Engine.FindExisting("Player/PlayerRotation/PlayerMesh/Prisoner(MecAnim)").transform;
        Actor.CMD_BECOMEBIGGER();                           // growth: nothing in the code starts it but this call
        Run("frames 60");
        Assert.Equal(1.4f, model.localScale.x, 2);
        Run("frames 250");                                  // 5 s, then 1 s shrinking
        Assert.Equal(1f, model.localScale.x, 2);
        Actor.CMD_BECOMEBIGGER();
        Run("frames 20", "collide PlayerFrontCollider CiTie", "frames 5");   // a magnet pickup ends growth at once
        Assert.Equal(1f, model.localScale.x, 2);
        Assert.Empty(Engine.Errors);
    }
}

// Job 25: hazards on the track set off by distance; a hit breaks the shield or ends the run.
public class RunHazardTests : RunTest
{
    [Fact]
    public void HazardsTriggerByDistanceAndAHitBreaksTheShieldOrEndsTheRun()
    {
        Save(props: new[] { 0, 1, 0, 0 });
        LoadRun();
        GameObject piece = Piece(("tree", ItemTypeC.tree, 900, 0), ("thorn", ItemTypeC.thorn, 1000, 40), ("flower", ItemTypeC.shiRenHua, 1100, -40),
            ("rock", ItemTypeC.rock, 1500, 0), ("bullet", ItemTypeC.bullet, 1600, 40), ("monster", ItemTypeC.rockMonster, 1700, -40));
        string at = "MapContian/" + piece.name + "/";
        Func<string, Transform> part = p => Engine.FindExisting(at + p) ? Engine.FindExisting(at + p).transform : null;
        Func<string, bool> playing = p => part(p) != null && part(p).GetComponent<Animation>().isPlaying;
        float bulletX = part("bullet").position.x;
        var set = new System.Collections.Generic.Dictionary<string, float>();   // hazard -> how far ahead it was when it went off
        for (int i = 0; i < 500 && set.Count < 6; i++)
        {
            Engine.Frame();
            var now = new (string, bool)[] { ("tree", playing("tree/tree")), ("thorn", part("thorn/Collider") != null && part("thorn/Collider").localPosition.y == 13),
                ("flower", playing("flower/atk_1")), ("rock", part("rock").GetComponent<iTween>() != null), ("bullet", part("bullet").position.x < bulletX),
                ("monster", part("monster").GetComponent<iTween>() != null) };
            foreach (var n in now) if (n.Item2 && !set.ContainsKey(n.Item1)) set[n.Item1] = Vector3.Distance(part(n.Item1).position, Player.transform.position);
        }
        var range = new System.Collections.Generic.Dictionary<string, float> { { "tree", 380 }, { "thorn", 450 }, { "flower", 180 }, { "rock", 800 }, { "bullet", 800 }, { "monster", 800 } };
        foreach (var r in range) Assert.InRange(set[r.Key], r.Value - 40, r.Value);

        Run("click " + C + "ItemObjs/Item3");              // the shield takes the next hit
        Assert.Equal("icon_2", State);
        Run("collide PlayerFrontCollider " + at + "thorn/Collider", "frames 5");
        Assert.Equal("", State);
        Assert.False(Game.isEnergyZero());
        Assert.NotNull(part("thorn").GetComponent<iTween>());   // knocked away
        Assert.Equal(1, Actor.m_BiggerCollison);             // +50 score
        Run("collide PlayerFrontCollider " + at + "monster/Collider", "frames 20");   // no shield now: the run ends
        Assert.True(Game.isEnergyZero());
        Assert.True(Find<Animator>("Player/PlayerRotation/PlayerMesh/Prisoner(MecAnim)").GetBool("DeathAnim"));
        float x = Player.transform.position.x;
        Run("frames 150");
        Assert.Equal(x, Player.transform.position.x);
        Assert.True(Game.isGamePaused());
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BulletsAndRocksHeadForThePlayerWhereverTheirPieceStands()
    {
        Save();
        LoadRun();
        GameObject piece = Piece(("rock", ItemTypeC.rock, 1500, 0), ("bullet", ItemTypeC.bullet, 1600, 0));
        Vector3 shift = Player.transform.position + new Vector3(2500, 0, 0) - piece.transform.position;
        piece.transform.position += shift;                 // the piece's own origin lies beyond both; they stay put
        foreach (Transform t in piece.transform) t.position -= shift;
        Transform rock = piece.transform.Find("rock"), bullet = piece.transform.Find("bullet");
        float rockX = rock.position.x, bulletX = bullet.position.x;
        Run("frames 500");
        Assert.True(bullet.position.x < bulletX);
        Assert.True(rock.position.x < rockX);
        Assert.Empty(Engine.Errors);
    }
}
