using UnityEngine;

/// <summary>
/// 复活后的无敌特效
/// </summary>
public class ReliveEffControll : MonoBehaviour
{
    /// <summary>
    /// 吃到护盾或磁铁时去掉复活特效
    /// </summary>
    public void DstoryInvinceObj()
    {
        Destroy(gameObject);
    }
}
