/*
 * Shows a modal tip box with either one confirm button or a confirm/cancel pair, and reports the
 * choice through a one-shot callback. Start registers the instance in a static field, so the
 * static ShowInfo silently drops calls made before Start runs or after the object is destroyed.
 * Both confirm buttons lead to OnSure and the cancel button to OnCancel, and each hides the box
 * before calling back.
 */
using UnityEngine;
using Game.Base;
/// <summary>
/// 提示框
/// </summary>
public class GUITips : MonoBehaviour {
    public delegate void CallBack(bool flag);
    private CallBack m_delCallBack;
    private static GUITips ms_this;
    private GameObject m_cBtn;
    private GameObject m_cBtnSure;
    private GameObject m_cBtnCancel;
    private GameObject m_cTips;
    private UILabel m_labInfo;

    private void Start() {
        ms_this = this;

        m_cTips = transform.FindChild("UI_TIPS").gameObject;
        Transform tfm = m_cTips.transform;
        
        Transform tfmTemp = tfm.FindChild("tips_info/info");
        m_labInfo = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);

        //确定按钮
        tfmTemp = tfm.FindChild("tips_info/btn");
        m_cBtn = (tfmTemp ? tfmTemp.gameObject : null);
        UIButton btn = (tfmTemp ? tfmTemp.GetComponent<UIButton>() : null);
        if (btn) {
            EventDelegate.Add(btn.onClick, OnSure);
        }
        tfmTemp = tfm.FindChild("tips_info/btn_sure");
        m_cBtnSure = (tfmTemp ? tfmTemp.gameObject : null);
        btn = (tfmTemp ? tfmTemp.GetComponent<UIButton>() : null);

        if (btn)
        {
            EventDelegate.Add(btn.onClick, OnSure);
        }
        // Sets the pair's confirm button to y = 300 - ScrrenHeight / 2; a height of 1280 gives
        // -340.
        tfmTemp.localPosition = new Vector3(0, 300 - UIData.ScrrenHeight / 2, 0);
        //取消按钮
        tfmTemp = tfm.FindChild("tips_info/btn_cancel");
        m_cBtnCancel = (tfmTemp ? tfmTemp.gameObject : null);
        btn = (tfmTemp ? tfmTemp.GetComponent<UIButton>() : null);
        if (btn) {
            EventDelegate.Add(btn.onClick, OnCancel);
        }
        m_cTips.SetActive(false);
    }

    private void _ShowInfo(string info, int type, CallBack callback) {
        m_cTips.SetActive(true);
        m_labInfo.text = info;
        // Replaces any pending callback without invoking it, so a tip shown over another drops the
        // first caller's answer.
        m_delCallBack = callback;
        // Type 1 shows the single button and type 2 the pair; any other type leaves the buttons as
        // the previous tip set them.
        if (type == 1) {
            m_cBtnCancel.SetActive(false);
            m_cBtnSure.SetActive(false);
            m_cBtn.SetActive(true);
        }
        else if (type == 2) {
            m_cBtnCancel.SetActive(true);
            m_cBtnSure.SetActive(true);
            m_cBtn.SetActive(false);
        }

    }

    private void OnSure() {
        SoundController.Play((int)SoundEffectType.SoundClick);
        m_cTips.SetActive(false);
        if (m_delCallBack != null) {
            CallBack callback = m_delCallBack;
            // Cleared before the call so that a callback runs at most once and one that the
            // call stores for a new tip stays.
            m_delCallBack = null;
            callback(true);
        }
    }

    private void OnCancel() {
        SoundController.Play((int)SoundEffectType.SoundClick);
        m_cTips.SetActive(false);
        // Mirrors OnSure, but reports false.
        if (m_delCallBack != null) {
            CallBack callback = m_delCallBack;
            m_delCallBack = null;
            callback(false);
        }
    }

    /// <summary>
    /// Defaults to the confirm/cancel pair with no callback.
    /// </summary>
    public static void ShowInfo(string info,int type = 2,CallBack callback = null) {
        if (ms_this) {
            ms_this._ShowInfo(info,type,callback);
        }
    }

    private void OnDestroy() {
    }
}
