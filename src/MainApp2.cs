/*
 * Runs the in-game HUD for a single run. Start finds the HUD widgets by path, fills item counts
 * from GameSetting.s_dicPropertyInfo, and starts a timed ready/go sequence; the button handlers
 * are attached only when that sequence ends. Each item button pays from stock first, then from
 * gold or diamonds, and otherwise opens a purchase through BugItemStopGame, which pauses the
 * player and the obstacles. MsgPay receives the payment result code and routes it to BugItemSucess
 * or BugItemFail. Per-run counters feed GameSetting task totals unless a challenge controller
 * exists. On death, ShowContinueRun, ShowRelive and HidenThisObj chain countdowns and then settle
 * coins, score and experience.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class MainApp2 : MonoBehaviour {

	/// <summary>
	/// Receives whether a payment succeeded. MsgPay passes true only when the result code parses to
	/// 0.
	/// </summary>
	public delegate void PayCallBack(bool flag);
    public enum AchivementType { quitgame = 10000 }
    /// <summary>
    /// MsgPay invokes this and then sets it back to null, so each assignment fires at most once.
    /// </summary>
    public static PayCallBack s_delPayCallBack = null;
	/// <summary>
	/// Fetched from the singleton in Start. Update ticks it every second frame and OnDestroy
	/// destroys it.
	/// </summary>
	GUIManager m_cGUIManager;
    /// <summary>
    /// Assigned only by ShowRelive. StartTimeCutDown returns early while it is null, and the relive
    /// branch of MsgPay calls JsReliveSucess on it.
    /// </summary>
    GUIReLive relive;
    GUIReward reward;
    /// <summary>
    /// Set by ShowContinueRun and set back to null by HidenContinueRun once its 8-second countdown
    /// ends.
    /// </summary>
    GUIContinueRun continueRun;

    public GUITask m_Task;
    public TASKTIPS m_TaskTips;



    UIButton pauseBtn;

    GameObject sprintBtnAll;
    UIButton sprintBtn;
    UILabel m_DoubleCoinLab;
    UIButton sprintBtnL;
    UILabel m_SprintLab;
    UILabel m_ResumeGameLab;

    /// <summary>
    /// Gate for pausing and item use. While it is true, every item handler and ShowPauseMenu return
    /// early. ShowPauseMenu, BugItemStopGame and CanUsePauseBtn(false) set it; CanUsePauseBtn(true)
    /// and UpdatePauseSprieName clear it.
    /// </summary>
    bool isShowStopMenu=false;

    [HideInInspector] public CACTORManager cactor;
    /// <summary>
    /// Filled again from FindObjectsOfType each time obstacles are paused or resumed, so obstacles
    /// spawned since the last query are included.
    /// </summary>
    UnStaticObstacleControll[] m_ObstacleControl;

    //item
    public UIButton[] itemObjs;
    /// <summary>
    /// Only slots 0 and 3 of itemObjs get click handlers and positions. Slots 1 and 2 appear only
    /// in count-label updates.
    /// </summary>
    public GameObject[] itemBgObjs;
    /// <summary>
    /// Slots 0 and 3 are fill overlays. StartItweenUseItem drains them from 1 to 0 as a cooldown
    /// display.
    /// </summary>
    public UISprite[] itemObjsGrays;
    /// <summary>
    /// Slot 0 shows the stock under key 10001 and slot 3 the stock under key 10002; both are
    /// written in Start and after each use or gain.
    /// </summary>
    public UILabel[] itemCountObj;

    /// <summary>
    /// Parent of the item buttons and of the flying item icons. The challenge panel is attached to
    /// the same parent.
    /// </summary>
    GameObject itemObjAll;
    UISprite shireSpr;

    /*参与任务记录变量*/
	private int m_TaskCiTie;
	/// <summary>
	/// Per-run use counters. Each handler increments one, adds it to the matching GameSetting
	/// total, and zeroes it at once. SaveTaskInfo flushes any remainder when the run ends.
	/// </summary>
	private int m_TaskMoGu;
	private int m_TaskInvicen;
	private int m_TaskSprint;
    [HideInInspector]
    public int TaskKillBossTime;
    [HideInInspector]
    public int m_TaskJumpTimes;
    [HideInInspector]
    public int m_TaskDiveTimes;
    [HideInInspector]
    public int m_ChallengeJumpTimes;


    GameObject m_PlayerObj;
    public GUIBuyItem m_GameBugItem;

    [HideInInspector]
    public bool isDoubleCoin;
    /// <summary>
    /// Shown and hidden by moving it between y 200 and y 2000 rather than by deactivating it.
    /// </summary>
    UISprite readGoSpr;
    public AudioSource readyGo;
    [HideInInspector]
    public List<int> cruPlayerIndex = new List<int>();
    public List<int> m_LockPlayerIndex = new List<int>();
    GameObject m_DoubleCoinObj;
    UILabel m_CoinDouble;
    /// <summary>
    /// Non-null only when the challenge task ID is not NORMAL_GAME. Its presence turns off normal
    /// task counting and switches the run-end path to ChallengeFail.
    /// </summary>
    [HideInInspector] public GUIGameChallenge m_GameChallControl;
    MapPrefabsData data;
    /// <summary>
    /// ID of the pending purchase. 10000 is the relive purchase and 99999 is set by BuyDoubleCoin;
    /// MsgPay, BugItemSucess and BugItemFail branch on it.
    /// </summary>
    public int bugItemid;
    /// <summary>
    /// Selects the bonus granted on a successful purchase: 20002 gives 600 diamonds and 20001 gives
    /// 200000 gold. Item IDs outside both groups leave the previous value in place.
    /// </summary>
    int bugGiftItemId;
    /// <summary>
    /// The one flying item icon currently alive. CreateItemIcon destroys any previous icon before
    /// making a new one.
    /// </summary>
    GameObject skillGo;
	// Use this for initialization
	void Start () {
        // Init must run before the GetGUI call for the task panel later in Start.
        m_cGUIManager = GUIManager.GetInstance();
		m_cGUIManager.Init();
        GUITopMono.Hiden();
        // Child paths are relative to this object. A missing child makes FindChild return null,
        // and the next member access throws.
        pauseBtn = transform.FindChild("Anchor_Center/PauseBtn").gameObject.GetComponent<UIButton>();
        sprintBtnAll = transform.FindChild("Anchor_Center/SprintBtn").gameObject;
        sprintBtn = transform.FindChild("Anchor_Center/SprintBtn/DoubleCoin").gameObject.GetComponent<UIButton>();
        sprintBtnL = transform.FindChild("Anchor_Center/SprintBtn/Sprint300").gameObject.GetComponent<UIButton>();
        m_DoubleCoinLab = sprintBtn.transform.FindChild("doubleLab").GetComponent<UILabel>();
        m_SprintLab = sprintBtnL.transform.FindChild("sprintLab").GetComponent<UILabel>();
        m_DoubleCoinLab.text = "0";
        // The sprint button label shows the stock held under key 10004.
        m_SprintLab.text = GameSetting.s_dicPropertyInfo[10004].ToString();
        // A GameObject named Player must exist when Start runs, because cactor and every later
        // player message depend on it.
        m_PlayerObj = GameObject.Find("Player").gameObject;
        cactor = m_PlayerObj.GetComponent<CACTORManager>();
        itemCountObj[0].text = GameSetting.s_dicPropertyInfo[10001].ToString();
        itemCountObj[3].text = GameSetting.s_dicPropertyInfo[10002].ToString();
        itemObjAll = transform.FindChild("Anchor_Center/ItemObjs").gameObject;
        shireSpr = transform.FindChild("Anchor_Center/ShireSpr").GetComponent<UISprite>();
        // Checks hero indices 2 to 5 inclusive, each looked up with 0 as the second element.
        for (int i = 2; i < 6; i++)
        {
            HeroProperty heroInfo = GameSetting.GetHeroProperty(new int[]{i,0});
            if (heroInfo.Unlock)
            {
                cruPlayerIndex.Add(i);
            }
            else
                m_LockPlayerIndex.Add(i);
        }
        m_ResumeGameLab = transform.FindChild("Anchor_Center/TimeCutDown").GetComponent<UILabel>();
        GameInfo.ItemReliveTimes = 0;
        // Moves the Enemy object 500 units down six seconds into the scene.
        Invoke("HidenBoss", 6f);
        // Puts the item buttons near the right edge. With ScreenWidth 1280, pos is 640 - 80 = 560;
        // button 0 sits at y 0 and button 3 at y 150.
        float pos = UIData.ScreenWidth / 2 - 80;
        itemObjs[0].transform.localPosition = new Vector3(pos, 0f, 0f);
        itemObjs[3].transform.localPosition = new Vector3(pos, 150f, 0f);
        m_DoubleCoinObj = transform.FindChild("Anchor_Center/ScoreLab/DoubleCoin").gameObject;
        m_CoinDouble = m_DoubleCoinObj.transform.FindChild("DoubleLab").GetComponent<UILabel>();
        // When global double gold is on, the multiplier badge shows 2 from the start.
        if (GameSetting.s_bDoubleGold)
        {
            m_DoubleCoinObj.SetActive(true);
            m_CoinDouble.text = "2";
        }
        else
            m_DoubleCoinObj.SetActive(false);
        m_Task = m_cGUIManager.GetGUI(GUI_DEFINE.GUIID_TASK) as GUITask;
        // Keeps the task panel out of view during the run. Only m_Task.TaskList and the tips are
        // used afterwards.
        m_Task.Show(false);
        m_Task.Hiden();
        GameInfo.ReLiveTimes = 0;
        readGoSpr = transform.FindChild("ReadGo").GetComponent<UISprite>();
        // Starts the ready/go chain: A1 at 1 s, A2 at 2 s, A3 at 2.5 s. The button handlers are
        // attached only in A3, so items and pause cannot be used during the countdown.
        Invoke("ShowReadyGoA1", 1f);
        // A fresh AudioSource is added each time Start runs. ShowReadyGoA3 releases it after the
        // sequence.
        readyGo = gameObject.AddComponent<AudioSource>();
        readyGo.clip = Resources.Load("SOUND/SOUND_READYGO") as AudioClip;
        readyGo.loop = false;
        readyGo.playOnAwake = false;

        m_TaskTips = transform.FindChild("TASKTIPS").GetComponent<TASKTIPS>();
    }

    /// <summary>
    /// Called once, from ShowReadyGoA3. It either creates the challenge panel or, in a normal game,
    /// advances the run-count task with ID 1.
    /// </summary>
    void InitGameChallenge()
    {
        if (GameSetting.s_TaskChallengeRecord.TaskID != (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.NORMAL_GAME)
        {
            GameObject challengejObj = Instantiate(Resources.Load("UI/UI_Challenge")) as GameObject;
            challengejObj.transform.parent = itemObjAll.transform.parent;
            // Mirrors the item buttons on the left edge. With ScreenWidth 1280, x is 80 - 640 =
            // -560.
            challengejObj.transform.localPosition = new Vector3(80f - UIData.ScreenWidth / 2, 50f, 0f);
            challengejObj.transform.localScale = Vector3.one;
            m_GameChallControl = challengejObj.GetComponent<GUIGameChallenge>();
            m_GameChallControl.InitInfo(this);
        }
        // In a normal game, each run adds one to s_iTaskRunTims while it is below the task target,
        // and the tip appears when the target is reached. Example: target 3, count 2 becomes 3, so
        // the tip shows. Once the count reaches the target, it stops growing.
        if (null == m_GameChallControl)
        {
            if (GameSetting.s_dicTask.ContainsKey(1))
            {
                foreach (TaskTable item in m_Task.TaskList)
                {
                    if (item.ID == 1)
                    {
                        if (item.AimNumber > GameSetting.s_iTaskRunTims)
                        {
                            
                            GameSetting.s_iTaskRunTims++;
                            GameSetting.SaveTaskRunTimes();
                            if (item.AimNumber <= GameSetting.s_iTaskRunTims)
                            {
                                Debug.Log(item.Desc);
                                m_TaskTips.ShowTaskTip(item.Desc);
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Forwards challenge statistics. In a normal game there is no controller and the call does
    /// nothing.
    /// </summary>
    public void UpdateChallengeData(int count, int type)
    {
        if (null == m_GameChallControl)
        {
            return;
        }
        m_GameChallControl.UpdateInfo(count, type);
    }

    void ShowReadyGoA1()
    {

        ShowReadGoSpr(true);
        // The ready sound plays only when the voice setting is on; the sprite is shown either way.
        if (GameSetting.s_bVoiceSet)
            readyGo.Play();
        Invoke("ShowReadyGoA2", 1f);
    }

    void ShowReadyGoA2()
    {
        readGoSpr.spriteName = "Go";
        // MakePixelPerfect resizes the sprite to the native size of the newly set "Go" sprite.
        readGoSpr.MakePixelPerfect();
        Invoke("ShowReadyGoA3", 0.5f);
    }
    void ShowReadyGoA3()
    {
        ShowReadGoSpr(false);
        readyGo.clip = null;
        // readyGo is null from here on, so any later use of it would throw.
        readyGo = null;
        // Must run before the distance check below, because that check depends on whether
        // m_GameChallControl was created.
        InitGameChallenge();

        if (null == m_GameChallControl)
        {
            if (GameSetting.s_dicTask.ContainsKey((int)EStatisticsTask.PAOBU_DIS))
            {
                foreach (TaskTable item in m_Task.TaskList)
                {
                    if (item.ID == (int)EStatisticsTask.PAOBU_DIS)
                    {
                        // If the distance target is already met, distance is not recorded.
                        // Otherwise the stored distance is reset to 0 and recorded, so the target
                        // has to be reached within a single run.
                        if (item.AimNumber <= GameSetting.s_iTaskDistance)
                        {
                            cactor.isRecordDis = false;
                        }
                        else
                        {
                            GameSetting.s_iTaskDistance = 0;
                            GameSetting.SaveTaskDistance();
                            cactor.isRecordDis = true;
                        }
                        break;
                    }
                }
            }
        }
        AddUseItemDele();
    }

    void ShowReadGoSpr(bool show)
    {
        if (show)
            readGoSpr.transform.localPosition = new Vector3(0f, 200f, 0f);
        else
            readGoSpr.transform.localPosition = new Vector3(0f, 2000f, 0f);
    }

    /// <summary>
    /// Attaches the pause and item handlers. Nothing is attached while s_bNewGuide is true.
    /// </summary>
    public void AddUseItemDele()
    {
        if (!GameSetting.s_bNewGuide)
        {
            EventDelegate.Add(pauseBtn.onClick, ShowPauseMenu);
            EventDelegate.Add(sprintBtn.onClick, UseDoubleCoinItem);
            EventDelegate.Add(sprintBtnL.onClick, UseSprintItemL);
            EventDelegate.Add(itemObjs[0].onClick, UseCiTieItem);
            EventDelegate.Add(itemObjs[3].onClick, UseInvicenItem);
        }
    }

    /// <summary>
    /// Finds Player again if the cached reference was destroyed. Every item handler sends
    /// IgnoreUseItemJs first, even when the pause gate then blocks the use.
    /// </summary>
    public void IgnoreUseItem()
    {
        if (null == m_PlayerObj)
        {
            m_PlayerObj = GameObject.Find("Player").gameObject;
        }
        m_PlayerObj.SendMessage("IgnoreUseItemJs", SendMessageOptions.DontRequireReceiver);
    }

    public void GetUnLockPlayerItem()
    {
        // Range(0, 2) on ints returns 0 or 1, so this is a 50% roll. The else branch runs both
        // when the roll fails and when no hero is locked.
        if (UnityEngine.Random.Range(0, 2) == 1 && m_LockPlayerIndex.Count > 0)
        {
            GameObject itemGo = Instantiate(Resources.Load("UI/UI_GAME_BossRewordItem")) as GameObject;
            int index = m_LockPlayerIndex[UnityEngine.Random.Range(0, m_LockPlayerIndex.Count)];
            Debug.Log("人物解锁道具==="+index);
            HeroProperty heroInfo = GameSetting.GetHeroProperty(new int[] { index, 0 });
            // The fragment count is stored immediately. The sprite name follows the hero index,
            // e.g. index 3 gives "3_1".
            heroInfo.CollectNum++;
            GameSetting.SaveHeroProperty();
            switch (index)
            {
                case 1:
                    itemGo.GetComponent<UISprite>().spriteName = index + "_1";
                    itemGo.transform.FindChild("Label").GetComponent<UILabel>().text = "马小强碎片+1";
                    break;
                case 2:
                    itemGo.GetComponent<UISprite>().spriteName = index + "_1";
                    itemGo.transform.FindChild("Label").GetComponent<UILabel>().text = "酷酷龙碎片+1";
                    break;
                case 3:
                    itemGo.GetComponent<UISprite>().spriteName = index + "_1";
                    itemGo.transform.FindChild("Label").GetComponent<UILabel>().text = "肥仔成碎片+1";
                    break;
                case 4:
                    itemGo.GetComponent<UISprite>().spriteName = index + "_1";
                    itemGo.transform.FindChild("Label").GetComponent<UILabel>().text = "凯蒂公主碎片+1";
                    break;
                case 5:
                    itemGo.GetComponent<UISprite>().spriteName = index + "_1";
                    itemGo.transform.FindChild("Label").GetComponent<UILabel>().text = "莉莉丝碎片+1";
                    break;
                default:
                    break;
            }
            itemGo.transform.parent = pauseBtn.transform.parent;
            itemGo.transform.localScale = Vector3.one;
            // The reward icon starts at y 800 and, after a 2 s delay, slides to y 500 over 2 s. It
            // is not destroyed here.
            itemGo.transform.localPosition = new Vector3(0f, 800f, 0f);
            itemGo.GetComponent<UISprite>().MakePixelPerfect();
            iTween.MoveTo(itemGo, iTween.Hash("position", new Vector3(0f, 500f, 0f), "time", 2f, "islocal", true, "delay", 2f));
        }
        else
        {
            Debug.Log("玩家所有角色已解锁,无法获得 人物解锁Item");
        }
    }

    public void ShowResumeGameLab()
    {
        m_ResumeGameLab.gameObject.SetActive(true);
        // Counts 4 down to 1 over 2.5 s. With int from/to values, iTween passes ints to
        // UpdateResumeLab, and on completion HidenResumeLab resumes obstacles and the challenge
        // timer.
        iTween.ValueTo(gameObject, iTween.Hash("from", 4, "to", 1, "onupdate", "UpdateResumeLab", "time", 2.5f, "oncomplete", "HidenResumeLab"));
    }

    void UpdateResumeLab(int values)
    {
        m_ResumeGameLab.text = values.ToString();
    }

    void HidenResumeLab()
    {
        m_ResumeGameLab.gameObject.SetActive(false);
        // Queried again so obstacles created while paused are resumed too. Passing false to
        // ControllGameState is the resume call, matching true in the pause paths.
        m_ObstacleControl = FindObjectsOfType<UnStaticObstacleControll>();
        for (int i = 0; i < m_ObstacleControl.Length; i++)
        {
            m_ObstacleControl[i].ControllGameState(false);
        }
        if (null != m_GameChallControl)
        {
            m_GameChallControl.PauseChallengeTime(false);
        }
    }

    /// <summary>
    /// The meaning is inverted: canUse true clears the pause gate and false sets it.
    /// </summary>
    public void CanUsePauseBtn(bool canUse)
    {
        if (canUse)
            isShowStopMenu = false;
        else
            isShowStopMenu = true;
    }

    /// <summary>
    /// Fades the overlay in from 0.3 to 1 over 0.3 s and removes every AddCoinControll object in
    /// the scene at once.
    /// </summary>
    public void ShowShireSpr()
    {
        shireSpr.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.3f, "to", 1d, "onupdate", "UpdateColor", "time", 0.3f));
        DestoryUnsueObj();
    }

    /// <summary>
    /// Only in a normal game. When the fade-in finishes, ConfirmEnterTunnel sets IsSwar on the
    /// MapPrefabsData found on "MapContian".
    /// </summary>
    public void CCallJsEnterTunnel()
    {
        if (GameSetting.s_TaskChallengeRecord.TaskID != (int)Game.GeneralTD.GENERAL_CHALLENGE_TASKID.NORMAL_GAME)
        {
            return;
        }
        shireSpr.gameObject.SetActive(true);
        iTween.ValueTo(gameObject, iTween.Hash("from", 0.3f, "to", 1d, "onupdate", "UpdateColor", "time", 0.3f,"oncomplete","ConfirmEnterTunnel"));
        if (null == data)
        {
            data = GameObject.Find("MapContian").GetComponent<MapPrefabsData>();
        }
    }

    void ConfirmEnterTunnel()
    {
        // Found again in case the fade finished before the cached lookup, or if the reference was
        // lost.
        if (null == data)
        {
            data = GameObject.Find("MapContian").GetComponent<MapPrefabsData>();
        }
        data.IsSwar = true;
    }

    void DestoryUnsueObj()
    {
        AddCoinControll[] coins = FindObjectsOfType<AddCoinControll>();
        for (int i = 0; i < coins.Length; i++)
        {
            Destroy(coins[i].gameObject);
        }
    }

    public void ShireBackToNormal()
    {
        // Fades the overlay out from 1 to 0 over 1.5 s after a 0.3 s delay, then hides it. The
        // player is resumed at 0.5 s, while the fade is still running.
        iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0, "onupdate", "UpdateColor", "time", 1.5f, "oncomplete", "HidenShireSpr","delay",0.3f));
        Invoke("PlayerMove", 0.5f);
    }

    void UpdateColor(float alpha)
    {
        shireSpr.alpha=alpha;
    }

    void PlayerMove()
    {
        m_PlayerObj.SendMessage("EnterTunnelCCallJsResumeGame", SendMessageOptions.DontRequireReceiver);
    }

    public void HidenShireSpr()
    {
        shireSpr.gameObject.SetActive(false);
    }

    public void HidenUiItems()
    {
        // Also sets the pause gate through CanUsePauseBtn(false). ShowUiItems re-shows the items
        // but does not clear the gate.
        itemObjAll.SetActive(false);
        CanUsePauseBtn(false);
    }

    public void ShowUiItems()
    {
        itemObjAll.SetActive(true);
    }

    public void SetUseItemCollder()
    {
        // Disables the colliders of both item buttons, so neither can be tapped while an effect
        // runs. ReSetUseItemCollder turns them back on and clears the overlays.
        itemObjs[0].collider.enabled = false;
        itemObjs[3].collider.enabled = false;
    }

    public void ReSetUseItemCollder()
    {
        ReSetItemGrayUIspr();
        itemObjs[0].collider.enabled =true;
        itemObjs[3].collider.enabled = true;
    }

    public void StartItweenUseItem(float skillTime)
    {
        // The overlays are reset first. Both then drain from 1 to 0 over skillTime; with skillTime
        // 10, each overlay reads 0.5 after 5 s. The tweens are named so ReSetItemGrayUIspr can
        // stop them.
        ReSetItemGrayUIspr();
        iTween.ValueTo(gameObject, iTween.Hash("name","UpdateCiTie","from", 1f, "to", 0f, "onupdate", "UpdateProGressB", "time", skillTime));
        iTween.ValueTo(gameObject, iTween.Hash("name","UpdateHuDun","from", 1f, "to", 0f, "onupdate", "UpdateProGressA", "time", skillTime));
    }

    void UpdateProGressA(float valuse)
    {
        itemObjsGrays[3].fillAmount=valuse;
    }

    void UpdateProGressB(float valuse)
    {
        itemObjsGrays[0].fillAmount = valuse;
    }

    void ReSetItemGrayUIspr()
    {
        // The tweens are stopped before the fills are zeroed. Otherwise the next tween update
        // would overwrite the zero.
        iTween.StopByName(gameObject, "UpdateCiTie");
        iTween.StopByName(gameObject, "UpdateHuDun");
        itemObjsGrays[0].fillAmount =0f;
        itemObjsGrays[3].fillAmount = 0f;
    }

    /// <summary>
    /// Pays in order: stock under key 10001, then 10000 gold, then the purchase flow for item
    /// 10001.
    /// </summary>
    void UseCiTieItem()
    {
		IgnoreUseItem ();
        if (isShowStopMenu)
            return;
        if (GameSetting.s_dicPropertyInfo[10001] > 0)
        {
            GameSetting.s_dicPropertyInfo[10001]--;
            GameSetting.SavePropertyInfo();
            itemCountObj[0].text = GameSetting.s_dicPropertyInfo[10001].ToString();
            SetUseItemCollder();
            cactor.CMD_BECOMMCITI();
            // The counter always becomes 1 here, is added only while task 7's total is below
            // target, and is zeroed regardless. Example: target 5 and total 4 gives 5, which shows
            // the tip.
            m_TaskCiTie++;
            if (m_TaskCiTie > 0)
            {
                if (null == m_GameChallControl)
                {
                    if (GameSetting.s_dicTask.ContainsKey(7))
                    {
                        foreach (TaskTable item in m_Task.TaskList)
                        {
                            if (item.ID == 7)
                            {
                                if (item.AimNumber > GameSetting.s_iTaskMagnet)
                                {
                                    GameSetting.s_iTaskMagnet += m_TaskCiTie;
                                    GameSetting.SaveTaskMagnet();
                                    if (item.AimNumber <= GameSetting.s_iTaskMagnet)
                                    {
                                        Debug.Log(item.Desc);
                                        m_TaskTips.ShowTaskTip(item.Desc);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                m_TaskCiTie = 0;
            }
        }
        else if (GameSetting.s_iGoldNumber >= 10000)
        {
            GameSetting.s_iGoldNumber -= 10000;
            GameSetting.SaveGoldNumber();
            SetUseItemCollder();
            cactor.CMD_BECOMMCITI();
            m_TaskCiTie++;
            if (m_TaskCiTie > 0)
            {
                if (null == m_GameChallControl)
                {
                    if (GameSetting.s_dicTask.ContainsKey(7))
                    {
                        foreach (TaskTable item in m_Task.TaskList)
                        {
                            if (item.ID == 7)
                            {
                                if (item.AimNumber > GameSetting.s_iTaskMagnet)
                                {
                                    GameSetting.s_iTaskMagnet += m_TaskCiTie;
                                    GameSetting.SaveTaskMagnet();
                                    if (item.AimNumber <= GameSetting.s_iTaskMagnet)
                                    {
                                        Debug.Log(item.Desc);
                                        m_TaskTips.ShowTaskTip(item.Desc);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                m_TaskCiTie = 0;
            }
        }
        else
        {
            BugItemStopGame(10001);
        }
    }

    /// <summary>
    /// Applies the effect with no cost. It adds to s_iTaskMagnet without checking whether task 7
    /// exists, the target, or the challenge mode.
    /// </summary>
    public void GameGetCiTieEffect()
    {
        SetUseItemCollder();
        cactor.CMD_GameBECOMMCITI();
        m_TaskCiTie++;
        if (m_TaskCiTie > 0)
        {
            GameSetting.s_iTaskMagnet += m_TaskCiTie;
            GameSetting.SaveTaskMagnet();
            m_TaskCiTie = 0;
        }
    }
    /// <summary>
    /// Pays in order: stock under key 10002, then 20000 gold, then the purchase flow for item
    /// 10002.
    /// </summary>
    void UseInvicenItem()
    {
		IgnoreUseItem ();
        if (isShowStopMenu)
            return;
		if (GameSetting.s_dicPropertyInfo[10002]>0)
        {
            Debug.Log("UseInvicenItem");
			GameSetting.s_dicPropertyInfo[10002]--;
			GameSetting.SavePropertyInfo();
			itemCountObj[3].text = GameSetting.s_dicPropertyInfo[10002].ToString();
            SetUseItemCollder();
            cactor.CMD_BecomInvincible();
            m_TaskInvicen++;
            if (m_TaskInvicen > 0)
            {
                if (null == m_GameChallControl)
                {
                    if (GameSetting.s_dicTask.ContainsKey(6))
                    {
                        foreach (TaskTable item in m_Task.TaskList)
                        {
                            if (item.ID == 6)
                            {
                                if (item.AimNumber > GameSetting.s_iTaskShield)
                                {
                                    GameSetting.s_iTaskShield += m_TaskInvicen;
                                    GameSetting.SaveTaskShield();
                                    if (item.AimNumber <= GameSetting.s_iTaskShield)
                                    {
                                        Debug.Log(item.Desc);
                                        m_TaskTips.ShowTaskTip(item.Desc);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                // Challenge tasks 2, 12 and 22 receive the use count as ENTIRE_NUM. This happens
                // before the counter is zeroed, so 1 is passed.
                if (GameSetting.s_TaskChallengeRecord.TaskID == 2
                    || GameSetting.s_TaskChallengeRecord.TaskID == 12
                    || GameSetting.s_TaskChallengeRecord.TaskID == 22)
                {
                    UpdateChallengeData(m_TaskInvicen, (int)Game.GeneralTD.CHALLENGE_STATISTICS.ENTIRE_NUM);
                }
                m_TaskInvicen = 0;
            }
        }
        else if(GameSetting.s_iGoldNumber>=20000)
        {
            GameSetting.s_iGoldNumber -= 20000;
            GameSetting.SaveGoldNumber();
            SetUseItemCollder();
            cactor.CMD_BecomInvincible();
            m_TaskInvicen++;
            if (m_TaskInvicen > 0)
            {
                if (null == m_GameChallControl)
                {
                    if (GameSetting.s_dicTask.ContainsKey(6))
                    {
                        foreach (TaskTable item in m_Task.TaskList)
                        {
                            if (item.ID == 6)
                            {
                                if (item.AimNumber > GameSetting.s_iTaskShield)
                                {
                                    GameSetting.s_iTaskShield += m_TaskInvicen;
                                    GameSetting.SaveTaskShield();
                                    if (item.AimNumber <= GameSetting.s_iTaskShield)
                                    {
                                        Debug.Log(item.Desc);
                                        m_TaskTips.ShowTaskTip(item.Desc);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                if (GameSetting.s_TaskChallengeRecord.TaskID == 2
                    || GameSetting.s_TaskChallengeRecord.TaskID == 12
                    || GameSetting.s_TaskChallengeRecord.TaskID == 22)
                {
                    UpdateChallengeData(m_TaskInvicen, (int)Game.GeneralTD.CHALLENGE_STATISTICS.ENTIRE_NUM);
                }
                m_TaskInvicen = 0;
            }
        }
        else
        {
            BugItemStopGame(10002);
        }
    }
    /// <summary>
    /// Spends stock under key 10001 with no gold fallback and no purchase path.
    /// </summary>
    void UseFasterItem()
    {
		IgnoreUseItem ();
        if (isShowStopMenu)
            return;
        if (GameSetting.s_dicPropertyInfo[10001] > 0)
        {
			GameSetting.s_dicPropertyInfo[10001]--;
			GameSetting.SavePropertyInfo();
			itemCountObj[2].text = GameSetting.s_dicPropertyInfo[10001].ToString();
			cactor.CMD_BecomRunFaster();
        }
    }
    void UseDoubleCoinItem()
    {
		IgnoreUseItem ();
        if (isShowStopMenu)
            return;
        // Allowed once per run. The 60-diamond cost, or purchase item 10005, applies only on the
        // first use.
        if (isDoubleCoin)
        {
            Debug.Log("=> 已经用过本场双倍");
            return;
        }
        if (GameSetting.s_iDiamondNumber >= 60)
        {
            isDoubleCoin = true;
            GameSetting.s_iDiamondNumber -= 60;
            GameSetting.SaveDiamondNumber();
            sprintBtnAll.transform.FindChild("DoubleCoin").gameObject.SetActive(false);
            // The badge shows 4 when global double gold is already on (2 × 2), otherwise 2.
            if (GameSetting.s_bDoubleGold)
            {
                m_DoubleCoinObj.SetActive(true);
                m_CoinDouble.text = "4";
            }
            else
            {
                m_DoubleCoinObj.SetActive(true);
                m_CoinDouble.text = "2";
            }
        }
        else
            BugItemStopGame(10005);
    }

    public void HidenBoss()
    {
        // The move is relative, so every call shifts Enemy a further 500 down. Start schedules one
        // call, and each sprint or mushroom use schedules another.
        GameObject.Find("Enemy").transform.localPosition = GameObject.Find("Enemy").transform.localPosition + new Vector3(0f, -500f, 0f);
    }

    public void BuyDoubleCoin()
    {
        // Marks the pending purchase as 99999, which BugItemFail and MsgPay treat like relive by
        // skipping CloseBug.
        bugItemid = 99999;
    }

    public void BugItemStopGame(int itemID)
    {
        bugItemid = itemID;
        // A relive purchase (10000) does not set the gate or pause the player here. The challenge
        // timer and obstacles are paused for every ID.
        if (itemID != 10000)
        {
            isShowStopMenu = true;
            CCallJsStopGame();
        }
        if (null != m_GameChallControl)
        {
            m_GameChallControl.PauseChallengeTime(true);
        }
        // IDs 10004, 10005 and 10000 get the diamond bonus; 10000 calls CallPay directly, while
        // the others open buy panel type 1. IDs 10001 to 10003 get the gold bonus and panel type
        // 2.
        if (itemID == 10004 || itemID == 10005 || itemID == 10000)
        {
            bugGiftItemId = 20002;
            if (itemID == 10000)
            {
                Debug.Log("sdk 购买复活 rmb 2 Id 014");
                m_GameBugItem.CallPay("014");
            }
            else
                m_GameBugItem.InitBuyItemInfo(1);
        }
        else if (itemID == 10001 || itemID == 10002 || itemID == 10003)
        {
            bugGiftItemId = 20001;
            m_GameBugItem.InitBuyItemInfo(2);
        }
        m_ObstacleControl = FindObjectsOfType<UnStaticObstacleControll>();
        for (int i = 0; i < m_ObstacleControl.Length; i++)
        {
            m_ObstacleControl[i].ControllGameState(true);
        }
    }
    /// <summary>
    /// Runs 3 s after a successful MsgPay. It first grants the bonus chosen by bugGiftItemId, then
    /// charges the item's normal price and applies its effect. Example: 10001 gives +200000 and
    /// -10000, a net 190000 gold.
    /// </summary>
    public void BugItemSucess()
    {
        Debug.Log("sdk购买成功= " + bugItemid);
        if (bugGiftItemId == 20002)
        {
            GameSetting.s_iDiamondNumber += 600;
            GameSetting.SaveDiamondNumber();
        }
        else if (bugGiftItemId == 20001)
        {
            GameSetting.s_iGoldNumber += 200000;
            GameSetting.SaveGoldNumber();
        }
        switch (bugItemid)
        {
            case 10001:
                GameSetting.s_iGoldNumber -= 10000;
                GameSetting.SaveGoldNumber();
				SetUseItemCollder();
				cactor.CMD_BECOMMCITI();
                m_TaskCiTie++;
                if (m_TaskCiTie > 0)
                {
                    if (null == m_GameChallControl)
                    {
                        if (GameSetting.s_dicTask.ContainsKey(7))
                        {
                            foreach (TaskTable item in m_Task.TaskList)
                            {
                                if (item.ID == 7)
                                {
                                    if (item.AimNumber > GameSetting.s_iTaskMagnet)
                                    {
                                        GameSetting.s_iTaskMagnet += m_TaskCiTie;
                                        GameSetting.SaveTaskMagnet();
                                        if (item.AimNumber <= GameSetting.s_iTaskMagnet)
                                        {
                                            Debug.Log(item.Desc);
                                            m_TaskTips.ShowTaskTip(item.Desc);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    m_TaskCiTie = 0;
                }
                break;
            case 10002:
                GameSetting.s_iGoldNumber -= 20000;
                GameSetting.SaveGoldNumber();
				SetUseItemCollder();
				cactor.CMD_BecomInvincible();
                m_TaskInvicen++;
                if (m_TaskInvicen > 0)
                {
                    if (null == m_GameChallControl)
                    {
                        if (GameSetting.s_dicTask.ContainsKey(6))
                        {
                            foreach (TaskTable item in m_Task.TaskList)
                            {
                                if (item.ID == 6)
                                {
                                    if (item.AimNumber > GameSetting.s_iTaskShield)
                                    {
                                        GameSetting.s_iTaskShield += m_TaskInvicen;
                                        GameSetting.SaveTaskShield();
                                        if (item.AimNumber <= GameSetting.s_iTaskShield)
                                        {
                                            Debug.Log(item.Desc);
                                            m_TaskTips.ShowTaskTip(item.Desc);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (GameSetting.s_TaskChallengeRecord.TaskID == 2
                    || GameSetting.s_TaskChallengeRecord.TaskID == 12
                    || GameSetting.s_TaskChallengeRecord.TaskID == 22)
                    {
                        UpdateChallengeData(m_TaskInvicen, 2);
                    }
                    m_TaskInvicen = 0;
                }
                break;
            case 10003: 
                // Applies the same effect as the gold path of UseRedMoGuItem; only m_TaskMoGu is
                // incremented, with no task total update.
                GameSetting.s_iGoldNumber -= 50000;
				GameSetting.SaveGoldNumber();
				cactor.StartSprint(16);
				m_TaskMoGu++;
                break;
            case 10004:
                // Example: a 10004 purchase adds 600 diamonds and then subtracts 20, a net 580.
                GameSetting.s_iDiamondNumber -= 20;
                GameSetting.SaveDiamondNumber();
                cactor.StartSprint(10f);
                ReSetUseItemCollder();
                sprintBtnAll.transform.FindChild("Sprint300").gameObject.SetActive(false);
                m_TaskSprint++;
                if (m_TaskSprint > 0)
                {
                    if (null == m_GameChallControl)
                    {
                        if (GameSetting.s_dicTask.ContainsKey(5))
                        {
                            foreach (TaskTable item in m_Task.TaskList)
                            {
                                if (item.ID == 5)
                                {
                                    if (item.AimNumber > GameSetting.s_iTaskDash)
                                    {
                                        GameSetting.s_iTaskDash += m_TaskSprint;
                                        GameSetting.SaveTaskDash();
                                        if (item.AimNumber <= GameSetting.s_iTaskDash)
                                        {
                                            Debug.Log(item.Desc);
                                            m_TaskTips.ShowTaskTip(item.Desc);
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    m_TaskSprint = 0;
                }
                break;
            case 10005:
                // Example: a 10005 purchase adds 600 diamonds and subtracts 60, a net 540, and
                // marks double coin used for the run.
                isDoubleCoin = true;
                GameSetting.s_iDiamondNumber -= 60;
                GameSetting.SaveDiamondNumber();
                sprintBtnAll.transform.FindChild("DoubleCoin").gameObject.SetActive(false);
                if (GameSetting.s_bDoubleGold)
                {
                    m_DoubleCoinObj.SetActive(true);
                    m_CoinDouble.text = "4";
                }
                else
                {
                    m_DoubleCoinObj.SetActive(true);
                    m_CoinDouble.text = "2";
                }
                break;
        }
        if (null != m_GameChallControl)
        {
            m_GameChallControl.PauseChallengeTime(false);
        }
    }
    public void BugItemFail()
    {
        // An ordinary item closes the buy panel. A relive purchase restarts the relive countdown,
        // and 99999 does nothing.
        if (bugItemid != 10000 && bugItemid != 99999)
        {
            m_GameBugItem.CloseBug();
        }
        else
        {
            if (bugItemid == 10000)
            {
                StartTimeCutDown();
            }
        }

    }
	public void MsgPay(string code)
	{
		// Clears MainApp.s_bPay before the result is handled.
		MainApp.s_bPay = false;
		
        int i;
        // A code that does not parse becomes -1. Only a code of 0 counts as success.
        if (!int.TryParse(code, out i))
        {
            i = -1;
        }
        if (s_delPayCallBack != null)
        {
            s_delPayCallBack(i == 0 ? true : false);
            s_delPayCallBack = null;
        }
        if (i == 0)
        {
            // The item grant is deferred by 3 s, but for ordinary items the colliders are disabled
            // and the panel closed at once.
            Invoke("BugItemSucess",3f);
		
            if (bugItemid != 10000 && bugItemid != 99999)
            {
                SetUseItemCollder();
                m_GameBugItem.CloseBug();
            }
            else if (bugItemid == 10000)
            {
                // The relive branch requires relive to be set. Player must handle
                // UseCrystralRelive, since that message is sent without DontRequireReceiver;
                // obstacles are then resumed.
                relive.JsReliveSucess();
                GameSetting.AddAchieveTaskInfo(GameSetting.AchieveTaskType.add_DeadTime, 1);
                GameObject.Find("Player").gameObject.SendMessage("UseCrystralRelive");
                GameObject.Find("Enemy").gameObject.SendMessage("ControllBossPosY", SendMessageOptions.DontRequireReceiver);
                m_ObstacleControl = FindObjectsOfType<UnStaticObstacleControll>();
                for (int j = 0; j < m_ObstacleControl.Length; j++)
                {
                    m_ObstacleControl[j].ControllGameState(false);
                }
            }
            // PayCount starts on every successful payment, whatever was bought.
            StartCoroutine(HTTP.PayCount());
        }
        else
        {
            BugItemFail();
        }
	}
	/// <summary>
	/// Pays in order: stock under key 10003, then 50000 gold, then the purchase flow for item
	/// 10003. HidenBoss is scheduled in all three branches but not when the gate returns early.
	/// </summary>
	void UseRedMoGuItem()
	{
		IgnoreUseItem ();
        if (isShowStopMenu)
            return;
        if (GameSetting.s_dicPropertyInfo[10003] > 0)
        {
            GameSetting.s_dicPropertyInfo[10003]--;
            GameSetting.SavePropertyInfo();
            cactor.StartSprint(16);
            m_TaskMoGu++;
            itemCountObj[1].text = GameSetting.s_dicPropertyInfo[10003].ToString();
        }
        else if (GameSetting.s_iGoldNumber >= 50000)
        {
            GameSetting.s_iGoldNumber -= 50000;
            GameSetting.SaveGoldNumber();
            cactor.StartSprint(16);
            m_TaskMoGu++;
        }
        else
        {
            BugItemStopGame(10003);
        }
        Invoke("HidenBoss", 3f);
	}
    /// <summary>
    /// Pays in order: stock under key 10004, then 20 diamonds, then the purchase flow for item
    /// 10004. The Sprint300 button is hidden after use, so this button works once per run.
    /// </summary>
    void UseSprintItemL()
    {
		IgnoreUseItem ();
        if (isShowStopMenu)
            return;
        if (GameSetting.s_dicPropertyInfo[10004] > 0)
        {
            GameSetting.s_dicPropertyInfo[10004] -= 1;
            GameSetting.SavePropertyInfo();
            m_TaskSprint++;
            cactor.StartSprint(10f);
            sprintBtnAll.transform.FindChild("Sprint300").gameObject.SetActive(false);
            if (m_TaskSprint > 0)
            {
                if (null == m_GameChallControl)
                {
                    if (GameSetting.s_dicTask.ContainsKey(5))
                    {
                        foreach (TaskTable item in m_Task.TaskList)
                        {
                            if (item.ID == 5)
                            {
                                if (item.AimNumber > GameSetting.s_iTaskDash)
                                {
                                    GameSetting.s_iTaskDash += m_TaskSprint;
                                    GameSetting.SaveTaskDash();
                                    if (item.AimNumber <= GameSetting.s_iTaskDash)
                                    {
                                        Debug.Log(item.Desc);
                                        m_TaskTips.ShowTaskTip(item.Desc);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                m_TaskSprint = 0;
            }
            // Re-enables both item buttons and clears their overlays after the sprint starts.
            ReSetUseItemCollder();
        }
        else if (GameSetting.s_iDiamondNumber >= 20)
        {
            GameSetting.s_iDiamondNumber -= 20;
            GameSetting.SaveDiamondNumber();
            cactor.StartSprint(10f);
            sprintBtnAll.transform.FindChild("Sprint300").gameObject.SetActive(false);
            m_TaskSprint++;
            if (m_TaskSprint > 0)
            {
                if (null == m_GameChallControl)
                {
                    if (GameSetting.s_dicTask.ContainsKey(5))
                    {
                        foreach (TaskTable item in m_Task.TaskList)
                        {
                            if (item.ID == 5)
                            {
                                if (item.AimNumber > GameSetting.s_iTaskDash)
                                {
                                    GameSetting.s_iTaskDash += m_TaskSprint;
                                    GameSetting.SaveTaskDash();
                                    if (item.AimNumber <= GameSetting.s_iTaskDash)
                                    {
                                        Debug.Log(item.Desc);
                                        m_TaskTips.ShowTaskTip(item.Desc);
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                m_TaskSprint = 0;
            }
            ReSetUseItemCollder();
        }
        else
        {
            BugItemStopGame(10004);
        }
        Invoke("HidenBoss", 3f);
    }
	void Update () {
        // The GUI manager is ticked only on even frames, half the frame rate.
        if (Time.frameCount % 2 == 0)
        {
            if (m_cGUIManager != null)
                m_cGUIManager.Update();
        }
        // Power regenerates only below max. When the countdown reaches 0 or less, it resets to
        // 1800 and adds one power, i.e. one point per 1800 s of scene time. At max the countdown
        // stays frozen.
        if (GameSetting.s_iPowerNumber < GameSetting.s_iPowerMax)
        {
            if (GameSetting.s_fCountDown <= 0.0f)
            {
                GameSetting.s_fCountDown = 1800f;
                GameSetting.s_iPowerNumber++;
                GameSetting.SavePowerNumber();
            }
            GUITopMono.UpdateData();
            GameSetting.s_fCountDown -= Time.deltaTime;
        }
        // GetKey is true every frame the key is held, so these saves repeat while it stays down.
        if (Input.GetKey(KeyCode.Home))
		{
            GameSetting.SaveUnderLineTime();
            GameSetting.SavePowerNumber();
		}
	}

	void OnDestroy()
	{
		if (m_cGUIManager != null)
			m_cGUIManager.Destory();
		GameSetting.SaveUnderLineTime();
		GameSetting.SavePowerNumber();
	}

    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            GameSetting.SaveUnderLineTime();
            GameSetting.SavePowerNumber();
        }
        // Runs on both pause and resume, reloading the stored offline time and recalculating
        // power.
        GameSetting.GetUnderLineTime();
        GameSetting.CalculatePower();
    }

    //退出游戏
    void OnApplicationQuit()
    {
        // Saves the time and power before closing the network connection and stopping its thread.
        GameSetting.SaveUnderLineTime();
        GameSetting.SavePowerNumber();
        NetConnect.BreakConnect();
        NetConnect.StopThread();
    }

    //显示复活界面
    public void ShowContinueRun()
    {
        // First stage after death: an 8-second continue panel. When it runs out, HidenContinueRun
        // opens the relive panel. GC.Collect forces a garbage collection here.
        continueRun = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_GUICONTINUERUN) as GUIContinueRun;
        continueRun.Show();
        StartContinueRunTimeDown();
        GC.Collect();
    }
    void StartContinueRunTimeDown()
    {
        // Counts 8 down to 0 over 8 s; the int values are passed to ReLiveTimeCutDown.
        iTween.ValueTo(gameObject, iTween.Hash("name", "ContinueRunTimeDown", "from", 8, "to", 0, "time", 8f, "onupdate", "ReLiveTimeCutDown", "oncomplete", "HidenContinueRun"));
    }
    void ReLiveTimeCutDown(int time)
    {
        continueRun.m_TimeNumber.text = time.ToString();
    }
    void HidenContinueRun()
    {
        continueRun.Destory();
        continueRun = null;
        // Timeout of the continue panel leads straight to the relive stage.
        ShowRelive();
    }
    //显示复活界面
    public void ShowRelive()
    {
        // During the UI new guide, relive is skipped and the run is settled at once.
        if (!GameSetting.s_bUINewGuide)
        {
            relive = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_RELIVE) as GUIReLive;
            relive.Show();
            StartTimeCutDown();
        }
        else
        {
            Debug.Log("新手引导 跳过复活");
            HidenThisObj();
        }
    }

    public void StartTimeCutDown()
    {
        if (relive == null)
            return;
        // Sets isFirstPress on relive, then counts 5 down to 0 over 5 s and settles the run on
        // completion.
        relive.isFirstPress = true;
        iTween.ValueTo(gameObject, iTween.Hash("name", "ReLiveTimeCutDown", "from", 5, "to", 0, "time", 5f, "onupdate", "ShowTimeCoutLab", "oncomplete", "HidenThisObj"));
    }
    void ShowTimeCoutLab(float time)
    {
        // Float values are floored, so 4.3 shows as 4.
        relive.tiemCutDownLab.text = Mathf.FloorToInt(time).ToString();
    }
    //关闭
    public void HidenThisObj()
    {
        int giveCoin = cactor.coinNumber;
		if (cactor.m_JinBiJiaCheng > 0f) 
		{
			// Coin bonus. Example: 120 coins with m_JinBiJiaCheng 0.25 gives floor(1.25 × 120) =
			// 150.
			giveCoin = Mathf.FloorToInt((1f+cactor.m_JinBiJiaCheng)*giveCoin);
		}
		
        GameSetting.s_iGameGetGold += giveCoin;
        GameSetting.SaveGameGetGold();
        GameSetting.s_iGoldNumber += giveCoin;
        GameSetting.SaveGoldNumber();
        if(relive!=null)
            relive.Hiden();
        // Example: distance 500, coins 150, m_BiggerCollison 2 and killBossScore 300 give (650 ×
        // 10) + 100 + 300 = 6900. With m_DeFenJiaCheng 0.5 this becomes 10350.
        int giveScore = (cactor.disNumber+giveCoin) * 10 + cactor.m_BiggerCollison*50+cactor.killBossScore;
        if (cactor.m_DeFenJiaCheng > 0f) 
		{
			giveScore = Mathf.FloorToInt(giveScore*(1f+cactor.m_DeFenJiaCheng));
		}
		
        if (GameSetting.s_iRoleLevel < GameSetting.s_iRoleMaxLevel)
        {
            GameSetting.s_iRoleExp += cactor.disNumber;
            // The threshold is level × 2000, and the loop allows several levels at once. Example:
            // level 2, exp 3500 + 1000 = 4500 drops to 500 at level 3, which is under 6000.
            while (GameSetting.s_iRoleExp >= GameSetting.s_iRoleLevel * 2000)
            {
                GameSetting.s_iRoleExp -= GameSetting.s_iRoleLevel * 2000;
                GameSetting.s_iRoleLevel++;
            }
            GameSetting.SaveRoleLevelAndExp();
        }
        // Flushes counters before ChallengeFail or the reward screen reads the totals.
        SaveTaskInfo();
        if (null != m_GameChallControl)
        {
            m_GameChallControl.ChallengeFail();
        }
        else
        {
            GameSetting.AddAchieveTaskInfo(GameSetting.AchieveTaskType.task_Score, giveScore);
            // A new high score shows the high score GUI instead of the reward screen; s_iMaxScore
            // itself is not changed here.
            if (giveScore > GameSetting.s_iMaxScore)
            {
                GUIHighScore maxScoreGui = m_cGUIManager.GetGUI(GUI_DEFINE.GUIID_HIGHSCORE) as GUIHighScore;
                maxScoreGui.Show(giveScore);
            }
            else
            {
                reward = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_REWARD) as GUIReward;
                if (cactor.GiftItem > 0)
                {
                    GUIGift gift = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_GUIGIFT) as GUIGift;
                    // reward.SetData is passed as the callback. GiftItem is then zeroed so the
                    // gift is not offered again.
                    gift.Show(cactor.GiftItem, giveScore, giveCoin, reward.SetData);
                    cactor.GiftItem = 0;
                }
                else
                {
                    reward.Show();
                    reward.SetData(giveScore, giveCoin);
                }
            }
        }
	}

	/// <summary>
	/// Adds any per-run counts still pending to the saved totals. Item counters are normally
	/// already zero, so this mostly covers jumps, dives and special coins.
	/// </summary>
	private void SaveTaskInfo()
	{
		if(m_TaskCiTie > 0)
		{
			GameSetting.s_iTaskMagnet += m_TaskCiTie;
			GameSetting.SaveTaskMagnet();
			m_TaskCiTie = 0;
		}

        if (m_TaskSprint > 0)
        {
            GameSetting.s_iTaskDash += m_TaskSprint;
            GameSetting.SaveTaskDash();
            m_TaskSprint = 0;
        }

        if (m_TaskInvicen > 0)
        {
            GameSetting.s_iTaskShield += m_TaskInvicen;
			GameSetting.SaveTaskShield();
            if (GameSetting.s_TaskChallengeRecord.TaskID == 2
                   || GameSetting.s_TaskChallengeRecord.TaskID == 12
                   || GameSetting.s_TaskChallengeRecord.TaskID == 22)
            {
                UpdateChallengeData(m_TaskInvicen, (int)Game.GeneralTD.CHALLENGE_STATISTICS.ENTIRE_NUM);
            }
            m_TaskInvicen = 0;

        }

        if (m_TaskJumpTimes > 0)
        {
            GameSetting.s_iTaskJump += m_TaskJumpTimes;
            GameSetting.SaveTaskJump();
            m_TaskJumpTimes = 0;
        }

        if (m_TaskDiveTimes > 0)
        {
            GameSetting.s_iTaskSquat += m_TaskDiveTimes;
            GameSetting.SaveTaskSquat();
            m_TaskDiveTimes = 0;
        }
        if (cactor.specialCoinCount > 0)
        {
            GameSetting.AddAchieveTaskInfo(GameSetting.AchieveTaskType.add_SpecialGlod, cactor.specialCoinCount);
            cactor.specialCoinCount = 0;
        }
    }



    public void ShowPauseMenu()
    {
        if (GameSetting.s_bNewGuide)
            return;
        // The click sound plays even when the gate then blocks the pause.
        SoundController.Play((int)SoundEffectType.SoundClick);
        if (isShowStopMenu)
            return;
        isShowStopMenu = true;
        CCallJsStopGame();
        m_Task.Show(false);
        // The button stays disabled until UpdatePauseSprieName re-enables it and clears the gate.
        pauseBtn.enabled = false;
        if (null != m_GameChallControl)
        {
            m_GameChallControl.PauseChallengeTime(true);
        }
        m_ObstacleControl = FindObjectsOfType<UnStaticObstacleControll>();
        for (int i = 0; i < m_ObstacleControl.Length; i++)
        {
            m_ObstacleControl[i].ControllGameState(true);
        }

    }

    public void NewPlayerGirdPauseGame()
    {
        // Sets the pause gate, then stops the player.
        CanUsePauseBtn(false);
        CCallJsStopGame();
    }
    public void CCallJsStopGame()
    {
        // Both the message and PauseStateTime are used to stop the player.
        cactor.gameObject.SendMessage("pauseGame", SendMessageOptions.DontRequireReceiver);
        cactor.PauseStateTime();
    }
    public void NewPlayerGirdContinueGame()
    {
        m_PlayerObj.SendMessage("NewPlayGridResumeGame", SendMessageOptions.DontRequireReceiver);
    }
    void UpdatePauseSprieName()
    {
        // Undoes ShowPauseMenu's lock and calls ControllItweenState(false) on cactor.statControll.
        pauseBtn.enabled = true;
        isShowStopMenu = false;
        cactor.statControll.ControllItweenState(false);
    }

    void AddBuffItem()
    {
        // Range(1, 4) on ints returns 1, 2 or 3. The UI new guide always forces 1.
        int index = UnityEngine.Random.Range(1, 4);
        if (GameSetting.s_bUINewGuide)
        {
            index = 1;
        }
        CreateItemIcon(index);
    }

    void CreateItemIcon(int index)
    {
        // Only the first iTween component is checked for the name ItemMove before it is stopped.
        if (null != gameObject.GetComponent<iTween>() && gameObject.GetComponent<iTween>()._name.Equals("ItemMove"))
        {
            iTween.StopByName("ItemMove");
        }
        if (null != skillGo)
        {
            // The pending DestoryItem timer is cancelled with the old icon so it cannot destroy
            // the new one.
            CancelInvoke("DestoryItem");
            Destroy(skillGo);
        }
        // Index 3 makes no icon; it only raises the 10004 stock and the mushroom count.
        if(index!=3)
            skillGo = Instantiate(Resources.Load("UI/ItemSprObj")) as GameObject;
        Vector3 toPos=Vector3.zero;
        switch (index)
        {
            case 1:
                skillGo.GetComponent<UISprite>().spriteName = "icon_4";
                GameSetting.s_dicPropertyInfo[10001]++;
                GameSetting.SavePropertyInfo();
                GameSetting.AddAchieveTaskInfo(GameSetting.AchieveTaskType.add_CiTie, 1);
                itemCountObj[0].text = GameSetting.s_dicPropertyInfo[10001].ToString();
                toPos = itemObjs[0].transform.localPosition;
                break;
            case 2:
                skillGo.GetComponent<UISprite>().spriteName = "icon_2";
                GameSetting.s_dicPropertyInfo[10002]++;
                GameSetting.SavePropertyInfo();
                itemCountObj[3].text = GameSetting.s_dicPropertyInfo[10002].ToString();
                toPos = itemObjs[3].transform.localPosition;
                GameSetting.AddAchieveTaskInfo(GameSetting.AchieveTaskType.add_WuDi, 1);
                break;
            case 3:
                GameSetting.s_dicPropertyInfo[10004]++;
                GameSetting.SavePropertyInfo();
				GameSetting.s_iGameGetGreenMushroom++;
				GameSetting.SaveGameGetGreenMushroom();
                m_SprintLab.text = GameSetting.s_dicPropertyInfo[10004].ToString();
                break;
        }
        if (index != 3)
        {
            skillGo.transform.parent = itemObjAll.transform;
            skillGo.transform.localScale = Vector3.one;
            skillGo.transform.localPosition = new Vector3(0f, 240f, 0f);
            // The icon flies from (0, 240) to its button in 1.5 s. DestoryItem runs when the tween
            // ends, and the 2 s Invoke is a fallback.
            iTween.ValueTo(gameObject, iTween.Hash("name", "ItemMove", "from", skillGo.transform.localPosition, "to", toPos, "onupdate", "UpdateItemPos", "oncomplete", "DestoryItem", "time", 1.5f));
            Invoke("DestoryItem", 2);
        }
    }
    void UpdateItemPos(Vector3 pos)
    {
        // The icon may already be destroyed while the tween is still running.
        if (null != skillGo)
        {
            skillGo.transform.localPosition = pos;
        }
    }

    void DestoryItem()
    {
        // Cancels the 2 s fallback when completion came first, so it cannot later destroy a newer
        // icon.
        if (IsInvoking("DestoryItem"))
        {
            CancelInvoke("DestoryItem");
        }
        if (null != skillGo)
        {
            Destroy(skillGo);
        }
        skillGo = null;

    }
}
