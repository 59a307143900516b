/*
 * Loads gift rows into a singleton list. LoadText gets cells from TABLE_READER and lets each new
 * GiftTable take three of them (ID, name, number) through ReadText, advancing one shared index
 * until the cells run out.
 */
using System.Collections.Generic;
using Game.Base;

public class GiftTable : TableBase
{
    private int m_id;

    private string m_name;

    private int m_number;

    public int ID
    {
        get { return m_id; }
    }

    public string Name
    {
        get { return m_name; }
    }

    public int Number
    {
        get { return m_number; }
    }

    public override void ReadText(List<string> lstInfo, ref int index)
    {
        m_id = INT(lstInfo[index++]);
        m_name = STRING(lstInfo[index++]);
        m_number = INT(lstInfo[index++]);
    }
}

public class GiftTableManager :Singleton<GiftTableManager>
{
    private List<GiftTable> list = new List<GiftTable>();


    /// <summary>
    /// 读取文件
    /// </summary>
    public void LoadText(string content)
    {
        try
        {
            // Cleared first, so a reload replaces the earlier rows.
            list.Clear();

            List<string> lst = TABLE_READER.LOAD_CSV(content);
            lst = TABLE_READER.SPLIT_EMPTY(lst);

            int iIndex = 0;
            while (iIndex < lst.Count)
            {
                GiftTable row = new GiftTable();
                row.ReadText(lst, ref iIndex);              
                list.Add(row);
            }
        }
        catch
        {
            // Any read error is reported through GUITips, and rows added before the error stay in
            // the list.
            GUITips.ShowInfo("礼盒配置表读取错误", 2, null);
        }
    }

    public List<GiftTable> GetGiftList()
    {
        return list;
    }
}
