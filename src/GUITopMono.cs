/*
 * MonoBehaviour version of the shared header: it lays out the gold, diamond and power counters
 * along the top of the screen and opens gift popups when they are tapped. Awake registers the
 * instance in ms_this, positions the counters, fills the labels and deactivates the object. The
 * static helpers therefore work only after Awake, and a TopShow call is needed to make the header
 * visible. Each gift handler first hides the current hero model, then opens a popup whose callback
 * adds currency or sets power and refreshes the labels.
 */
using Game.Base;
using UnityEngine;

/// <summary>
/// 公用头部
/// </summary>
public class GUITopMono : MonoBehaviour {

    public delegate void CALL_BACK();
    private static GUITopMono ms_this;

    public static CALL_BACK s_deleCallBack;             // 返回方法
    private CALL_BACK m_deleDestory;                    // 销毁前的方法

    private UILabel m_cGold;                            // 金币数量显示
    private UILabel m_cDiamond;                         // 钻石数量显示
    private UILabel m_cPower;                           // 体力数量显示
    private UILabel m_cTime;                            // 倒计时

    private float m_fHight;                             // UI左上角的位置信息
    private GameObject m_cMain;
    
    private void Awake() {
        ms_this = this;
        // Y of the counter row: half the screen height less 60, so a height of 1280 gives 580.
        m_fHight = UIData.ScrrenHeight / 2f - 60f;
        Transform tfm = transform;

        Transform tfmTemp = tfm.FindChild("gold/num");
        m_cGold = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);

        tfmTemp = tfm.FindChild("gold");
        Transform tfmGold = tfmTemp;
        int iGoldWidth = tfmGold.GetComponent<UISprite>().width;
        UIButton btnTemp = (tfmTemp ? tfmTemp.GetComponent<UIButton>() : null);
        if (btnTemp) {
            EventDelegate.Add(btnTemp.onClick, ShowGoldGift);
        }

        Transform tfmDiamond = tfm.FindChild("diamond");
        int iDiamondWidth = tfmDiamond.GetComponent<UISprite>().width;
        tfmTemp = tfm.FindChild("diamond/num");
        m_cDiamond = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);
        tfmTemp = tfm.FindChild("diamond");
        btnTemp = (tfmTemp ? tfmTemp.GetComponent<UIButton>() : null);
        if (btnTemp) {
            EventDelegate.Add(btnTemp.onClick, ShowDiamondGift);
        }

        tfmTemp = tfm.FindChild("power/num");
        m_cPower = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);

        tfmTemp = tfm.FindChild("power/time");
        m_cTime = (tfmTemp ? tfmTemp.GetComponent<UILabel>() : null);

        tfmTemp = tfm.FindChild("power");
        Transform tfmPower = tfmTemp;
        int iPowerWidth = tfmPower.GetComponent<UISprite>().width;
        btnTemp = (tfmTemp ? tfmTemp.GetComponent<UIButton>() : null);
        if (btnTemp) {
            EventDelegate.Add(btnTemp.onClick, ShowPowerGift);
        }

        tfmTemp = tfm.parent.FindChild("UI_MAIN");
        m_cMain = (tfmTemp ? tfmTemp.gameObject : null);
        // Free width left after the three sprites and two 5-unit margins. Gold sits against the
        // left margin, power against the right, and diamond half the free width after gold. With a
        // width of 720 and three 200-wide sprites: iWidth = 110 and fHalfGap = 55, giving gold x =
        // -255, diamond x = 0 and power x = 255.
        int iWidth = UIData.ScreenWidth - 10 - iGoldWidth - iDiamondWidth - iPowerWidth;
        float fHalfGap = iWidth / 2f;
        tfmGold.localPosition = new Vector3(-UIData.ScreenWidth / 2f + iGoldWidth / 2f + 5,m_fHight,0);
        tfmDiamond.localPosition = new Vector3(-UIData.ScreenWidth / 2f + iGoldWidth + 5 + fHalfGap + iDiamondWidth / 2f,m_fHight,0);
        tfmPower.localPosition = new Vector3(UIData.ScreenWidth / 2f - 5 - iPowerWidth / 2f, m_fHight, 0);
        tfm = null;
        tfmTemp = null;
        btnTemp = null;

        _UpdateData();
        // Starts hidden; the private Show reactivates it.
        base.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示金币商店
    /// </summary>
    private void ShowGoldGift()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        // Hides the hero model. On the main screen this is the model indexed by the first selected
        // hero minus 1 and that screen's SelectItem. Otherwise, if the role screen is shown, it is
        // SelectRole minus 1 at column 0. ShowDiamondGift and ShowPowerGift repeat this step.
        if (m_cMain.activeSelf)
            GUIMainMono.m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_cMain.GetComponent<GUIMainMono>().SelectItem].SetActive(false);
        else if (((GUIRole)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE)).IsShow())
            GUIMainMono.m_arrHero[((GUIRole)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE)).SelectRole - 1, 0].SetActive(false);
        // Gift type 1 adds 200000 gold on confirm and saves it. This callback does not reactivate
        // the hero hidden above.
        GUIOverFlowGift.Show(1, (flag) =>
        {
            if (flag)
            {
                GameSetting.s_iGoldNumber += 200000;
                GameSetting.SaveGoldNumber();
                _UpdateData();
            }
        });
    }

    /// <summary>
    /// 显示钻石商店
    /// </summary>
    private void ShowDiamondGift()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        if (m_cMain.activeSelf)
            GUIMainMono.m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_cMain.GetComponent<GUIMainMono>().SelectItem].SetActive(false);
        else if (((GUIRole)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE)).IsShow())            
            GUIMainMono.m_arrHero[((GUIRole)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE)).SelectRole - 1, 0].SetActive(false);
        // Gift type 0 adds 600 diamonds on confirm.
        GUIOverFlowGift.Show(0, (flag) =>
        {
            if (flag)
            {
                GameSetting.s_iDiamondNumber += 600;
                GameSetting.SaveDiamondNumber();
                _UpdateData();
            }
        });
    }

    /// <summary>
    /// 显示体力商店
    /// </summary>
    private void ShowPowerGift()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        // At full power a two-button tip is shown instead of the gift. Its callback ignores the
        // flag and shows the hero again on either button.
        if (GameSetting.s_iPowerNumber >= GameSetting.s_iPowerMax)
        {
            if (m_cMain.activeSelf)
                GUIMainMono.m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_cMain.GetComponent<GUIMainMono>().SelectItem].SetActive(false);
            else if (((GUIRole)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE)).IsShow())
                GUIMainMono.m_arrHero[((GUIRole)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE)).SelectRole - 1, 0].SetActive(false);
            GUITips.ShowInfo("体力已满,快去跑一局吧!", 2, (flag) =>
            {

                if (m_cMain.activeSelf)
                    GUIMainMono.m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_cMain.GetComponent<GUIMainMono>().SelectItem].SetActive(true);
                else if (((GUIRole)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE)).IsShow())
                    GUIMainMono.m_arrHero[((GUIRole)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE)).SelectRole - 1, 0].SetActive(true);
            });
            return;
        }
        if (m_cMain.activeSelf)
            GUIMainMono.m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_cMain.GetComponent<GUIMainMono>().SelectItem].SetActive(false);
        else if (((GUIRole)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE)).IsShow())
            GUIMainMono.m_arrHero[((GUIRole)GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE)).SelectRole - 1, 0].SetActive(false);
        GUIPowerGift.Show((flag) =>
        {
            if (flag)
            {
                // Sets power to 10 rather than adding to it, whatever the current count.
                GameSetting.s_iPowerNumber = 10;
                GameSetting.SavePowerNumber();
                _UpdateData();
            }
        });
    }

    /// <summary>
    /// 显示UI
    /// </summary>
    private void Show(CALL_BACK callback, CALL_BACK destory) {
        // s_deleCallBack is static and shared across instances; m_deleDestory is read by
        // OnShopShow.
        Show();
        s_deleCallBack = callback;
        m_deleDestory = destory;
        _UpdateData();
    }

    public static void TopShow(CALL_BACK callback, CALL_BACK destroy) {
        if (ms_this != null) {
            ms_this.Show(callback,destroy);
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
        // Runs the destroy callback at most once per TopShow(callback, destroy), before opening
        // the shop. With no callback stored, a tap does nothing, not even the click sound.
        if (m_deleDestory == null) {
            return;
        }
        SoundController.Play((int)SoundEffectType.SoundClick);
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
        // Seconds are zero-padded, so 65.3 seconds shows as "1:05". The countdown is only read
        // here; this class never advances it.
        if (m_cTime.gameObject.activeSelf) {
            int iSecond = (int)GameSetting.s_fCountDown % 60;
            if (iSecond < 10) {
                m_cTime.text = string.Format("{0}:0{1}", (int)GameSetting.s_fCountDown / 60, iSecond);
            }
            else {
                m_cTime.text = string.Format("{0}:{1}", (int)GameSetting.s_fCountDown / 60, iSecond);
            }
        }
    }

    private void OnDestroy() {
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

    /// <summary>
    /// Activating the object does not move it back; RestPosition does that.
    /// </summary>
    private void Show() {
        base.gameObject.SetActive(true);
        _UpdateData();
    }

    private void _RestPosition() {
        base.transform.localPosition = Vector3.zero;
    }

    public static void RestPosition() {
        if (ms_this != null) {
            ms_this._RestPosition();
        }
    }

    private void _Hiden() {
        // Moves the header up 200 units instead of deactivating it; RestPosition returns it to the
        // origin.
        base.transform.localPosition = new Vector3(0,200,0);
    }

    public static void Hiden() {
        if (ms_this != null) {
            ms_this._Hiden();
        }
    }
}
