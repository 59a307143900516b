/*
 * Shared header panel on GUIBase that shows the gold, diamond and power counts from GameSetting
 * and refills power on a timer while shown. Show builds the prefab once, wires the three counters
 * to OnShopShow and refreshes the labels. The static TopShow and UpdateData reach the instance
 * through ms_this, which only Show sets. A destroy callback passed through TopShow runs once, when
 * a counter is tapped, just before the shop opens. Hiding moves the panel off screen instead of
 * deactivating it.
 */
using Game.Base;
using UnityEngine;

/// <summary>
/// 公用头部
/// </summary>
public class GUITop : GUIBase {

    public delegate void CALL_BACK();
    private static GUITop ms_this;

    public static CALL_BACK s_deleCallBack;             // 返回方法
    private CALL_BACK m_deleDestory;                    // 销毁前的方法

    private UILabel m_cGold;                            // 金币数量显示
    private UILabel m_cDiamond;                         // 钻石数量显示
    private UILabel m_cPower;                           // 体力数量显示
    private UILabel m_cTime;                            // 倒计时

    public GUITop(GUIManager gui) : base(gui, GUI_DEFINE.GUIID_TOP, GUILAYER.GUI_PANEL) { }

    public override void Show() {
        base.Show();
        // Set before the build so that the static helpers work from the first Show on.
        ms_this = this;
        if (m_cGUIObject == null) {
            Object obj = Resources.Load("UI/UI_TOP");
            m_cGUIObject = Object.Instantiate(obj) as GameObject;
            Transform tfm = m_cGUIObject.transform;
            tfm.localScale = Vector3.one;
            Transform tfmTemp = tfm.FindChild("gold/num");
            m_cGold = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);

            tfmTemp = tfm.FindChild("gold");
            UIButton btnTemp = (tfmTemp ? tfmTemp.GetComponent<UIButton>() : null);
            if (btnTemp) {
                EventDelegate.Add(btnTemp.onClick, OnShopShow);
            }

            tfmTemp = tfm.FindChild("diamond/num");
            m_cDiamond = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);
            tfmTemp = tfm.FindChild("diamond");
            btnTemp = (tfmTemp ? tfmTemp.GetComponent<UIButton>() : null);
            if (btnTemp) {
                EventDelegate.Add(btnTemp.onClick, OnShopShow);
            }

            tfmTemp = tfm.FindChild("power/num");
            m_cPower = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);

            tfmTemp = tfm.FindChild("power/time");
            m_cTime = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);

            tfmTemp = tfm.FindChild("power");
            btnTemp = (tfmTemp ? tfmTemp.GetComponent<UIButton>() : null);
            if (btnTemp) {
                EventDelegate.Add(btnTemp.onClick, OnShopShow);
            }
            tfm = null;
            tfmTemp = null;
            btnTemp = null;
        }
        _UpdateData();
        m_cGUIObject.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// 显示UI
    /// </summary>
    private void Show(CALL_BACK callback, CALL_BACK destory) {
        Show();
        // Static, so the return callback is shared across instances, and a plain Show leaves it
        // unchanged.
        s_deleCallBack = callback;
        m_deleDestory = destory;
    }

    public static void TopShow(CALL_BACK callback, CALL_BACK destroy) {
        if (ms_this != null) {
            ms_this.Show(callback, destroy);
        }
    }

    public static void TopShow() {
        if (ms_this != null) {
            ms_this.Show();
        }
    }

    /// <summary>
    /// 显示商店
    /// </summary>
    private void OnShopShow() {
        // A tap on a counter does nothing unless a destroy callback was supplied. The callback is
        // cleared after one use, so a second tap needs another TopShow(callback, destroy).
        if (m_deleDestory == null) {
            return;
        }
        m_deleDestory();
        m_deleDestory = null;
        GUIShop gui = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_SHOP) as GUIShop;
        gui.Show();
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public void _UpdateData() {
        m_cGold.text = GameSetting.s_iGoldNumber.ToString();
        m_cDiamond.text = GameSetting.s_iDiamondNumber.ToString();
        m_cPower.text = GameSetting.s_iPowerNumber.ToString();
        m_cTime.gameObject.SetActive(GameSetting.s_iPowerMax > GameSetting.s_iPowerNumber ? true : false);
    }

    public override void Destory() {
        base.Destory();
        m_cGold = null;
        m_cTime = null;
        m_cPower = null;
        m_cDiamond = null;
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public static void UpdateData() {
        if (ms_this != null) {
            ms_this._UpdateData();
        }
    }

    public override void Hiden() {
        base.Hiden();
        if (m_cGUIObject) {
            // Parks the panel far to the right so the object stays active; Show moves it back to
            // the origin.
            m_cGUIObject.transform.localPosition = new Vector3(3000, 0, 0);
        }
    }

    public override bool Update() {
        // While the panel is shown, each frame runs the power refill; once it is hidden, Hiden
        // runs again every frame.
        if (m_bShow) {
            if (GameSetting.s_iPowerNumber < GameSetting.s_iPowerMax) {
                if (m_cTime.gameObject.activeSelf == false) {
                    m_cTime.gameObject.SetActive(true);
                    UpdateData();
                }
                // Adds one power point per 30-minute cycle: when the countdown reaches zero it
                // restarts at 1800 seconds. The decrement below runs even at full power, so the
                // countdown keeps falling while no refill is due.
                if (GameSetting.s_fCountDown <= 0) {
                    GameSetting.s_fCountDown = 30 * 60;
                    GameSetting.s_iPowerNumber++;
                    UpdateData();
                }
            }
            GameSetting.s_fCountDown -= Time.deltaTime;
            // Integer minutes and seconds with no zero padding, so 1805.7 seconds shows as "30:5".
            m_cTime.text = string.Format("{0}:{1}", (int)GameSetting.s_fCountDown / 60, (int)GameSetting.s_fCountDown % 60);
        }
        else {
            Hiden();
        }
        return base.Update();
    }
}
