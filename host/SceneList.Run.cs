// The scene list, continued: the run scene.
using System;
using UnityEngine;

public static partial class SceneList
{
    static void Scene_1()
    {
        UIRootObj(typeof(MainApp2));
        Obj("Player", typeof(CACTORManager), typeof(ControllerScript), typeof(InGameScript), typeof(SwipeControls), typeof(PowerupsMainController));
        Obj("PlayerFrontCollider", typeof(PlayerFrontColliderScript), typeof(BoxCollider));
        Obj("Enemy", typeof(EnemyController));
        Obj("MapContian", typeof(MapPrefabsData), typeof(MapViewScript), typeof(ObstacleData));
        Obj("SoundManager", typeof(SoundManager));
        Obj("Main Camera", typeof(Camera), typeof(CameraController)).tag = "MainCamera";
    }
}
