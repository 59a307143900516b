using UnityEngine;

/// <summary>
/// 游戏时间
/// </summary>
public class GAME_TIME
{
    /// <summary>
    /// 游戏开始以来的时间（秒），按固定步长推进
    /// </summary>
    public static float TIME_FIXED()
    {
        return Time.time;
    }
}
