/// <summary>
/// 商品类型（ShopData.GoodsType）
/// </summary>
public enum GoodsType
{
    /// <summary>
    /// Values are stored numbers, not positions; keep them as they are when adding types.
    /// </summary>
    Gold        = 1,    //金币
    Diamond     = 2,    //钻石
    Energy      = 3,    //体力
    Revive      = 4,    //绿蘑菇（道具10003，免费复活）
    Life        = 5,    //红蘑菇（道具10004）
    Magnet      = 6,    //磁铁（道具10001）
    DoubleGold  = 7,    //永久双倍金币
    Random      = 8,    //随机钻石
}

/// <summary>
/// 价格类型（PriceType）
/// </summary>
public enum PayType
{
    /// <summary>
    /// Money is 0, so a PayType left at its default reads as money.
    /// </summary>
    Money   = 0,    //人民币
    Diamond = 1,    //钻石
}

/// <summary>
/// 商店宝藏商品编号（ShopData.TypeID）
/// </summary>
public enum ShopItemType
{
    /// <summary>
    /// These are item IDs, not positions; 20005 and 20006 have no name here.
    /// </summary>
    ShopItem_CHESTGIFT      = 20001,
    ShopItem_FRIENDGIFT     = 20002,
    ShopItem_10DIAMOND      = 20003,
    ShopItem_50DIAMOND      = 20004,
    ShopItem_150DIAMOND     = 20007,
    ShopItem_DOUBLEGOLD     = 20008,
    ShopItem_RANDOM         = 20009,
}

/// <summary>
/// 界面音效，即"UI Root/Camera"上AudioSource的下标（SoundController.Play）
/// </summary>
public enum SoundEffectType
{
    /// <summary>
    /// Values are AudioSource indexes, so 1 and 3 are sources with no name here.
    /// </summary>
    SoundClick  = 0,    //点击
    SoundError  = 2,    //钱不够
    SoundShop   = 4,    //购买成功
}

/// <summary>
/// 弹出礼包或礼盒的条件
/// </summary>
public class ConditionType
{
    /// <summary>
    /// 钻石不足（GUIOverFlowGift的钻石礼包）
    /// </summary>
    public const int Shortage = 0;
    /// <summary>
    /// 完成每日任务，开一个礼盒
    /// </summary>
    public const int Task = 1;
}

/// <summary>
/// 道具编号（GameSetting.s_dicPropertyInfo的键）
/// </summary>
public enum GameProp
{
    crystal_free_relive = 10003,    //绿蘑菇，免费复活一次
}
