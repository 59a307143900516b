/*
 * Builds the relive popup on its first show and, outside the new-player guide, offers one relive
 * route. The crystal button is offered while GameInfo.ItemReliveTimes is 0 and a crystal is owned;
 * otherwise the relive button is offered, and pressing it sends a stop-game message to MainApp2 on
 * "UI Root". The close button also hands control to MainApp2, while the crystal route revives the
 * player by messages to "Player" and "Enemy". UseItemRelive and JsReliveSucess both end in FadeOut
 * and Hiden, and Hiden hides the panel before calling Destory.
 */
using UnityEngine;
using DeviceData;
using GTimer = System.Timers;

public class GUIReLive : GUIBase
{
    UnityEngine.GameObject m_UIWin;
    [HideInInspector]
    public UILabel tiemCutDownLab;
    UIButton bt_Relive;
    UIButton bt_Close;
    public UIButton bt_ItemRelive;
    UnityEngine.GameObject mainAppObj;
    public bool isFirstPress;

    /// <summary>
    /// Evaluated once, when the object is built: GameInfo.ReLiveTimes capped at 6, so 3 gives 3 and
    /// 9 gives 6. Show overwrites it with costReliveRmb on the relive-button path.
    /// </summary>
    int costDiamond = GameInfo.ReLiveTimes > 6 ? 6 : GameInfo.ReLiveTimes;
    int costReliveRmb = 2;

    public GUIReLive(GUIManager mgr) : base(mgr, GUI_DEFINE.GUIID_RELIVE, GUILAYER.GUI_PANEL) { }

    public override void Initialize()
    {
        base.Initialize();
    }
    public override void Show()
    {
        base.Show();

        // Building, button choice and the counter updates run only while no UI object exists, so a
        // repeated Show on a live panel just reactivates it and replays the scale tween.
        if (m_cGUIObject == null)
        {
            Object obj = Resources.Load("UI/UI_RELIVE");
            m_cGUIObject = Object.Instantiate(obj) as GameObject;

            m_UIWin = m_cGUIObject.transform.FindChild("window").gameObject;

            bt_Relive = m_cGUIObject.transform.FindChild("window/bt_relive").GetComponent<UIButton>();
            bt_ItemRelive = m_cGUIObject.transform.FindChild("window/bt_Itemrelive").GetComponent<UIButton>();
            bt_Close = m_cGUIObject.transform.FindChild("window/bt_close").GetComponent<UIButton>();

            EventDelegate.Add(bt_Close.onClick, CloseRelive);
            // During the guide, both relive buttons stay hidden and only close is wired. Otherwise
            // the crystal button wins when no item relive has been used and at least one crystal
            // is owned; in every other case the relive button is shown.
            if (GameSetting.s_bUINewGuide)
            {
                bt_ItemRelive.gameObject.SetActive(false);
                bt_Relive.gameObject.SetActive(false);
            }
            else if (GameInfo.ItemReliveTimes == 0 && GameSetting.s_dicPropertyInfo[(int)GameProp.crystal_free_relive] >= 1)
            {
                bt_ItemRelive.gameObject.SetActive(true);
                EventDelegate.Add(bt_ItemRelive.onClick, UseItemRelive);
                bt_Relive.gameObject.SetActive(false);
                // Marks the single crystal relive as taken as soon as it is offered, so a later
                // build falls through to the relive button even if the crystal was never used.
                GameInfo.ItemReliveTimes = 1;
            }
            else
            {
                bt_Relive.gameObject.SetActive(true);
                if (!GameSetting.s_bUINewGuide)
                {
                    EventDelegate.Add(bt_Relive.onClick, JsBetaRelive);
                }
                // Counts each time the relive button is offered, not each time it is pressed.
                GameInfo.ReLiveTimes++;
                costDiamond = costReliveRmb;

                bt_ItemRelive.gameObject.SetActive(false);
            }

            tiemCutDownLab = m_cGUIObject.transform.FindChild("window/count3").GetComponent<UILabel>();
            mainAppObj = GameObject.Find("UI Root");
        }

        m_cGUIObject.SetActive(true);
        SetLocalPos(0);
        TweenScale.Begin(m_UIWin, 0.1f, Vector3.one);
    }

    void ShowRelive()
    {
        Debug.Log("close shop continue relive");
        GameObject.Find("UI Root").GetComponent<MainApp2>().ShowRelive();
    }

    void CloseRelive()
    {
        iTween.Stop(mainAppObj);
        mainAppObj.GetComponent<MainApp2>().HidenThisObj();
    }

    //Beta测试时，复活的链接
    void JsBetaRelive()
    {
        // Lets one press through at a time: the flag must be set true elsewhere before each
        // accepted press, and it is cleared straight after.
        if (!isFirstPress)
            return;


        if (isFirstPress)
        {
            isFirstPress = false;
        }


        GameObject.Find("Player").SendMessage("IgnoreUseItem", SendMessageOptions.DontRequireReceiver);
        iTween.Stop(mainAppObj);

        GameObject.Find("UI Root").SendMessage("BugItemStopGame", (int)MainApp2.AchivementType.quitgame, SendMessageOptions.DontRequireReceiver);
    }

    //复活成功
    public void JsReliveSucess()
    {
        FadeOut();
        Hiden();
    }

    public void UseItemRelive()
    {
        GameObject.Find("Player").SendMessage("IgnoreUseItem", SendMessageOptions.DontRequireReceiver);

        if (GameSetting.s_dicPropertyInfo[(int)GameProp.crystal_free_relive] >= 1)
        {
            GameSetting.s_dicPropertyInfo[(int)GameProp.crystal_free_relive]--;

            GameSetting.SavePropertyInfo();
        }

        // Stops every iTween in the scene, whereas CloseRelive and JsBetaRelive stop only those on
        // the UI Root object.
        iTween.Stop();
        GameSetting.AddAchieveTaskInfo(GameSetting.AchieveTaskType.add_DeadTime, 1);
        GameObject player = GameObject.Find("Player").gameObject;
        player.SendMessage("UseCrystralRelive");

        GameObject.Find("Enemy").gameObject.SendMessage("ControllBossPosY", SendMessageOptions.DontRequireReceiver);

        FadeOut();
        Hiden();
    }

    public void FadeOut()
    {
        CTween.TweenScale(m_UIWin, 0, 0.2f, Vector3.one, Vector3.zero, Hiden);
    }

    public override void Destory()
    {
        base.Destory();


    }

    public override void Hiden()
    {
        if (m_cGUIObject != null)
        {
            m_cGUIObject.SetActive(false);
        }
        base.Hiden();
        Destory();
    }
}
