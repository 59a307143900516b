/*
 * Holds rows of a four-column table (ID, type, description, target amount), filled by a singleton
 * manager that reloads them from text through TABLE_READER and hands out the list.
 */
using System.Collections.Generic;
using Game.Base;
using UnityEngine;

public class TaskTable : TableBase
{
    private int m_iID;          //任务编号 1-9
    private int m_iTypeID;      //任务难度类型 1-3
    private string m_strDesc;   //描述
    private int m_iAimNum;      //目标数量

    public int ID
    {
        get { return m_iID; }
    }

    public int TypeID
    {
        get { return m_iTypeID; }
    }

    public string Desc
    {
        get { return m_strDesc; }
    }

    public int AimNumber
    {
        get { return m_iAimNum; }
    }

    /// <summary>
    /// 每行四个单元格：编号、类型、描述、目标数量
    /// </summary>
    public override void ReadText(List<string> lstInfo, ref int index)
    {
        // Each read moves index forward by one cell, so the order of these four lines must match
        // the column order of the table.
        m_iID = INT(lstInfo[index++]);
        m_iTypeID = INT(lstInfo[index++]);
        m_strDesc = STRING(lstInfo[index++]);
        m_iAimNum = INT(lstInfo[index++]);
    }
}

public class TaskTableManager : Singleton<TaskTableManager>
{
    private List<TaskTable> m_list = new List<TaskTable>();

    /// <summary>
    /// 读取文件
    /// </summary>
    public void LoadText(string content)
    {
        try
        {
            // Clearing first makes a reload replace the list rather than append to it; if parsing
            // throws partway, the rows read before the error stay.
            m_list.Clear();

            TABLE_READER.READ_ROWS(content, m_list);
        }
        catch
        {
            Debug.LogError("任务配置表读取错误");
        }
    }

    public List<TaskTable> GetTaskList()
    {
        // This is the manager's own list, so a caller's changes show up here and a later LoadText
        // empties what the caller holds.
        return m_list;
    }
}
