using UnityEngine;
using System.Collections;

/// <summary>
/// Banner that drops in from above the screen, stays for 3 seconds, then slides back up.
/// </summary>
public class TASKTIPS : MonoBehaviour
{
    private TweenPosition m_tweenposition;
    private UILabel m_labDesc;
    /// <summary>
    /// Starts 300 above the top edge and stops 100 below it, e.g. screen height 640 gives 620 and
    /// 220.
    /// </summary>
    private Vector3 m_vecStart = new Vector3(0, UIData.ScrrenHeight / 2f + 300, 0);
    private Vector3 m_vecEnd = new Vector3(0, UIData.ScrrenHeight / 2f - 100, 0);
    void Start()
    {
        Transform trans = this.transform;
        Transform cTmpTrans = trans.FindChild("desc");
        m_labDesc = cTmpTrans ? cTmpTrans.GetComponent<UILabel>() : null;
        m_tweenposition = trans ? trans.GetComponent<TweenPosition>() : null;
        m_tweenposition.enabled = false;
        trans.localPosition = m_vecStart;
    }

    public void ShowTaskTip(string desc)
    {
        m_labDesc.text = "已完成任务: " + desc;
        m_tweenposition.from = m_vecStart;
        m_tweenposition.to = m_vecEnd;
        // Resetting lets a new tip replay the tween even while an earlier one is running; the
        // earlier coroutine is stopped, so the banner goes up 3 seconds after the newest tip.
        m_tweenposition.ResetToBeginning();
        m_tweenposition.enabled = true;
        StopAllCoroutines();
        StartCoroutine(CallBack());
    }

    IEnumerator CallBack()
    {
        yield return StartCoroutine(Wait());
        m_tweenposition.from = m_vecEnd;
        m_tweenposition.to = m_vecStart;
        m_tweenposition.ResetToBeginning();
        m_tweenposition.enabled = true;
    }

   IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
    }
}
