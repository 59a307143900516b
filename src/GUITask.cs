/*
 * Shows a task window listing the tasks currently assigned in GameSetting.s_dicTask, with a reward
 * button that unlocks once every listed task is done. Show builds the window once and only
 * reactivates it later. It then reloads the task table, picks the current tasks in GetNowTask and
 * fills the fixed TaskItem slots in UpdateList. Show(bool) picks between a menu layout with a back
 * button and an in-game layout with continue and quit buttons. OnGain opens the gift window,
 * records the claim in GameSetting and refreshes the button into its claimed state.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Base;

public class GUITask : GUIBase
{
    public delegate void CallBack();

    private CallBack m_delCallBack;
    /// <summary>
    /// Task table from TaskTableManager; reloaded on every Show.
    /// </summary>
    private List<TaskTable> m_lstTask;
    /// <summary>
    /// Tasks picked by GetNowTask. It is created as a new list on each Show, so entries do not pile
    /// up across openings.
    /// </summary>
    private List<TaskTable> m_lstNowTask;
    /// <summary>
    /// Replaced in Show by the TaskItem components under the list. UpdateList fills them by
    /// position, so the current task list must not be longer than this array.
    /// </summary>
    private TaskItem[] m_arrItems = new TaskItem[3];
    private Transform m_cList;

    private UIButton m_cBtnGift;
    private UISprite m_cBtnSpr;
    private GameObject m_cBtnBack;
    private GameObject m_cBtnContinue;
    private GameObject m_cBtnQuit;
    private GameObject m_cBlack;

    public GUITask(GUIManager gui)
        : base(gui, GUI_DEFINE.GUIID_TASK, GUILAYER.GUI_PANEL)
    {
    }

    /// <summary>
    /// 返回m_lstNowTask,用做创建TaskTips
    /// </summary>
    public List<TaskTable> TaskList
    {
        get
        {
            return m_lstNowTask;
        }
    }
    #region 通用

    /// <summary>
    /// Builds the window on the first call and only reactivates it afterwards; the task data, the
    /// opening tween and the top-bar registration are redone on every call.
    /// </summary>
    public override void Show()
    {
        base.Show();

        if (m_cGUIObject == null)
        {
            Object objGUI = Resources.Load("UI/UI_TASK");
            this.m_cGUIObject = (GameObject)GameObject.Instantiate(objGUI);
            
            Transform cTransGUI = m_cGUIObject.transform;
            cTransGUI.parent = GameObject.Find("UI Root").transform;
            cTransGUI.localPosition = Vector3.zero;
            cTransGUI.localScale = Vector3.one;

            Transform cTrans = cTransGUI.FindChild("window/btn_back");
            m_cBtnBack = cTrans ? cTrans.gameObject : null;
            UIButton cBtn_back = cTrans ? cTrans.GetComponent<UIButton>() : null;
            if (cBtn_back)
            {
                EventDelegate.Add(cBtn_back.onClick, OnBack);
            }
            cTrans = cTransGUI.FindChild("window/list");
            m_cList = cTrans ? cTrans : null;
            m_arrItems = m_cList.GetComponentsInChildren<TaskItem>();
            cTrans = cTransGUI.FindChild("window/btn_gift");
            m_cBtnGift = cTrans ? cTrans.GetComponent<UIButton>() : null;
            if (m_cBtnGift)
            {
                EventDelegate.Add(m_cBtnGift.onClick, OnGain);
            }

             m_cBlack = cTransGUI.FindChild("window/bg_black").gameObject;

            cTrans = cTransGUI.FindChild("window/btn_gift/Sprite");
            m_cBtnSpr = cTrans ? cTrans.GetComponent<UISprite>() : null;

             cTrans = cTransGUI.FindChild("window/btn_continue");
             m_cBtnContinue = cTrans ? cTrans.gameObject : null;
             UIButton cBtn_con = cTrans ? cTrans.GetComponent<UIButton>() : null;
             if (cBtn_con)
             {
                 EventDelegate.Add(cBtn_con.onClick, delegate()
                 {
                     SoundController.Play((int)SoundEffectType.SoundClick);
                     Debug.Log("游戏继续");
                     // Resumes play by messaging the Player object; DontRequireReceiver keeps
                     // SendMessage from raising an error when no component handles the message.
                     GameObject.Find("Player").SendMessage("CCallJsResumeGame", SendMessageOptions.DontRequireReceiver);
                     GameObject.Find("UI Root").GetComponent<MainApp2>().ShowResumeGameLab();
                     Hiden();
                 
                 });
             }
             cTrans = cTransGUI.FindChild("window/btn_quit");
             m_cBtnQuit = cTrans ? cTrans.gameObject : null;
             UIButton cBtn_quit = cTrans ? cTrans.GetComponent<UIButton>() : null;
             if (cBtn_quit)
             {
                 EventDelegate.Add(cBtn_quit.onClick, delegate()
                 {
                     SoundController.Play((int)SoundEffectType.SoundClick);
                     // Quitting sets the next scene name and switches to the loading scene without
                     // hiding or destroying this window first.
                     GameInfo.ScenceName = "GUIScene";
                     Application.LoadLevel("SenceLoading");
                 
                 });
             }

            cTrans = cTransGUI.FindChild("bg");
            UITexture bg = cTrans ? cTrans.GetComponent<UITexture>() : null;
            if (bg)
            {
                bg.width = UIData.ScreenWidth;
                bg.height = UIData.ScrrenHeight;
            }
            cTransGUI = null;
            cTrans = null;
            cBtn_back = null;
            bg = null;

            base.UISelfAdaption();
        }
        else
        {
            m_cGUIObject.SetActive(true);
        }

        
        m_lstTask = Singleton<TaskTableManager>.GetInstance().GetTaskList();
        m_lstNowTask = new List<TaskTable>();
        GetNowTask();
        // AddMissingComponent reuses the TweenScale left by an earlier opening or OnBack instead
        // of stacking another one.
        TweenScale cTweenScale = NGUITools.AddMissingComponent<TweenScale>(m_cGUIObject.transform.FindChild("window").gameObject);
        cTweenScale.from = Vector3.zero;
        cTweenScale.to = Vector3.one;
        cTweenScale.duration = 0.3f;
        cTweenScale = null;

        GUITopMono.TopShow(this.Show, this.Destory);
    }

    /// <summary>
    /// Must run after Show, since the buttons it toggles are found there. From the menu only the
    /// back button shows; otherwise the continue and quit buttons and the dark backdrop show
    /// instead.
    /// </summary>
    public void  Show(bool bFromMenu)
    {
        Show();
        m_cBtnBack.SetActive(bFromMenu);
        m_cBtnQuit.SetActive(!bFromMenu);
        m_cBtnContinue.SetActive(!bFromMenu);
        m_cBlack.SetActive(!bFromMenu);
    }
    /// <summary>
    /// Selects each task whose ID is a key of GameSetting.s_dicTask and whose TypeID equals that
    /// key's value; for example, an entry {5: 2} selects only the task with ID 5 and TypeID 2.
    /// Results are appended to m_lstNowTask, which Show creates empty just before.
    /// </summary>
    public void GetNowTask()
    {
        foreach (TaskTable item in m_lstTask)
        {
            foreach (int key in GameSetting.s_dicTask.Keys)
            {
                if (item.ID == key && item.TypeID == GameSetting.s_dicTask[key])
                {
                    m_lstNowTask.Add(item);
                }
            }
        }

        UpdateList(m_lstNowTask);
    }


    /// <summary>
    /// Null or empty input leaves the slots and the gift button unchanged.
    /// </summary>
    public void UpdateList(List<TaskTable> list)
    {
        if (list == null || list.Count == 0)
        {
            return;
        }
        int index = 0;
        int count = 0;
        bool bAllDone = true;
        foreach (var item in list)
        {
            // UpdateData returns whether the task is done; bAllDone stays true only if every listed
            // task is done.
            if (!m_arrItems[index].UpdateData(item))
            {
                bAllDone = false;
            }
            else
            {
                count++;
            }
            index++;
        }
        // Three button states. All done and unclaimed enables the button with the open-gift
        // sprite. All done and claimed disables it with the claimed sprite. Anything unfinished
        // disables it with the open-gift sprite.
        if (bAllDone && !GameSetting.s_bGainTaskReward)
        {
            m_cBtnGift.isEnabled = true;
            m_cBtnSpr.spriteName = "dakailihe";
        }
        else if (bAllDone && GameSetting.s_bGainTaskReward)
        {
            m_cBtnGift.isEnabled = false;
            m_cBtnSpr.spriteName = "yilingqu";
        }
        else
        {
            m_cBtnGift.isEnabled = false;
            m_cBtnSpr.spriteName = "dakailihe";
        }
        // Resizes the sprite to the newly set image.
        m_cBtnSpr.MakePixelPerfect();
    }

    #endregion

    #region 回调
    /// <summary>
    /// The button is disabled first so a second click cannot claim again; the claim flag is saved,
    /// and UpdateList then moves the button to its claimed state.
    /// </summary>
    void OnGain()
    {
        m_cBtnGift.isEnabled = false;
        SoundController.Play((int)SoundEffectType.SoundClick);
        GUIGift cGUIGift = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_GUIGIFT) as GUIGift;
        cGUIGift.Show(ConditionType.Task, 0, 0, null);
        GameSetting.s_bGainTaskReward = true;
        GameSetting.SaveGainTaskReward();

       Debug.Log("Gain Reward!");
        UpdateList(m_lstNowTask);
    }

    void OnCostMoney()
    {

    }

    void OnBack()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        // Reuses the window's TweenScale and reverses it to shrink from full size to zero over 0.3
        // seconds; teardown and the return to the caller or main menu happen only once it
        // finishes.
        TweenScale TS = NGUITools.AddMissingComponent<TweenScale>(m_cGUIObject.transform.FindChild("window").gameObject);
        TS.AddOnFinished(delegate()
        {
            Destory();
            if (m_delCallBack != null)
            {
                m_delCallBack();
                m_delCallBack = null;
            }
            else
            {
                GUIMainMono.Show();
                // Also clears the top bar's callback on the main-menu path.
                GUITopMono.s_deleCallBack = null;
            }
        });
        TS.from = Vector3.one;
        TS.to = Vector3.zero;
        TS.duration = 0.3f;
        TS.ResetToBeginning();
        TS.enabled = true;
        TS = null;
    }

    #endregion

    #region 通用接口
    /// <summary>
    /// Drops all cached lists and UI references after the base teardown.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        this.m_lstTask = null;
        this.m_lstNowTask = null;
        this.m_arrItems = null;
        this.m_cList = null;
        this.m_cBtnGift = null;
        this.m_cBtnQuit = null;
        this.m_cBtnContinue = null;
        this.m_cBtnSpr = null;
    }

    /// <summary>
    /// Runs the base hide and then deactivates the window; Show's else branch reactivates it.
    /// </summary>
    public override void Hiden()
    {
        base.Hiden();
        m_cGUIObject.SetActive(false);
    }


    #endregion
}
