/*
 * Holds the challenge level reward rows in a singleton list; LoadText parses the text into rows
 * and logs an error if reading throws.
 */
using System.Collections.Generic;
using Game.Base;
using UnityEngine;

/// <summary>
/// 挑战关卡奖励表，行是MapAwardTable，第N行是第N+1关
/// </summary>
public class MapAwardTableManager : Singleton<MapAwardTableManager>
{
    private List<MapAwardTable> m_list = new List<MapAwardTable>();

    /// <summary>
    /// 读取文件
    /// </summary>
    public void LoadText(string content)
    {
        try
        {
            // Clearing first makes a repeated load replace the rows instead of adding to them.
            m_list.Clear();

            TABLE_READER.READ_ROWS(content, m_list);
        }
        catch
        {
            Debug.LogError("关卡奖励配置表读取错误");
        }
    }

    public List<MapAwardTable> GetMapAwardList()
    {
        // Returns the stored list itself, so a change made by the caller changes the table.
        return m_list;
    }
}
