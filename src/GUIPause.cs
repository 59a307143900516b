/*
 * Pause panel built once from a prefab and reactivated on each Show, with continue, menu and
 * back-home buttons. Continue tells the Player object to resume and shows a resume label through
 * MainApp2 before hiding. The menu button hides this panel and opens GUIMenu with this Show as its
 * callback. Back-home stops iTween animations and loads SenceLoading with GUIScene recorded as the
 * target.
 */
using UnityEngine;
using Game.Net;
using Game.Base;

public class GUIPause : GUIBase
{
    Transform anchor_root;
    GameObject m_UIPause;
    GameObject m_UIWin;
    UIButton bt_Continue;
    UIButton bt_Backhome;

    public GUIPause(GUIManager mgr)
		:base(mgr, GUI_DEFINE.GUIID_PAUSE, GUILAYER.GUI_PANEL)
	{

	}

    public override void Initialize()
    {
        base.Initialize();
    }
    public override void Show()
    {
        base.Show();

        // The build guard checks m_UIPause, not m_cGUIObject, so the prefab is created only once.
        if (m_UIPause == null)
        {
            anchor_root = GameObject.Find("UI Root").transform;

            m_UIPause = GameObject.Instantiate(Resources.Load("UI/UI_PAUSE")) as GameObject;

            m_UIWin = m_UIPause.transform.FindChild("window").gameObject;

            bt_Continue = m_UIPause.transform.FindChild("window/bt_continue").GetComponent<UIButton>();

            EventDelegate.Add(bt_Continue.onClick, OnContinue);

            UIButton btnMenu = m_UIPause.transform.FindChild("window/btn_meau").GetComponent<UIButton>();
            if(btnMenu)
            {
                EventDelegate.Add(btnMenu.onClick, OnMenuShow);
            }

            bt_Backhome = m_UIPause.transform.FindChild("window/bt_backhome").GetComponent<UIButton>();

            EventDelegate.Add(bt_Backhome.onClick, OnBackHome);
        }

        m_UIPause.SetActive(true);
        SetLocalPos(0.0f);
        // Restores full scale, since FadeOut leaves the window shrunk to zero.
        m_UIWin.transform.localScale = Vector3.one;
    }

    public void OnContinue()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        Debug.Log("游戏继续");
        GameObject.Find("Player").SendMessage("CCallJsResumeGame", SendMessageOptions.DontRequireReceiver);
        anchor_root.GetComponent<MainApp2>().ShowResumeGameLab();
        Hiden();

    }
    public void OnBackHome()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        Debug.Log("返回主界面");
        iTween.Stop();
        // The scene name is stored in GameInfo before SenceLoading is loaded.
        GameInfo.ScenceName = "GUIScene";
        Application.LoadLevel("SenceLoading");
    }

    void OnMenuShow()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        Hiden();
        GUIMenu menu = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_MENU) as GUIMenu;
        menu.Show(Show);
    }

    public override void Destory()
    {
        base.Destory();
    }

    public override void Hiden()
    {
        if (m_UIPause != null)
        {
            m_UIPause.SetActive(false);
        }

        base.Hiden();
    }

    public void FadeOut()
    {
        // Shrinks the window from 1 to 0 over 0.2 s, then calls Hiden.
        CTween.TweenScale(m_UIWin, 0.0f, 0.2f, Vector3.one, Vector3.zero, Hiden);
    }

    public override bool Update()
    {

        return base.Update();
    }

    public override bool LateUpdate()
    {
        return base.LateUpdate();
    }
}
