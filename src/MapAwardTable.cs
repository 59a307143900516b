/*
 * Holds one map-award row taken from table cells. After the base reader, ReadText takes six cells
 * and advances the shared index: an ID, four '|'-separated lists (award types, award numbers,
 * descriptions, aims) and a time value.
 */
using System.Collections.Generic;

public class MapAwardTable : TableBase
{
    private int m_iID;              //id编号

    private int[] m_arrAwardType = new int[2]; //奖励类型，1：材料 2：礼盒 
    //材料编号：1-毛线球碎片 2-A型猫窝碎片 3-B型猫窝碎片 4-招财猫碎片
    //礼盒编号：1-VIP礼盒（算作大奖） 2-碎片礼盒 3-金币礼盒 4-复活盒子 5-钻石盒子
    //有两种奖励

    private int[] m_arrAwardNumber = new int[6];    //奖励数量

    private string[] m_arrDesc = new string[3];   //描述

    private int[] m_arrAim = new int[3];  //离终点的距离大约是多少米，当玩家过到这关的时候给他显示一个气球，点击获取奖励

    private int m_iTime;        //倒计时


    public int ID
    {
        get { return m_iID; }
    }

    public int[] AwardType
    {
        get { return m_arrAwardType; }
    }

    public int[] AwardNumber
    {
        get { return m_arrAwardNumber; }
    }

    public string[] Desc
    {
        get { return m_arrDesc; }
    }

    public int[] Aim
    {
        get { return m_arrAim; }
    }

    public int Time
    {
        get { return m_iTime; }
    }


    public override void ReadText(List<string> lstInfo, ref int index)
    {
        base.ReadText(lstInfo, ref index);
        m_iID = INT(lstInfo[index++]);

        string str = STRING(lstInfo[index++]);
        string[] arr = str.Split('|');
        // Empty pieces are not skipped: each piece takes the next slot, so "1|" gives types 1 and
        // 0, and this cell can hold at most two pieces.
        int iIndex = 0;

        foreach (string t in arr)
        {
            int.TryParse(t, out m_arrAwardType[iIndex]);
            iIndex++;
        }
        

        str = STRING(lstInfo[index++]);
        arr = str.Split('|');

        // The same slot-per-piece rule applies, with room for six numbers.
        iIndex = 0;
        foreach (string t in arr)
        {
            int.TryParse(t, out m_arrAwardNumber[iIndex]);
            iIndex++;
        }
       

        str = STRING(lstInfo[index++]);
        arr = str.Split('|');

        iIndex = 0;
        foreach (string t in arr)
        {
            // Descriptions are stored as given, empty ones included, up to three.
            m_arrDesc[iIndex] = t;
            iIndex++;
        }
        

        str = STRING(lstInfo[index++]);
        arr = str.Split('|');

        // Up to three aims. Slots that a short cell does not reach keep their previous values,
        // which is 0 on a new object.
        iIndex = 0;
        foreach (string t in arr)
        {
            int.TryParse(t,out m_arrAim[iIndex]);
            iIndex++;
        }

        m_iTime = INT(lstInfo[index++]);
    }
}
