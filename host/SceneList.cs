// The scene list the engine host fills: for each scene, which named objects carry which of the game's scripts,
// and the component sets the code indexes. Nothing else of a scene (art, layout) is written.
using System;
using UnityEngine;

public static partial class SceneList
{
    public static void Fill()
    {
        // Build order: InGameScript loads level 0, the title.
        Engine.Scenes["Login"] = Login;
        Engine.Scenes["SenceLoading"] = SenceLoading;
        Engine.Scenes["GUIScene"] = GUIScene;
        Engine.Scenes["Scene_1"] = Scene_1;
    }

    /// <summary>Makes the object at a '/'-path (its parents too, if missing) and adds the given components.</summary>
    public static GameObject Obj(string path, params Type[] components)
    {
        Transform parent = null;
        GameObject go = null;
        foreach (string name in path.Split('/'))
        {
            Transform t = null;
            if (parent != null)
            {
                for (int i = 0; i < parent.childCount && t == null; i++) if (parent.GetChild(i).name == name) t = parent.GetChild(i);
            }
            else
            {
                foreach (GameObject r in Engine.Roots) if (r.name == name) t = r.transform;
            }
            if (t == null)
            {
                t = new GameObject(name).transform;
                t.parent = parent;
            }
            parent = t;
            go = t.gameObject;
        }
        foreach (Type c in components) go.AddComponent(c);
        return go;
    }

    /// <summary>The part at a '/'-path inside a prefab that Resources.Load gives (made if missing, "" = the prefab itself),
    /// with the given components (each added once), as the prefab would hold them.</summary>
    public static GameObject PrefabPart(string prefab, string path, params Type[] components)
    {
        Transform t = ((GameObject)Resources.Load(prefab)).transform;
        if (path.Length > 0) t = t.Find(path);
        foreach (Type c in components) if (t.gameObject.GetComponents(c).Length == 0) t.gameObject.AddComponent(c);
        return t.gameObject;
    }

    /// <summary>UI root of every scene: the root, the tips dialog and the UI camera with its five AudioSources (with the
    /// clips the editor gives the UI sounds).</summary>
    static GameObject UIRootObj(params Type[] scripts)
    {
        GameObject root = Obj("UI Root", typeof(UIRoot), typeof(GUITips));
        foreach (Type s in scripts) root.AddComponent(s);
        GameObject cam = Obj("UI Root/Camera", typeof(Camera));
        for (int i = 0; i < 5; i++) cam.AddComponent<AudioSource>().clip = new AudioClip();
        return root;
    }

    /// <summary>The task window (in the menu and in a run's pause) indexes three rows.</summary>
    static void TaskRows()
    {
        for (int i = 0; i < 3; i++) PrefabPart("UI/UI_TASK", "window/list/item_" + i, typeof(TaskItem));
    }

    static void Login()
    {
        UIRootObj(typeof(Login));
    }

    static void SenceLoading()
    {
        UIRootObj();
        Obj("UI Root/loading", typeof(GUILoading));
        Obj("UI Root/loading/tips", typeof(UILabel), typeof(ShowTips));
    }

    static void GUIScene()
    {
        UIRootObj(typeof(MainApp), typeof(GUIUIGuide));
        Obj("UI Root/UI_MAIN", typeof(GUIMainMono));
        for (int i = 0; i < 3; i++) Obj("UI Root/UI_MAIN/roleproperty/avatar/avatar_" + i, typeof(GUIComponentEvent), typeof(UISprite), typeof(UIButton));
        Obj("UI Root/UI_TOP", typeof(GUITopMono));
        Obj("UI Root/UI_POWERGIFT", typeof(GUIPowerGift));
        Obj("UI Root/UI_OVERFLOWGIFT", typeof(GUIOverFlowGift));
        Obj("SoundManager", typeof(SoundManager));
        Obj("3D");
        Obj("Main Camera", typeof(Camera)).tag = "MainCamera";
        // Achievements, tasks, challenge map: the rows, items and gates the screens index.
        for (int i = 1; i <= 3; i++) PrefabPart("UI/UI_ACHIEVE_ITEM", "star/" + i, typeof(UISprite));
        TaskRows();
        for (int i = 1; i <= 30; i++)
        {
            PrefabPart("UI/UI_MAP", "map/bg_0/gate/" + i, typeof(UISprite), typeof(UIButton), typeof(BoxCollider), typeof(MapItem));
            for (int s = 1; s <= 3; s++) PrefabPart("UI/UI_MAP", "map/bg_0/gate/" + i + "/star_" + s, typeof(UISprite));
        }
        // Role screen: a skill row's five level stars.
        for (int i = 1; i <= 5; i++) PrefabPart("UI/UI_SKILL_ITEM", "skilllevel/star_" + i, typeof(UISprite));
    }
}
