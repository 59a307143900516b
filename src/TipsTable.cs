/*
 * Holds rows of a one-column text table, read through TABLE_READER into a singleton manager that
 * reloads them and returns its list.
 */
using System.Collections.Generic;
using Game.Base;
using UnityEngine;

public class TipsTable : TableBase
{
    private string m_strInfo;   //提示内容

    public string Info
    {
        get { return m_strInfo; }
    }

    /// <summary>
    /// 每行一个单元格：提示内容
    /// </summary>
    public override void ReadText(List<string> lstInfo, ref int index)
    {
        m_strInfo = STRING(lstInfo[index++]);
    }
}

public class TipsTableManager : Singleton<TipsTableManager>
{
    private List<TipsTable> m_list = new List<TipsTable>();

    /// <summary>
    /// 读取文件
    /// </summary>
    public void LoadText(string content)
    {
        try
        {
            // A failure is only logged; the rows read before it stay, and each new load starts
            // from an empty list.
            m_list.Clear();

            TABLE_READER.READ_ROWS(content, m_list);
        }
        catch
        {
            Debug.LogError("提示配置表读取错误");
        }
    }

    public List<TipsTable> GetTipsList()
    {
        // The caller gets the manager's own list, not a copy.
        return m_list;
    }
}
