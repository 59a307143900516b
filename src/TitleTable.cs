/*
 * Holds rows with an ID and a name, read from comma-separated text into a singleton manager's list
 * that each LoadText clears first.
 */
using System.Collections.Generic;
using Game.Base;
using UnityEngine;

public class TitleTable : TableBase
{
    private int m_iID;          //称号编号
    private string m_strName;   //称号名字

    /// <summary>
    /// 每行两个单元格：编号、名字
    /// </summary>
    public override void ReadText(List<string> lstInfo, ref int index)
    {
        // Two cells are taken per row, so a dropped blank cell pairs this row's ID with a cell
        // from the next row.
        m_iID = INT(lstInfo[index++]);
        m_strName = STRING(lstInfo[index++]);
    }
}

public class TitleTableManager : Singleton<TitleTableManager>
{
    private List<TitleTable> m_list = new List<TitleTable>();

    /// <summary>
    /// 读取文件
    /// </summary>
    public void LoadText(string content)
    {
        try
        {
            m_list.Clear();

            TABLE_READER.READ_ROWS(content, m_list);
        }
        catch
        {
            Debug.LogError("称号配置表读取错误");
        }
    }
}
