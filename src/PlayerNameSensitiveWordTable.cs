/*
 * Reads the nickname sensitive word table: each row is one PlayerNameSensitiveWordTable holding a
 * single word, and the singleton manager keeps all rows in a list and logs an error if reading
 * throws.
 */
using System.Collections.Generic;
using Game.Base;
using UnityEngine;

public class PlayerNameSensitiveWordTable : TableBase
{
    private string m_strSensitiveWord;  //昵称敏感词

    public string SensitiveWord
    {
        get { return m_strSensitiveWord; }
    }

    /// <summary>
    /// 每行一个单元格：敏感词
    /// </summary>
    public override void ReadText(List<string> lstInfo, ref int index)
    {
        // Takes exactly one cell and moves index past it, so the reader's next read starts at the
        // cell after it.
        m_strSensitiveWord = STRING(lstInfo[index++]);
    }
}

public class PlayerNameSensitiveWordTableManager : Singleton<PlayerNameSensitiveWordTableManager>
{
    private List<PlayerNameSensitiveWordTable> m_list = new List<PlayerNameSensitiveWordTable>();

    /// <summary>
    /// 读取文件
    /// </summary>
    public void LoadText(string content)
    {
        try
        {
            // Cleared first, so a second load replaces the earlier words.
            m_list.Clear();

            TABLE_READER.READ_ROWS(content, m_list);
        }
        catch
        {
            Debug.LogError("敏感词配置表读取错误");
        }
    }

    public List<PlayerNameSensitiveWordTable> GetAll()
    {
        // The live list, not a copy.
        return m_list;
    }
}
