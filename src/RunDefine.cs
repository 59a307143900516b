/// <summary>
/// 角色编号（GameSetting.s_arrHeroSelect[0]），各角色自带的技能加成
/// </summary>
public enum EPlayerHero
{
    MAGNET      = 1,    //磁铁时间加成
    SPRINT      = 2,    //冲刺时间加成
    INVINCIBLE  = 3,    //护盾时间加成
    NINJA       = 4,    //忍者，金币加成
    THIEF       = 5,    //魔术师，积分加成
}

/// <summary>
/// 新手引导的阶段：1上 2下 3左 4右 5使用技能（上滑），6结束
/// </summary>
public enum EPlayerState
{
    UP          = 1,
    USESKILL    = 5,
    HIDEN       = 6,
}

/// <summary>
/// 每日任务编号（TaskTable.ID）
/// </summary>
public enum EStatisticsTask
{
    COLLECT_GOLD_NUM    = 2,    //收集金币
    PAOBU_DIS           = 3,    //跑步距离
    KILL_BOSS_TIMES     = 4,    //击败BOSS
    JUMP_TIMES          = 8,    //跳跃次数
    COULDOWN            = 9,    //下滑次数
}

/// <summary>
/// 状态栏图标下标（StateControll.ShowStateByIndex）
/// </summary>
public enum EStatusIndex
{
    SPRINT      = 1,
    HARDER      = 2,
    DOUBLECOIN  = 3,
    MAGNET      = 5,
}

/// <summary>
/// 道具特效和任务统计的类型
/// </summary>
public enum EFFEntry
{
    MAGNET      = 1,
    HARDER      = 2,
    DOUBLECOIN  = 3,
    INVINCIBLE  = 4,
}
