/*
 * Displays one task row: a description, a progress label with a fill bar, and a finished or
 * unfinished marker. Awake caches the child objects. UpdateData picks the GameSetting counter that
 * matches the TaskTable ID, compares it with the target and returns whether the task counts as
 * finished. An unknown ID only logs an error.
 */
using UnityEngine;
using Game.Base;

/// <summary>
/// 每个任务项
/// </summary>
public class TaskItem : MonoBehaviour {
    private GameObject m_cFinish;               //完成的状态
    private GameObject m_cNotFinish;            //没有完成的状态
    private UISprite m_cFore;                   //前景
    private UILabel m_labDesc;                  //描述
    private UILabel m_labAim;                   //目标

    private void Awake() {
        Transform tfm = transform;

        Transform tfmTemp = tfm.FindChild("desc");
        m_labDesc = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);

        tfmTemp = tfm.FindChild("aim");
        m_labAim = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);

        tfmTemp = tfm.FindChild("aim/fore");
        m_cFore = (tfmTemp ? tfmTemp.GetComponent<UISprite>() : null);

        // Unlike the other lookups these are not null-checked, so the prefab must contain both
        // children or Awake throws.
        m_cFinish = tfm.FindChild("finished").gameObject;
        m_cNotFinish = tfm.FindChild("unfinished").gameObject;
        tfm = null;
        tfmTemp = null;
    }

    /// <summary>
    /// 更新数据，返回是否完成了任务
    /// </summary>
    public bool UpdateData(TaskTable td) {
        
        // Each case reads a different GameSetting counter; a finished task also hides the aim
        // label, which is shown first so a reused item shows it again for an unfinished task.
        m_labDesc.text = td.Desc;
        m_labAim.gameObject.SetActive(true);
        // IDs 1, 5, 6 and 7 appear as literals and the others as EStatisticsTask values. No two
        // labels can share a value, or the switch would not compile.
        switch (td.ID) {
            case 1:
                // The task is finished once the counter reaches the target, equality included:
                // with a target of 10, 10 runs is finished and 9 is not.
                if (td.AimNumber <= GameSetting.s_iTaskRunTims) {
                    m_cFinish.SetActive(true);
                    m_cNotFinish.SetActive(false);
                    // Hiding the aim label also hides the fill bar, which is its child aim/fore.
                    m_labAim.gameObject.SetActive(false);
                }
                else {
                    m_cFinish.SetActive(false);
                    m_cNotFinish.SetActive(true);
                    // Shows current and target, for example "3/10".
                    m_labAim.text = string.Format("{0}/{1}", GameSetting.s_iTaskRunTims, td.AimNumber);
                    // The float cast keeps the fraction: 3 runs of 10 gives 0.3, where integer
                    // division would give 0. The counter is below the target in this branch, so a
                    // counter of 0 or more gives a fill in [0, 1). A target of 0 never reaches
                    // this division for such a counter.
                    m_cFore.fillAmount = GameSetting.s_iTaskRunTims / (float)td.AimNumber;
                }
                break;
            case (int)EStatisticsTask.COLLECT_GOLD_NUM:
                if (td.AimNumber <= GameSetting.s_iTaskGold) {
                    m_cFinish.SetActive(true);
                    m_cNotFinish.SetActive(false);
                    m_labAim.gameObject.SetActive(false);
                }
                else {
                    m_cFinish.SetActive(false);
                    m_cNotFinish.SetActive(true);
                    m_labAim.text = string.Format("{0}/{1}", GameSetting.s_iTaskGold, td.AimNumber);
                    m_cFore.fillAmount = GameSetting.s_iTaskGold / (float)td.AimNumber;
                }
                break;
            case (int)EStatisticsTask.PAOBU_DIS:
                if (td.AimNumber <= GameSetting.s_iTaskDistance) {
                    m_cFinish.SetActive(true);
                    m_cNotFinish.SetActive(false);
                    m_labAim.gameObject.SetActive(false);
                }
                else {
                    m_cFinish.SetActive(false);
                    m_cNotFinish.SetActive(true);
                    m_labAim.text = string.Format("{0}/{1}", GameSetting.s_iTaskDistance, td.AimNumber);
                    m_cFore.fillAmount = GameSetting.s_iTaskDistance / (float)td.AimNumber;
                }
                break;
            case (int)EStatisticsTask.KILL_BOSS_TIMES:
                if (td.AimNumber <= GameSetting.s_iTaskBOSS) {
                    m_cFinish.SetActive(true);
                    m_cNotFinish.SetActive(false);
                    m_labAim.gameObject.SetActive(false);
                }
                else {
                    m_cFinish.SetActive(false);
                    m_cNotFinish.SetActive(true);
                    m_labAim.text = string.Format("{0}/{1}", GameSetting.s_iTaskBOSS, td.AimNumber);
                    m_cFore.fillAmount = GameSetting.s_iTaskBOSS / (float)td.AimNumber;
                }
                break;
            // Case 5 reads s_iTaskDash, 6 reads s_iTaskShield and 7 reads s_iTaskMagnet.
            case 5:
                if (td.AimNumber <= GameSetting.s_iTaskDash) {
                    m_cFinish.SetActive(true);
                    m_cNotFinish.SetActive(false);
                    m_labAim.gameObject.SetActive(false);
                }
                else {
                    m_cFinish.SetActive(false);
                    m_cNotFinish.SetActive(true);
                    m_labAim.text = string.Format("{0}/{1}", GameSetting.s_iTaskDash, td.AimNumber);
                    m_cFore.fillAmount = GameSetting.s_iTaskDash / (float)td.AimNumber;
                }
                break;
            case 6:
                if (td.AimNumber <= GameSetting.s_iTaskShield) {
                    m_cFinish.SetActive(true);
                    m_cNotFinish.SetActive(false);
                    m_labAim.gameObject.SetActive(false);
                }
                else {
                    m_cFinish.SetActive(false);
                    m_cNotFinish.SetActive(true);
                    m_labAim.text = string.Format("{0}/{1}", GameSetting.s_iTaskShield, td.AimNumber);
                    m_cFore.fillAmount = GameSetting.s_iTaskShield / (float)td.AimNumber;
                }
                break;
            case 7:
                if (td.AimNumber <= GameSetting.s_iTaskMagnet) {
                    m_cFinish.SetActive(true);
                    m_cNotFinish.SetActive(false);
                    m_labAim.gameObject.SetActive(false);
                }
                else {
                    m_cFinish.SetActive(false);
                    m_cNotFinish.SetActive(true);
                    m_labAim.text = string.Format("{0}/{1}", GameSetting.s_iTaskMagnet, td.AimNumber);
                    m_cFore.fillAmount = GameSetting.s_iTaskMagnet / (float)td.AimNumber;
                }
                break;
            case (int)EStatisticsTask.JUMP_TIMES:
                if (td.AimNumber <= GameSetting.s_iTaskJump) {
                    m_cFinish.SetActive(true);
                    m_cNotFinish.SetActive(false);
                    m_labAim.gameObject.SetActive(false);
                }
                else {
                    m_cFinish.SetActive(false);
                    m_cNotFinish.SetActive(true);
                    m_labAim.text = string.Format("{0}/{1}", GameSetting.s_iTaskJump, td.AimNumber);
                    m_cFore.fillAmount = GameSetting.s_iTaskJump / (float)td.AimNumber;
                }
                break;
            // COULDOWN is paired with s_iTaskSquat.
            case (int)EStatisticsTask.COULDOWN:
                if (td.AimNumber <= GameSetting.s_iTaskSquat) {
                    m_cFinish.SetActive(true);
                    m_cNotFinish.SetActive(false);
                    m_labAim.gameObject.SetActive(false);
                }
                else {
                    m_cFinish.SetActive(false);
                    m_cNotFinish.SetActive(true);
                    m_labAim.text = string.Format("{0}/{1}", GameSetting.s_iTaskSquat, td.AimNumber);
                    m_cFore.fillAmount = GameSetting.s_iTaskSquat / (float)td.AimNumber;
                }
                break;
            // An unknown ID leaves the markers as an earlier call set them, so the returned value
            // reflects that earlier state, or on a fresh row the prefab's own setting.
            default:
                Debug.LogError("TaskId is error!");
                break;
        }
        // activeSelf reads the marker's own flag, so the result does not depend on whether this
        // row or its parents are active.
        return m_cFinish.activeSelf;
    }

    private void OnDestroy() {
        m_cFinish = null;
        m_cNotFinish = null;
        m_cFore = null;
        m_labAim = null;
        m_labDesc = null;
    }
}
