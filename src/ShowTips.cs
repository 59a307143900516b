/*
 * Fills this object's UILabel with one randomly chosen tip from TipsTableManager when it starts;
 * without a UILabel, nothing happens.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.Base;

/// <summary>
/// 提示界面
/// </summary>
public class ShowTips : MonoBehaviour {
    private UILabel m_labTips;
    
    private void Start() {
        m_labTips = transform.GetComponent<UILabel>();
        if (m_labTips) {
            Show();
        }
    }

    private void Show() {
        System.Collections.Generic.List<TipsTable> list = TipsTableManager.GetInstance().GetTipsList();
        // The index runs from 0 to Count - 1; an empty list throws.
        m_labTips.text = list[UnityEngine.Random.Range(0, list.Count)].Info;
    }
}
