/*
 * Parses hero rows from table text, where several cells pack lists with '|' and ';'.
 * HeroTableManager.LoadText gets the cells from TABLE_READER and lets each new HeroTable.ReadText
 * take the base class's cells and then its own ten through one shared index. Type IDs, prices and
 * price types fill three-slot arrays, and max-level costs fill a four-slot array, in cell order.
 * Skill values and skill costs go into dictionaries keyed by skill number, with SkillMaxLevel kept
 * in step with SkillData.
 */
using System.Collections.Generic;
using Game.Base;

public class HeroTable : TableBase
{
    private int m_id;       //ID编号

    private string m_name;  //人物名字

    private string[] m_arrDesc; //描述文字

    private Dictionary<int, List<int>> m_dicSkillData;  //技能数据

    private List<int> m_lstSkillMaxLevel;    //技能最高等级

    private Dictionary<int, List<int>> m_dicSkillCost;  //技能升级的要消耗的材料数量

    private int[] m_arrTypeId = new int[3];  //这个角色在所以游戏里面也是角色、气球、宠物的ID

    private int[] m_arrPrice = new int[3]; //角色价格    针对商店角色类型 第一个是角色 第二个是气球 第三个是宠物

    private int[] m_arrPriceType = new int[3]; //角色价格类型 第一个是角色 第二个是气球 第三个是宠物

    private int[] m_iMaxLevelCost = new int[4];    //技能满级所需消耗的材料数量 4 5 6 7

    private int m_iCollectNum;  //角色解锁条件

    /// <summary>
    /// The collections are made once here so ReadText can clear and refill them.
    /// </summary>
    public HeroTable()
    {
        m_dicSkillData = new Dictionary<int, List<int>>();
        m_dicSkillCost = new Dictionary<int, List<int>>();
        m_lstSkillMaxLevel = new List<int>();
    }


    public int ID
    {
        get { return m_id; }
    }

    /// <summary>
    /// 角色类型
    /// </summary>
    public int[] arrTypeID
    {
        get { return m_arrTypeId; }
    }


    /// <summary>
    /// 角色名字
    /// </summary>
    public string Name
    {
        get { return m_name; }
    }

    /// <summary>
    /// 角色描述
    /// </summary>
    public string[] Desc
    {
        get { return m_arrDesc; }
    }

    public int[] Price
    {
        get
        {

            return m_arrPrice;
        }
    }
    public int[] PriceType
    {
        get { return m_arrPriceType; }
    }

    /// <summary>
    /// 技能相关数据
    /// </summary>
    public Dictionary<int, List<int>> SkillData
    {
        get { return m_dicSkillData; }
    }

    /// <summary>
    /// 技能最高等级
    /// </summary>
    public List<int> SkillMaxLevel
    {
        get { return m_lstSkillMaxLevel; }
    }


    /// <summary>
    /// 技能升级的消耗数
    /// </summary>
    public Dictionary<int, List<int>> SkillCost
    {
        get { return m_dicSkillCost; }
    }


    public int[] MaxLevelCost
    {
        get { return m_iMaxLevelCost; }
    }


    public int CollectNum
    {
        get { return m_iCollectNum; }
    }

    public override void ReadText(List<string> lstInfo, ref int index)
    {
        // Runs first, so any cells the base class reads come before the ID cell.
        base.ReadText(lstInfo, ref index);
        // Clearing keeps a re-read object from carrying over entries or hitting duplicate keys.
        m_dicSkillData.Clear();
        m_dicSkillCost.Clear();
        m_lstSkillMaxLevel.Clear();

        m_id = INT(lstInfo[index++]);
        string strTypeID = STRING(lstInfo[index++]);

        // Example: "3|7|12" gives type IDs 3, 7 and 12; slots not reached keep 0.
        string[] arr = strTypeID.Split('|');

        int iIndex = 0;
        foreach (string t in arr)
        {
            // An empty piece, as from "1||2" or a trailing '|', is skipped, so the rest of the row
            // is still read from its own cells.
            if (string.IsNullOrEmpty(t))
            {
                continue;
            }
            else
            {
                // TryParse writes 0 when a piece is not a number, and that piece still takes a
                // slot.
                int.TryParse(t, out m_arrTypeId[iIndex]);
                iIndex++;
            }
        }

        m_name = STRING(lstInfo[index++]);

        string strDesc = STRING(lstInfo[index++]);
        // Unlike the number cells, empty pieces are kept here, so "a||b" gives three descriptions.
        m_arrDesc = strDesc.Split('|');

        string strPrice = STRING(lstInfo[index++]);
        arr = strPrice.Split('|');
        iIndex = 0;
        foreach (string t in arr)
        {
            if (string.IsNullOrEmpty(t))
            {
                continue;
            }
            else
            {
                int.TryParse(t, out m_arrPrice[iIndex]);
                iIndex++;
            }
        }

        string strPriceType = STRING(lstInfo[index++]);
        arr = strPriceType.Split('|');
        iIndex = 0;
        foreach (string t in arr)
        {
            if (string.IsNullOrEmpty(t))
                continue;
            int.TryParse(t, out m_arrPriceType[iIndex]);
            iIndex++;
        }

        string strSkillData = STRING(lstInfo[index++]);

        // Entries are split by ';' and each is a skill number followed by '|' values. Example:
        // "101|5|10|15;102|3|6" gives SkillData[101] = [5,10,15] and SkillData[102] = [3,6]. It
        // also adds 2 and then 1 to SkillMaxLevel.
        arr = strSkillData.Split(';');


        int iSkillIndex = 0;
        foreach (string t in arr)
        {
            if (string.IsNullOrEmpty(t))
                continue;

            string[] sArr = t.Split('|');
            int iMax = sArr.Length - 1;
            List<int> lst = new List<int>();
            // A key that does not parse becomes 0. A repeated key makes Add throw, which ends the
            // whole load in LoadText's catch.
            int.TryParse(sArr[0], out iSkillIndex);
            int iRead;
            for (int i = 0; i < iMax; i++)
            {
                iRead = 0;
                int.TryParse(sArr[i + 1], out iRead);
                lst.Add(iRead);
            }

            m_dicSkillData.Add(iSkillIndex, lst);
            // Max level is one less than the value count, so three values give 2.
            m_lstSkillMaxLevel.Add(iMax - 1);
        }


        string strSkillCost = STRING(lstInfo[index++]);
        arr = strSkillCost.Split(';');
        // Cost keys are not read from the cell. They start at 101 and rise by one per non-empty
        // entry, so "50|80;60|90" gives SkillCost[101] = [50,80] and SkillCost[102] = [60,90].
        iSkillIndex = 101;
        foreach (string t in arr)
        {
            if (string.IsNullOrEmpty(t))
                continue;

            string[] sArr = t.Split('|');
            List<int> lst = new List<int>();
            // Empty pieces inside an entry are not skipped here, so "50||80" gives [50,0,80].
            foreach (string s in sArr)
            {
                int iRead = 0;
                int.TryParse(s, out iRead);
                lst.Add(iRead);
            }

            m_dicSkillCost.Add(iSkillIndex, lst);
            iSkillIndex++;
        }

        string strMaxLevelCost = STRING(lstInfo[index++]);
        // Up to four '|' pieces fill MaxLevelCost in order, skipping empty ones.
        arr = strMaxLevelCost.Split('|');

        iIndex = 0;
        foreach (string t in arr)
        {
            if (string.IsNullOrEmpty(t))
                continue;
            int.TryParse(t, out m_iMaxLevelCost[iIndex]);
            iIndex++;
        }


        // This row spans ten cells here, after whatever the base call takes.
        m_iCollectNum = INT(lstInfo[index++]);
    }
}


public class HeroTableManager : Singleton<HeroTableManager>
{

    private List<HeroTable> m_lstHeroTable = new List<HeroTable>();


    public void LoadText(string content)
    {
        try
        {
            // Cleared first, so a reload replaces the previous heroes.
            m_lstHeroTable.Clear();

            List<string> lst = TABLE_READER.LOAD_CSV(content);
            lst = TABLE_READER.SPLIT_EMPTY(lst);

            int iIndex = 0;
            while (iIndex < lst.Count)
            {
                HeroTable row = new HeroTable();
                row.ReadText(lst, ref iIndex);
                m_lstHeroTable.Add(row);
            }
        }
        catch
        {
            // Any exception, from a short row to a duplicate skill key, ends the load with a
            // GUITips message; heroes added before it remain.
            GUITips.ShowInfo("角色信息配置表错误", 2, null);
        }
    }

    public List<HeroTable> GetHeroTableList()
    {
        return m_lstHeroTable;
    }
}
