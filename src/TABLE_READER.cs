/*
 * Turns comma-separated table text into row objects: LOAD_CSV flattens every line after the header
 * into one list of trimmed cells, SPLIT_EMPTY drops the empty ones, and READ_ROWS hands that list
 * to one new row after another, each of which reads its own cells and moves a shared index past
 * them.
 */
using System.Collections.Generic;

/// <summary>
/// 配置表读取。表是逗号分隔的文本：第一行是列名，之后每行一条记录。
/// </summary>
public class TABLE_READER
{
    /// <summary>
    /// 按行读出所有单元格，跳过第一行列名，返回按行依次排列的单元格列表
    /// </summary>
    public static List<string> LOAD_CSV(string content)
    {
        List<string> lst = new List<string>();
        string[] arrLine = content.Replace("\r", string.Empty).Split('\n');
        for (int i = 1; i < arrLine.Length; i++)
        {
            foreach (string cell in arrLine[i].Split(','))
            {
                // Trimming happens before SPLIT_EMPTY runs, so a cell of only spaces becomes empty
                // and is dropped as well.
                lst.Add(cell.Trim());
            }
        }
        return lst;
    }

    /// <summary>
    /// 读出表的所有行加入lst：单元格排成一个列表，每行的ReadText读过自己的单元格；出错时已读的行留在lst里
    /// </summary>
    public static void READ_ROWS<T>(string content, List<T> lst) where T : TableBase, new()
    {
        // Rows are not kept apart here, so a blank middle cell shifts later values: "1,,x,5"
        // yields only three cells, and the next row then starts one cell early.
        List<string> cells = SPLIT_EMPTY(LOAD_CSV(content));
        int iIndex = 0;
        // Each ReadText must move iIndex forward, or this loop never ends.
        while (iIndex < cells.Count)
        {
            T row = new T();
            row.ReadText(cells, ref iIndex);
            lst.Add(row);
        }
    }

    /// <summary>
    /// 去掉空单元格（空行、行尾多余的逗号）
    /// </summary>
    public static List<string> SPLIT_EMPTY(List<string> lst)
    {
        List<string> lstResult = new List<string>();
        foreach (string cell in lst)
        {
            if (!string.IsNullOrEmpty(cell))
            {
                lstResult.Add(cell);
            }
        }
        return lstResult;
    }
}
