/*
 * Scales an object over time: TweenScale stores the tween's settings in a CTweenItem, sets the
 * start scale and adds a CTween component, whose Update moves the scale toward the target each
 * frame. When the target is reached, the component removes itself and the finish callback runs.
 * Elapsed time comes from GAME_TIME.TIME_FIXED.
 */
using UnityEngine;

/// <summary>
/// 补间动画类型
/// </summary>
public enum TWEEN_TYPE
{
    SCALE,
}

/// <summary>
/// 补间线性运算类型
/// </summary>
public enum TWEEN_LINE_TYPE
{
    LINEAR,
}

/// <summary>
/// 补间动画：挂在目标对象上逐帧运算，结束时调用完成委托并移除自身
/// </summary>
public class CTween : MonoBehaviour
{
    private CTweenItem m_cItem;

    /// <summary>
    /// 缩放动画：延时delay秒后，在duration秒内从from线性缩放到to
    /// </summary>
    public static void TweenScale(GameObject go, float delay, float duration, Vector3 from, Vector3 to, CTweenItem.FINISH_FUNC finish)
    {
        CTweenItem item = new CTweenItem();
        item.m_eType = TWEEN_TYPE.SCALE;
        item.m_eLineType = TWEEN_LINE_TYPE.LINEAR;
        item.m_cGo = go;
        item.m_fDelay = delay;
        item.m_fDuration = duration;
        item.m_fStartTime = GAME_TIME.TIME_FIXED();
        item.m_vecStartPos = from;
        item.m_vecEndPos = to;
        item.m_delFinish = finish;

        // The start scale is applied at once, so the object shows it throughout the delay.
        go.transform.localScale = from;
        go.AddComponent<CTween>().m_cItem = item;
    }

    void Update()
    {
        // Time since the tween began, less the delay; while negative, the scale is left as set.
        float fTime = GAME_TIME.TIME_FIXED() - m_cItem.m_fStartTime - m_cItem.m_fDelay;
        if (fTime < 0)
        {
            return;
        }
        // For example, a duration of 0.5 s at 0.25 s elapsed gives a rate of 0.5, halfway from
        // start to end; a duration of zero or less jumps straight to the end.
        float fRate = m_cItem.m_fDuration > 0 ? Mathf.Clamp(fTime / m_cItem.m_fDuration, 0f, 1f) : 1f;
        m_cItem.m_cGo.transform.localScale = Vector3.Lerp(m_cItem.m_vecStartPos, m_cItem.m_vecEndPos, fRate);
        if (fRate >= 1f)
        {
            // The component is destroyed before the callback runs; the callback still gets its
            // call this frame.
            Destroy(this);
            if (m_cItem.m_delFinish != null)
            {
                m_cItem.m_delFinish();
            }
        }
    }
}
