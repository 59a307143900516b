/*
 * Drives library code through the test engine and checks what it leaves behind: the resource
 * store, an object pool, bundle loading, a timer, a scale tween, the shader-global and
 * curved-world controllers, and the sample and decoration scripts. Scene registers a builder under
 * a one-off name so the engine creates every object before any Awake runs, then drops the name
 * again. Each test builds its objects, advances time with Engine.Frame, RunFrames or a Time.time
 * loop, and asserts on transforms, shader globals, GUI text and logs. Every test ends by requiring
 * an empty error list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using VacuumShaders.CurvedWorld;
using VacuumShaders.Inception;
using Xunit;

// Jobs 34-36: library classes, shader controllers, iTween samples and decoration scripts.
public class LibraryTests : GameTest
{
    /// <summary>Loads a scene of the test's own, as the engine loads one: every object and script first, then Awake.</summary>
    static void Scene(Action build)
    {
        // The key is removed right after loading, so the builder runs only inside this one
        // LoadScene and the next Scene call can reuse the name.
        Engine.Scenes["LibraryScene"] = build;
        Engine.LoadScene("LibraryScene");
        Engine.Scenes.Remove("LibraryScene");
    }

    [Fact]
    public void GameManagerPoolBundleTimerAndTweenDoTheirPart()
    {
        GameManager gm = GameManager.GetInstance();
        gm.Init();
        // m_dicRes is a private instance field, so reflection is the only way to count what Init
        // put in the store.
        var store = (Dictionary<int, GameObject>)typeof(ResStore).GetField("m_dicRes", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ResourceManager.m_ResBox);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, GAME_DEFINE.DEVICE_ID);
        Assert.Equal(7, store.Count);
        Assert.Same(Resources.Load("NPC/C_wugui_fei"), store[GAME_DEFINE.CACTOR_BOSS_DRAGON]);
        Assert.Same(gm.GetGUIManager(), GUIManager.GetInstance());
        Assert.Equal(16, gm.GetGUIManager().GetAll().Count);
        // A stale entry followed by a second Init must leave seven entries, not eight, so Init
        // rebuilds the store instead of adding to it.
        ResourceManager.m_ResBox.AddRes(999, new GameObject("stale"));
        ResourceManager.Init();
        Assert.Equal(7, store.Count);

        GameObject coin = new GameObject("coin");
        // The pool holds the prefab. GetNewObject gives clones, and the third call hands back b
        // because b is inactive rather than making a new clone.
        var pool = new ResContainer(new ArrayList { coin });
        GameObject a = pool.GetNewObject(), b = pool.GetNewObject();
        b.SetActive(false);
        Assert.Same(b, pool.GetNewObject());
        Assert.Equal(new[] { "coin(Clone)", "coin(Clone)" }, new[] { a.name, b.name });
        Assert.Equal(2, pool.GetCount());
        pool.Clear();
        // Unity destroys objects at the end of a frame, so b compares equal to null only after
        // this frame. The list still holds the prefab and a.
        Engine.Frame();
        Assert.True(b == null);
        Assert.Equal(new object[] { coin, a }, pool.list.ToArray());

        // The menu bundle is instantiated by a coroutine, so frames are pumped until menu(Clone)
        // appears, with a five-second wall-clock limit so a hang fails instead of looping.
        Assert.NotNull(BundleManage.LoadBundle("ui_main"));   // the bundle is read on another thread: LoadBundle waits for it
        coin.AddComponent<Spirit>().StartCoroutine( // any script may run it; Spirit has no behaviour of its own
            BundleManage.LoadMainGameObject(BundleManage.PathURL + "menu.assetbundle"));
        var sw = System.Diagnostics.Stopwatch.StartNew();
        while (Engine.FindExisting("menu(Clone)") == null && sw.ElapsedMilliseconds < 5000) Engine.Frame();
        Assert.NotNull(Engine.FindExisting("menu(Clone)"));

        int ticks = 0;
        var timer = new Timer(1f);
        timer.tick += () => ticks++;
        // Before Start, Update does nothing. After Start, exactly 1 s elapsed gives no tick, and
        // the 0.1 s and 5 s steps together give a single tick. A large step does not fire once per
        // interval it covers.
        timer.Update(2f);
        timer.Start();
        timer.Update(1f);
        Assert.Equal(0, ticks);
        timer.Update(0.1f);
        timer.Update(5f);
        Assert.Equal(1, ticks);

        bool done = false;
        GameObject win = new GameObject("win");
        CTween.TweenScale(win, 0.1f, 0.2f, Vector3.one, Vector3.zero, () => done = true);
        // With 0.02 s frames, 10 frames are 0.2 s: 0.1 s of delay plus half of the 0.2 s tween, so
        // the scale is 0.5. Six more frames reach 0.32 s, past the 0.3 s end, so the callback has
        // run and the scale is zero.
        Engine.RunFrames(10);
        Assert.Equal(0.5f, win.transform.localScale.x, 3);
        Assert.False(done);
        Engine.RunFrames(6);
        Assert.True(done);
        Assert.Equal(Vector3.zero, win.transform.localScale);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ShaderGlobalsAndTheCurvedWorldBendFollowTheirControllers()
    {
        GlobalController gc = null;
        Scene(() =>
        {
            gc = SceneList.Obj("Inception", typeof(GlobalController)).GetComponent<GlobalController>();
            gc._V_INC_X_Bend_Size_GLOBAL = 2f;
            gc.enableFog = true;
            gc._V_INC_Fog_Density_GLOBAL = 1.5f;
            gc.effectCameraBackground = true;                  // the camera takes the fog colour
            // The tag makes the camera what Camera.main returns, which is how the fog tint finds
            // it.
            SceneList.Obj("Main Camera", typeof(Camera)).tag = "MainCamera";
            SceneList.Obj("Main Camera").GetComponent<Camera>().backgroundColor = Color.black;
            SceneList.Obj("MapContian", typeof(ObstacleData), typeof(MapViewScript), typeof(MapPrefabsData), typeof(CurvedWorld_GlobalController)); // as in the run scene
        });
        Engine.Frame();
        Assert.Equal(2f, Shader.Globals["_V_INC_X_Bend_Size_GLOBAL"]);
        // The density was set to 1.5 but reads back as 1, so the controller caps it at 1.
        Assert.Equal(1f, Shader.Globals["_V_INC_Fog_Density_GLOBAL"]);
        Assert.Contains("V_INC_GLOBAL_FOG_ON", Shader.Keywords);
        Camera cam = Find<Camera>("Main Camera");
        // Tinting is on and the fog colour is left as set, so the black background becomes white.
        Assert.Equal(Color.white, cam.backgroundColor);
        gc.effectCameraBackground = false;                     // tinting off: the camera's own colour comes back
        Engine.Frame();
        Assert.Equal(Color.black, cam.backgroundColor);
        gc._V_INC_Y_Bend_Size_GLOBAL = 3f;
        gc.enableFog = false;
        Engine.Frame();
        Assert.Equal(3f, Shader.Globals["_V_INC_Y_Bend_Size_GLOBAL"]);
        // Turning fog off leaves only the OFF keyword among the fog keywords, so the controller
        // swaps the pair rather than adding one.
        Assert.Equal(new[] { "V_INC_GLOBAL_FOG_OFF" }, Shader.Keywords.Where(k => k.Contains("FOG")));

        MapPrefabsData map = Find<MapPrefabsData>("MapContian");
        var bend = new List<Vector2>();
        for (int i = 1; i <= 30; i++)
        {
            // The move value grows by 2 on each call, and each frame after it moves the
            // curved-world bend one step toward its current target.
            map.setMapMove(2f * i, 100f);
            Engine.Frame();
            bend.Add(new Vector2((float)Shader.Globals["_V_CW_X_Bend_Size_GLOBAL"], (float)Shader.Globals["_V_CW_Y_Bend_Size_GLOBAL"]));
        }
        // One MoveTowards step (speed 100 * 0.0002) per call; at the first target a new one is picked and the sway goes on.
        List<float> steps = bend.Zip(bend.Skip(1), (p, q) => (q - p).magnitude).ToList();
        // The upper limit is the 0.02 step plus float slack. No frame may jump further than one
        // step.
        Assert.All(steps, s => Assert.InRange(s, 0f, 0.0201f));
        Assert.Equal(-0.2f, bend.Last().x, 4);
        // A zero step after the first two marks a frame where the bend sat on its target. A later
        // near-full step shows a new target was picked.
        int reached = steps.FindIndex(2, s => s == 0f);
        Assert.True(reached > 0 && steps.Skip(reached).Any(s => s > 0.019f));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void SamplesAndDecorationsDoWhatTheirCodeSaysOverFrames()
    {
        Scene(() =>
        {
            SceneList.Obj("Main Camera", typeof(Camera)).tag = "MainCamera";
            SceneList.Obj("Main Camera").transform.rotation = Quaternion.Euler(0, 90, 0);
            // The player object stays inactive so its own run logic never starts, while the rock
            // can still reach it for the camera shake.
            SceneList.Obj("Player", typeof(CACTORManager)).SetActive(false); // only lends the rock its camera shake; the run is job 21
            SceneList.Obj("MoveSample", typeof(MoveSample));
            SceneList.Obj("RotateSample", typeof(RotateSample));
            SceneList.Obj("Info", typeof(SampleInfo), typeof(FPS));
            SceneList.Obj("Board", typeof(BillBoard));
            SceneList.Obj("Turn", typeof(TrunAround)).GetComponent<TrunAround>().direction = new Vector3(0, 0, 3);
            SceneList.Obj("Npc", typeof(Animation), typeof(NpcAnimControll));
            SceneList.Obj("Ball/qiu", typeof(Animation));
            SceneList.Obj("Ball", typeof(NpcBallControll));
            SceneList.Obj("Obstacle", typeof(NpcMoveController));
            SceneList.Obj("Up", typeof(NpcMoveUpController));
            SceneList.Obj("Up/Collider").SetActive(false);
            SceneList.Obj("MoGu", typeof(UIMoGuControll));
            SceneList.Obj("Rock", typeof(RockMonsterControll)).transform.localPosition = new Vector3(3, 20, 5);
            ButtonEffect shine = SceneList.Obj("Shine", typeof(ButtonEffect)).GetComponent<ButtonEffect>();
            shine.StartPosition = new Vector3(-100, 0, 0);
            shine.OverPosition = new Vector3(100, 0, 0);
            shine.Duration = 2f;
            SceneList.Obj("Light", typeof(UISprite), typeof(SpriteEffectLight));
        });
        Func<string, Transform> T = path => Engine.FindExisting(path).transform;
        bool npcPlayed = false;
        // Frames are run until Time.time reaches t, with a 1e-4 margin for float drift. The NPC
        // animation is sampled on every frame because it may have stopped again before any
        // checkpoint.
        Action<float> until = t => { while (Time.time < t - 1e-4f) { Engine.Frame(); npcPlayed |= Find<Animation>("Npc").isPlaying; } };
        Find<NpcBallControll>("Ball").PlayBallAnim(Vector3.forward);
        Find<SpriteEffectLight>("Light").Shark();
        Find<RockMonsterControll>("Rock").StartMove(Engine.FindExisting("Player").GetComponent<CACTORManager>());
        // The click is queued for the OnGUI button, and the sample is expected to answer it with
        // Application.OpenURL, which the engine writes to its log.
        Engine.ClickGui("http://itween.pixelplacement.com");

        until(1f);
        Assert.InRange(T("MoveSample").position.x, 1.9f, 2f);
        Assert.Contains("Button: http://itween.pixelplacement.com", Engine.GuiText);
        Assert.Contains("Application.OpenURL http://itween.pixelplacement.com", Engine.Log);
        Assert.Equal(T("Main Camera").rotation, T("Board").rotation);
        Assert.Equal(75f, T("Turn").eulerAngles.z, 3);
        Assert.True(Find<Animation>("Ball/qiu").isPlaying);
        Assert.Equal(0f, Find<UISprite>("Light").alpha);
        Assert.InRange(T("Shine").localPosition.x, -30f, 45f);
        Assert.InRange(Find<UISprite>("Shine").fillAmount, 0.65f, 0.75f); // grew at 1 per s while left of -30, held since
        until(1.5f);
        // The FPS label reads 50, which matches 0.02 s frames.
        Assert.Contains("Label:   FPS : 50.00", Engine.GuiText);
        Assert.InRange((T("RotateSample").rotation * Vector3.forward).z, -0.1f, 0.1f);
        Assert.Equal(1f, Find<UISprite>("Light").alpha);
        Assert.True(Find<UISprite>("Shine").invert);
        until(2.2f);
        Assert.InRange(T("MoveSample").position.x, 0f, 0.1f);
        // By 2.2 s the rock has dropped from y 20 to -10, spawned its smoke child, and started an
        // iTween shake on the main camera.
        Assert.Equal(new Vector3(3, -10, 5), T("Rock").localPosition);
        Assert.Equal("yan(Clone)", T("Rock").GetChild(0).name);
        Assert.NotNull(Engine.FindExisting("Main Camera").GetComponent<iTween>());
        Assert.Equal(16f, T("Ball").position.z, 2);
        Assert.True(npcPlayed);
        // Shine is back left of -30 with invert cleared, so with its 2 s duration it has gone out
        // and back again.
        Assert.True(T("Shine").localPosition.x < -30f && !Find<UISprite>("Shine").invert);
        until(4.5f);
        Assert.InRange((T("RotateSample").rotation * Vector3.forward).z, 0.99f, 1f);
        Assert.Equal(new Vector3(200, 60, 0), T("Up").position);
        Assert.True(Engine.FindExisting("Up/Collider").activeSelf);
        until(7.5f);
        // The ball has moved from z 16 at 2.2 s to 400, and the obstacle has reached its target
        // height of 300.
        Assert.Equal(400f, T("Ball").position.z, 2);
        Assert.Equal(300f, T("Obstacle").localPosition.y, 2);
        Assert.InRange(T("Obstacle").localPosition.x, 250f, 350f);
        Assert.Equal(40f, Math.Abs(T("Obstacle").localPosition.z), 2);
        Assert.True(T("MoGu").position.y < 0f);
        Assert.Empty(Engine.Errors);
    }
}
