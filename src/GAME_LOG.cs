using UnityEngine;

/// <summary>
/// 日志输出
/// </summary>
public class GAME_LOG
{
    public static void ERROR(string str)
    {
        Debug.LogError(str);
    }
}
