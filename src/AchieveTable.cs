/*
 * Reads achievement rows from table text into AchieveTable objects kept by a singleton manager.
 * LoadText passes the content through TABLE_READER, then walks the list of cells with one shared
 * index, and each new row's ReadText takes its cells and moves the index on. GetAchieveList hands
 * out that same list.
 */
using System.Collections.Generic;
using Game.Base;
using UnityEngine;

public class AchieveTable : TableBase
{
    private int m_iID;
    private string m_strDesc;
    private int m_iAimNum;
    private int m_iRewardType;
    private int m_iRewardNum;


    public int ID
    {
        get
        {
            return m_iID;
        }
    }

    public string DESC
    {
        get
        {
            return m_strDesc;
        }
    }

    public int AimNumber
    {
        get
        {
            return m_iAimNum;
        }
    }

    public int RewardType
    {
        get
        {
            return m_iRewardType;
        }
    }

    public int RewardNumber
    {
        get
        {
            return m_iRewardNum;
        }
    }

    /// <summary>
    /// Cells are read in a fixed order, five per row: ID, description, target number, reward type,
    /// reward number.
    /// </summary>
    public override void ReadText(List<string> info, ref int index)
    {
        m_iID = INT(info[index++]);
        m_strDesc = STRING(info[index++]);
        m_iAimNum = INT(info[index++]);
        m_iRewardType = INT(info[index++]);
        m_iRewardNum = INT(info[index++]);
    }

}

public class AchieveTableManager : Singleton<AchieveTableManager>
{
    private List<AchieveTable> m_list = new List<AchieveTable>();

    public void LoadText(string content)
    {
        try
        {
            m_list.Clear();

            List<string> lst = TABLE_READER.LOAD_CSV(content);
            lst = TABLE_READER.SPLIT_EMPTY(lst);

            int iIndex = 0;
            // With 12 cells, rows start at 0 and 5, then the third row reads cells 10 and 11 and
            // indexing cell 12 throws, so the catch below ends the load with two rows kept.
            while (iIndex < lst.Count)
            {
                AchieveTable row = new AchieveTable();
                row.ReadText(lst, ref iIndex);
                m_list.Add(row);
            }
        }
        catch
        {
            Debug.LogError("成就配置表读取错误");
        }
    }

    public List<AchieveTable> GetAchieveList()
    {
        return m_list;
    }
}
