/*
 * Reads the rank table: each RankTable row reads an ID and a name from the cells, and the
 * singleton manager fills its list from the text, logging an error if reading throws.
 */
using System.Collections.Generic;
using Game.Base;
using UnityEngine;

public class RankTable : TableBase
{
    private int m_iID;          //段位编号
    private string m_strName;   //段位名字

    /// <summary>
    /// 每行两个单元格：编号、名字
    /// </summary>
    public override void ReadText(List<string> lstInfo, ref int index)
    {
        // The cells are read in a fixed order, ID first and then name, and index ends two cells
        // further on.
        m_iID = INT(lstInfo[index++]);
        m_strName = STRING(lstInfo[index++]);
    }
}

public class RankTableManager : Singleton<RankTableManager>
{
    private List<RankTable> m_list = new List<RankTable>();

    /// <summary>
    /// 读取文件
    /// </summary>
    public void LoadText(string content)
    {
        try
        {
            // Cleared first, so a second load replaces the earlier rows.
            m_list.Clear();

            TABLE_READER.READ_ROWS(content, m_list);
        }
        catch
        {
            Debug.LogError("段位配置表读取错误");
        }
    }
}
