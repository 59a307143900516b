/*
 * Stores the device's unique identifier in GAME_DEFINE and then calls GAME_DEFINE.Load.
 */
using UnityEngine;

/// <summary>
/// 游戏基本设置
/// </summary>
public class GAMESET
{
    public static void Init()
    {
        GAME_DEFINE.DEVICE_ID = SystemInfo.deviceUniqueIdentifier;
        GAME_DEFINE.Load();
    }
}
