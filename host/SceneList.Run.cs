// The scene list, continued: the run scene.
using System;
using UnityEngine;

public static partial class SceneList
{
    static void Scene_1()
    {
        // HUD (MainApp2, CACTORManager): labels, item buttons, state bar, banners, in-run pack offer.
        MainApp2 app = UIRootObj(typeof(MainApp2)).GetComponent<MainApp2>();
        const string C = "UI Root/Anchor_Center/";
        Obj(C + "PauseBtn", typeof(UISprite), typeof(UIButton), typeof(BoxCollider));
        Obj(C + "SprintBtn/DoubleCoin", typeof(UISprite), typeof(UIButton), typeof(BoxCollider));
        Obj(C + "SprintBtn/DoubleCoin/doubleLab", typeof(UILabel));
        Obj(C + "SprintBtn/Sprint300", typeof(UISprite), typeof(UIButton), typeof(BoxCollider));
        Obj(C + "SprintBtn/Sprint300/sprintLab", typeof(UILabel));
        Obj(C + "ShireSpr", typeof(UISprite)).SetActive(false);
        Obj(C + "TimeCutDown", typeof(UILabel)).SetActive(false);
        Obj(C + "ScoreLab", typeof(UILabel));
        Obj(C + "ScoreLab/DoubleCoin/DoubleLab", typeof(UILabel));
        Obj(C + "MeterLab", typeof(UILabel));
        Obj(C + "HighScoreLab", typeof(UILabel));
        // MainApp2's item slots: 0 magnet (10001), 1 red mushroom (10003), 2 faster, 3 shield (10002).
        app.itemObjs = new UIButton[4];
        app.itemObjsGrays = new UISprite[4];
        app.itemCountObj = new UILabel[4];
        app.itemBgObjs = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject item = Obj(C + "ItemObjs/Item" + i, typeof(UISprite), typeof(UIButton), typeof(BoxCollider));
            app.itemObjs[i] = item.GetComponent<UIButton>();
            app.itemBgObjs[i] = item;
            app.itemObjsGrays[i] = Obj(C + "ItemObjs/Item" + i + "/Gray", typeof(UISprite)).GetComponent<UISprite>();
            app.itemCountObj[i] = Obj(C + "ItemObjs/Item" + i + "/Count", typeof(UILabel)).GetComponent<UILabel>();
        }
        StateControll state = Obj(C + "StateControll", typeof(StateControll)).GetComponent<StateControll>();
        state.stateObj = Obj(C + "StateControll/State", typeof(UISprite));
        state.stateObj.SetActive(false);
        state.proGressBar = Obj(C + "StateControll/Bar", typeof(UISprite)).GetComponent<UISprite>();
        GameObject harder = Obj(C + "HarderTip", typeof(UISprite));
        harder.SetActive(false);
        Obj("UI Root/ReadGo", typeof(UISprite));
        Obj("UI Root/TASKTIPS", typeof(UISprite), typeof(TweenPosition), typeof(TASKTIPS));
        Obj("UI Root/TASKTIPS/desc", typeof(UILabel));
        Obj("UI Root/DIS_INFO", typeof(UISprite), typeof(TweenPosition), typeof(GUIDisInfo));
        Obj("UI Root/DIS_INFO/Label", typeof(UILabel));
        GameObject buy = Obj("UI Root/UI_BUYITEM", typeof(GUIBuyItem));
        app.m_GameBugItem = buy.GetComponent<GUIBuyItem>();
        app.m_GameBugItem.itemTypeSpr = Obj("UI Root/UI_BUYITEM/type", typeof(UISprite)).GetComponent<UISprite>();
        app.m_GameBugItem.buyBtn = Obj("UI Root/UI_BUYITEM/btn_buy", typeof(UISprite), typeof(UIButton), typeof(BoxCollider)).GetComponent<UIButton>();
        app.m_GameBugItem.closeBtn = Obj("UI Root/UI_BUYITEM/btn_close", typeof(UISprite), typeof(UIButton), typeof(BoxCollider)).GetComponent<UIButton>();
        buy.SetActive(false);

        // The runner: hero model goes under PlayerRotation/PlayerMesh (InitCactorType).
        GameObject player = Obj("Player", typeof(CACTORManager), typeof(ControllerScript), typeof(InGameScript), typeof(MenuScript),
            typeof(SwipeControls), typeof(PowerupsMainController));
        Obj("Player/PlayerRotation/PlayerMesh");
        Obj("Player/BlobShadowPlane");
        ControllerScript control = player.GetComponent<ControllerScript>();
        control.sruondEff = new[] { Obj("Player/PlayerRotation/Eff0", typeof(ParticleSystem)).GetComponent<ParticleSystem>(),
            Obj("Player/PlayerRotation/Eff1", typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
        control.mIsShowHarderObj = harder;
        Obj("PlayerFrontCollider", typeof(BoxCollider), typeof(PlayerFrontColliderScript));
        Obj("Enemy", typeof(EnemyController));
        Obj("Enemy/longgui", typeof(Animator));
        Obj("guike");
        // Start view: sends the chosen hero and, 2 s later, the start message to Player.
        Obj("StartGameView", typeof(StartGameViewControll));

        // The track builder. ObstacleData first: its own Start draws the piece names, and MapPrefabsData's Start draws
        // them again just before it fills the piece cache from them. Men (the theme's end marker) and Gate are prefabs.
        ObstacleData data = Obj("MapContian", typeof(ObstacleData), typeof(MapViewScript), typeof(MapPrefabsData),
            typeof(VacuumShaders.CurvedWorld.CurvedWorld_GlobalController)).GetComponent<ObstacleData>();
        data.Men = PrefabPart("MapRes/Men", "");
        data.Gate = PrefabPart("MapRes/Gate", "");
        Obj("SoundManager", typeof(SoundManager));
        Obj("Main Camera", typeof(Camera), typeof(CameraController)).tag = "MainCamera";

        // Prefabs the run instantiates, with what the code reads of them: the tutorial arrows (inspector fields) and
        // the tutorial's five marks along the first straight, where the player is stopped for each swipe.
        NewPlayGrid grid = PrefabPart("UI/NewPlayerGrid", "", typeof(NewPlayGrid)).GetComponent<NewPlayGrid>();
        grid.sZTSpr = PrefabPart("UI/NewPlayerGrid", "finger", typeof(UISprite), typeof(Animation));
        grid.jianTouStrObj = PrefabPart("UI/NewPlayerGrid", "arrows");
        grid.jTouSpr = PrefabPart("UI/NewPlayerGrid", "arrows/head", typeof(UISprite)).GetComponent<UISprite>();
        grid.jianTouStr = new UISprite[5];
        for (int i = 0; i < 5; i++) grid.jianTouStr[i] = PrefabPart("UI/NewPlayerGrid", "arrows/" + i, typeof(UISprite)).GetComponent<UISprite>();
        TaskRows();
        string[] marks = { "UpM", "DownM", "LeftM", "RightM", "Obstacle_BuffM" };
        for (int i = 0; i < marks.Length; i++) PrefabPart("OBJECT/NewPlayObj", marks[i]).transform.localPosition = new Vector3(600 * (i + 1), 0, 0);

        // End of a run: the boss's thrown items, batted back through their "Collider3" (tag Boss, with the "Tips" mark
        // beside it); the challenge HUD (UI/UI_Challenge) and its inspector fields.
        for (int i = 1; i <= 7; i++) { PrefabPart("OBJECT/Item" + i, "Collider3").tag = "Boss"; PrefabPart("OBJECT/Item" + i, "Tips"); }
        GUIGameChallenge ch = PrefabPart("UI/UI_Challenge", "", typeof(GUIGameChallenge)).GetComponent<GUIGameChallenge>();
        ch.countLab = new UILabel[3];
        ch.dataStar = new UISprite[3];
        for (int i = 0; i < 3; i++)
        {
            ch.countLab[i] = PrefabPart("UI/UI_Challenge", "aim" + i, typeof(UILabel)).GetComponent<UILabel>();
            ch.dataStar[i] = PrefabPart("UI/UI_Challenge", "star" + i, typeof(UISprite), typeof(Animation)).GetComponent<UISprite>();
            ch.dataStar[i].spriteName = "xingxing_10";   // an unlit star; "xingxing_11" is lit
        }
        ch.timeLab = PrefabPart("UI/UI_Challenge", "time", typeof(UILabel)).GetComponent<UILabel>();
        ch.scrollBarSpr = PrefabPart("UI/UI_Challenge", "bar", typeof(UISprite)).GetComponent<UISprite>();
        ch.scrollBarTrans = PrefabPart("UI/UI_Challenge", "bar/mark").transform;
    }
}
