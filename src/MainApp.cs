/*
 * Per-frame driver of the main scene. Awake resets the daily tasks when a new day has begun since
 * the last saved load, shows the main screen and starts the music. Update ticks the GUI manager
 * and regenerates one stamina point every 1800 seconds up to the max. It also asks before quitting
 * on Escape and polls public static flags for name-setting and ranking results. MsgPay reports a
 * payment result and fires s_delPayCallBack once. Pause, quit and the Home key save offline time
 * and stamina.
 */
using UnityEngine;
using System;

public class MainApp : MonoBehaviour
{
    private GUIManager m_cGUIManager;
    public static bool bIsConnect = true;





    //用于监听SetName
    public static bool bLoginCallBack = false;
    //用于监听SetName
    public static bool bResultSetName = false;
    //用于监听SetName
    public static bool bResultSetName_ = false;
    //用于监听Rank
    public static bool bRankCallback = false;

    //支付回调
    public delegate void PayCallBack(bool flag);
    /// <summary>
    /// Set before a payment starts. MsgPay calls it after the result tip closes, then clears it so
    /// it fires only once.
    /// </summary>
    public static PayCallBack s_delPayCallBack;

    //挑战成功回调
    public delegate void ChallengeCallBack();
    public static ChallengeCallBack s_delChallengeCallBack;

    public static bool s_bPay = false;

    void Awake()
    {
        m_cGUIManager = GUIManager.GetInstance();

        // Checked before SaveLoadingTime below, so it compares today with the previous session's
        // saved day.
        if (IsOrNotShowLogin())
        {
            GameSetting.ClearTaskDatas();

            GameSetting.GetTaskDic();

            GameSetting.SaveTask();
        }

        GUIMainMono.Show();

        GameSetting.SaveLoadingTime();

        if (GameSetting.s_bMusicSet)
        {
            SoundController.Play(3);
            
        }
        
    }

    /// <summary>
    /// True once the calendar has moved past the day in s_arrLoadingTime (year, month, day). That
    /// means a later year, a later month in the same year, or, in the same month, a day of at least
    /// the saved day plus one. Example: a saved day of 14 gives true from day 15 on and false on
    /// day 14.
    /// </summary>
    bool IsOrNotShowLogin()
    {
        if (DateTime.Now.Year > GameSetting.s_arrLoadingTime[0])
        {
            return true;
        }
        else if (DateTime.Now.Year == GameSetting.s_arrLoadingTime[0])
        {
            if (DateTime.Now.Month > GameSetting.s_arrLoadingTime[1])
            {
                return true;
            }
            else if (DateTime.Now.Month == GameSetting.s_arrLoadingTime[1])
            {
                if (DateTime.Now.Day > GameSetting.s_arrLoadingTime[2] + 1)
                {
                    return true;
                }
                else if (DateTime.Now.Day == GameSetting.s_arrLoadingTime[2] + 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void MsgPay(string code)
    {
        int temp;
        // Non-numeric codes become -1, so only the text 0 counts as a successful payment.
        if (!int.TryParse(code, out temp))
        {
            temp = -1;
        }
        string str = temp == 0 ? "支付成功" : "支付失败";

        GUITips.ShowInfo(str, 2, delegate (bool flag)
        {
            if (s_delPayCallBack != null)
            {
                s_delPayCallBack(temp == 0 ? true : false);
                s_delPayCallBack = null;
            }
        });

        SoundController.Play(temp == 0 ? 4 : 0);

        if (temp == 0)
        {
            // Only a successful payment is reported through HTTP.PayCount.
            StartCoroutine(HTTP.PayCount());
        }

        s_bPay = false;
    }


    void Update()
    {
        m_cGUIManager.Update();

        // The countdown is checked before it is decreased. When it reaches zero, a point is added
        // and the timer restarts at 1800 seconds. This yields one point per 1800 seconds while
        // stamina is below the max.
        if (GameSetting.s_iPowerNumber < GameSetting.s_iPowerMax)
        {
            if (GameSetting.s_fCountDown <= 0)
            {
                GameSetting.s_fCountDown = 1800f;
                GameSetting.s_iPowerNumber++;
            }
            GUITopMono.UpdateData();
            GameSetting.s_fCountDown -= Time.deltaTime;
        }

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            int hiddenHero = -1;
            int hiddenPanel = -1;

            // The break leaves only the inner loop. Each row stops at its first visible panel, and
            // the last one found is the panel that is restored on cancel.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    if (GUIMainMono.m_arrHero[i, j].activeSelf)
                    {
                        GUIMainMono.m_arrHero[i, j].SetActive(false);
                        hiddenHero = i;
                        hiddenPanel = j;
                        break;
                    }
                }
            }

            GUITips.ShowInfo("确认退出游戏", 2, delegate (bool flag)
            {
                if (flag)
                {
                    try
                    {
                        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                        using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                        {
                            jo.Call("onExitGame");
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("onExit Error :" + e.Message);
                    }
                    Application.Quit();
                }
                else if (hiddenHero != -1)
                {
                    GUIMainMono.m_arrHero[hiddenHero, hiddenPanel].SetActive(true);
                }
            });
        }

        if (Input.GetKey(KeyCode.Home))
        {
            GameSetting.SaveUnderLineTime();
            GameSetting.SavePowerNumber();
        }

        // The flags below are polled once per frame and cleared after handling, so each result is
        // handled once.
        if (bLoginCallBack)
        {
            GUIMainMono.WaitShow(false);
            //SetName
            Debug.Log("------------");
            // The cast gives null if another type is registered under GUIID_SETNAME.
            GUISetName gui = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_SETNAME) as GUISetName;
            gui.Show();
            bLoginCallBack = false;
        }

        if (bResultSetName)
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~");
            GUIMainMono.WaitShow(false);
            // After the tip closes, the name is saved and the name dialog is closed. The max score
            // and a rank request are then sent while the wait indicator shows.
            GUITips.ShowInfo("成功创建昵称!", 2, (flag) =>
            {
                GUISetName gui = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_SETNAME) as GUISetName;
                gui.SaveName();
                gui.Destory();

                GUIMainMono.WaitShow(true);
                Net.SendReq((int)EM_CSCOMMAND.C2S_RUNENDREQ, new Net.SendRequest(NetRequest.RunEndReq), GameSetting.s_iMaxScore, 0, 0, 0, 0, string.Empty);
                Net.SendReq((int)EM_CSCOMMAND.C2S_RANKREQ, new Net.SendRequest(NetRequest.RankReq), 0);
            });
            bResultSetName = false;
            
        }

        if (bResultSetName_)
        {
            GUITips.ShowInfo("昵称已存在,请重新输入!", 2, (flag) =>
            {
                GUIMainMono.WaitShow(false);

            });
            bResultSetName_ = false;
        }

        if (bRankCallback)
        {
            GUIMainMono.WaitShow(false);

            GUIRank gui = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_RANK) as GUIRank;
            gui.Ranking();

            bRankCallback = false;
            
        }
    }

    /// <summary>
    /// Tells the Android host about pause and resume; whatever the host call did, a pause saves the
    /// offline time and stamina, and stamina is recomputed from the saved time.
    /// </summary>
    void OnApplicationPause(bool isPause)
    {
        try
        {
            Debug.Log(" OnApplicationPause "+isPause );

            if (isPause)
            {
                Debug.Log(" OnApplicationPause 1 " + isPause);
                using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("onGamePause");
                }
            }
            else
            {
                Debug.Log(" OnApplicationPause 2 " + isPause);
                using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                using (AndroidJavaObject jo = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo.Call("onGameResume");
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError("OnApplicationPause Error :" + e.Message);
        }
  

        if (isPause)
        {
            GameSetting.SaveUnderLineTime();
            GameSetting.SavePowerNumber();
        }
        GameSetting.GetUnderLineTime();
        GameSetting.CalculatePower();
    }

    void OnDestroy()
    {
        // If no manager was fetched in Awake, one is fetched and initialized first so that Destory
        // has a manager to act on.
        if (m_cGUIManager == null)
        {
            m_cGUIManager = GUIManager.GetInstance();
            m_cGUIManager.Init();
        }
        m_cGUIManager.Destory();
    }

    void OnApplicationQuit()
    {
        GameSetting.SaveUnderLineTime();
        GameSetting.SavePowerNumber();
        NetConnect.BreakConnect();
        NetConnect.StopThread();
    }

    void Show()
    {

    }
}
