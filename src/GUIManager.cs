/*
 * Keeps one shared list of GUI screens and drives them each frame. Init builds the screens once,
 * passing each this manager, and registers them through AddGUI; later Init calls only re-point the
 * shared instance and reset the check timer. Update, LateUpdate and Render walk the list in
 * registration order, skipping null entries with a logged error, and Destory forwards to every
 * non-null screen. The current screen id is a plain int set by callers and read by HidenCurGUI.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Base;

public class GUIManager
{
    private const int RETAIN_GUI = 0;
    private const float EXIST_TIME = 0.0f;
    private const float CHECK_TIME = 0.5f;

    /// <summary>
    /// Screens in registration order; the per-frame passes and GetGUI both follow this order.
    /// </summary>
    private List<GUIBase> m_lstGUI          = null;
    private bool          bInited           = false;
    private int           m_iCurGUIID       = 0;
    private float         m_fDestoryStartTime = 0;

    /// <summary>
    /// Lazily created shared instance; Init also overwrites it with the instance it runs on, so a
    /// manager built with new becomes the shared one once initialized.
    /// </summary>
    private static GUIManager ms_this = null;
    public static GUIManager GetInstance()
    {
        if (ms_this == null)
        {
            ms_this = new GUIManager();
        }

        return ms_this;
    }

    public GUIManager()
    {
        m_lstGUI = new List<GUIBase>();
    }

    public void Init()
    {
        ms_this = this;

        m_fDestoryStartTime = GAME_TIME.TIME_FIXED();

        // Screens are built only on the first call; the timer reset above still runs every time.
        if (bInited) return;

        GUIPause pause = new GUIPause(this);
        pause.Initialize();
        AddGUI(pause);

        GUIReLive relive = new GUIReLive(this);
        relive.Initialize();
        AddGUI(relive);

        GUIReward award = new GUIReward(this);
        award.Initialize();
        AddGUI(award);

        GUIShop shop = new GUIShop(this);
        shop.Initialize();
        AddGUI(shop);

        GUIMenu menu = new GUIMenu(this);
        menu.Initialize();
        AddGUI(menu);

        GUIRank rank = new GUIRank(this);
        rank.Initialize();
        AddGUI(rank);

        GUITop top = new GUITop(this);
        top.Initialize();
        AddGUI(top);

        GUIMap map = new GUIMap(this);
        AddGUI(map);

        GUIChallengeReward challengeReward = new GUIChallengeReward(this);
        AddGUI(challengeReward);

        GUIAchieve achieve = new GUIAchieve(this);
        achieve.Initialize();
        AddGUI(achieve);

        GUITask task = new GUITask(this);
        task.Initialize();
        AddGUI(task);
        
        GUIGift gift = new GUIGift(this);
        gift.Initialize();
        AddGUI(gift);

        GUIHighScore highScore = new GUIHighScore(this);
        highScore.Initialize();
        AddGUI(highScore);

        GUIContinueRun continueRun = new GUIContinueRun(this);
        continueRun.Initialize();
        AddGUI(continueRun);

        GUISetName setName = new GUISetName(this);
        AddGUI(setName);

        GUIRole role = new GUIRole(this);
        AddGUI(role);

        bInited = true;
    }


    public GUIBase GetGUI(int id)
    {
        foreach (GUIBase gui in m_lstGUI)
        {
            // Linear search, so with duplicate ids the earliest registered screen is returned.
            if (gui.ID == id) return gui;
        }

        return null;
    }

    public List<GUIBase> GetAll()
    {
        // Returns a copy, so callers can change the returned list without touching the registry.
        return new List<GUIBase>(m_lstGUI);
    }

    public void AddGUI(GUIBase gui)
    {
        // A duplicate id is only logged; the screen is still appended, but GetGUI keeps returning
        // the earlier one.
        if (GetGUI(gui.ID) != null)
	    {
            GAME_LOG.ERROR("GUI is ready exist.");
	    }

        m_lstGUI.Add(gui);
    }

    public void Update()
    {
        // Restarts the check window every 0.5 seconds of fixed game time.
        if (GAME_TIME.TIME_FIXED() - m_fDestoryStartTime > CHECK_TIME)
        {
            m_fDestoryStartTime = GAME_TIME.TIME_FIXED();
        }

        for (int i = 0; i < m_lstGUI.Count; i++)
		{
            GUIBase gui = m_lstGUI[i];

            if (gui == null)
            {
                GAME_LOG.ERROR("GUI is null.");
                continue;
            }

            gui.Update();
		}
    }

    public void LateUpdate()
    {
        for (int i = 0; i < m_lstGUI.Count; i++)
        {
            GUIBase gui = m_lstGUI[i];

            if (gui == null)
            {
                GAME_LOG.ERROR("GUI is null.");
                continue;
            }

            gui.LateUpdate();
        }
    }

    public void Render()
    {
        for (int i = 0; i < m_lstGUI.Count; i++)
        {
            GUIBase gui = m_lstGUI[i];

            if (gui == null)
            {
                GAME_LOG.ERROR("GUI is null.");
                continue;
            }

            gui.Render();
        }
    }

    public void Destory()
    {
        for (int i = 0; i < m_lstGUI.Count; i++)
        {
            if (m_lstGUI[i] != null) m_lstGUI[i].Destory();
        }
    }

    public void SetCurGUIID(int id)
    {
        m_iCurGUIID = id;
    }

    public int GetCurGUIID()
    {
        return m_iCurGUIID;
    }

    public void HidenCurGUI()
    {
        // Zero or below means no current screen, so nothing is hidden.
        if (m_iCurGUIID>0)
        {
            GetGUI(m_iCurGUIID).Hiden();
        }
    }
}
