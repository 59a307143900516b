/*
 * Holds game-wide settings and numeric identifiers as static fields: device and channel strings, a
 * resource suffix, the fixed time step, layer indices, a login URL prefix, and id groups for
 * actors, maps, effects and UI effects, each group in its own hundred range.
 */
using UnityEngine;

public class GAME_DEFINE
{
    public static string DEVICE_ID          = string.Empty;
    public static string CHANNEL_NAME       = string.Empty;
    public static string RESOURCE_POST      = ".res";

    /// <summary>
    /// One thirtieth of a second, about 0.0333.
    /// </summary>
    public const float FPS_FIXED            = 1.0f / 30.0f;
    public const int U3D_OBJECT_LAYER_UI    = 0;
    public const int U3D_OBJECT_LAYER_MODEL = 1;

    public const string SESSION_LOGIN_PATH  = "http://www.gamehost.example/game/index.php?r=";

    public const int VERSION                = 1;

    public static int CACTOR_MALIAO         = 0;
    public static int CACTOR_MALIAO7        = 1;
    public static int CACTOR_MALIAO6        = 2;
    public static int CACTOR_BOSS_DRAGON    = 3;

    public static int MAP_1                 = 100;
    public static int MAP_2                 = 101;
    public static int MAP_3                 = 102;

    public static int GFX_SPLASH            = 201;
    public static int GFX_FIRE              = 202;

    public static int UI_GFX_COIN           = 301;

    public static void Load()
    {
    }
}
