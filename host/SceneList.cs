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

    /// <summary>UI root of every scene: the root, the tips dialog and the UI camera with its five AudioSources.</summary>
    static GameObject UIRootObj(params Type[] scripts)
    {
        GameObject root = Obj("UI Root", typeof(UIRoot), typeof(GUITips));
        foreach (Type s in scripts) root.AddComponent(s);
        GameObject cam = Obj("UI Root/Camera", typeof(Camera));
        for (int i = 0; i < 5; i++) cam.AddComponent<AudioSource>();
        return root;
    }

    static void Login()
    {
        UIRootObj(typeof(Login));
    }

    static void SenceLoading()
    {
        UIRootObj();
        Obj("UI Root/loading", typeof(GUILoading));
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
    }
}
