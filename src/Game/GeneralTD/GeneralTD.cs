/*
 * Numbers the challenge levels by kind and names how a challenge's progress is counted.
 */
namespace Game.GeneralTD
{
    /// <summary>
    /// 挑战任务编号，即挑战关卡编号（0为普通游戏）
    /// </summary>
    public enum GENERAL_CHALLENGE_TASKID
    {
        /// <summary>
        /// Each value is a level number, so the groups interleave (PROBOX50 is 4, between MELEE200
        /// at 1 and MELEE300 at 5); a new entry needs an unused number.
        /// </summary>
        NORMAL_GAME         = 0,
        //距离挑战
        MELEE200            = 1,
        MELEE300            = 5,
        MELEE800            = 6,
        MELEE1000           = 7,
        MELEE1200           = 8,
        MELEE2800           = 10,
        MELEE3000           = 11,
        MELEE5000           = 15,
        MELEE8000           = 16,
        MELEE10000          = 17,
        MELEE12000          = 18,
        MELEE15000          = 20,
        MELEE21000          = 21,
        MELEE25000          = 25,
        MELEE30000          = 26,
        MELEE35000          = 27,
        MELEE40000          = 28,
        MELEE50000          = 30,
        //护盾撞箱子
        PROBOX50            = 4,
        PROBOX200           = 14,
        PROBOX1000          = 24,
        //跳跃
        NINJA_WEAVE         = 9,
        WALK_CROSS_VILLAGE  = 19,
        WALK_CROSS_ROCK     = 29,
    }

    /// <summary>
    /// 挑战数据的统计方式（GUIGameChallenge.UpdateInfo）
    /// </summary>
    public enum CHALLENGE_STATISTICS
    {
        RUN_DIS     = 1,    //距离，直接设为当前值
        ENTIRE_NUM  = 2,    //数量，累加
    }
}
