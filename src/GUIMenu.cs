/*
 * Shows a settings window with music and sound toggles and a back button. Show builds the prefab
 * once; every open then syncs the toggle sprites and close markers to the GameSetting flags and
 * scales the window in. Each toggle flips its flag, saves it, refreshes its sprites and pushes
 * both flags to a SoundManager object. Back scales the window out and, when finished, destroys it
 * and either runs the callback given to Show(callback) or returns to the main screen.
 */
using System;
using UnityEngine;
using Game.Base;
using Game.Net;

public class GUIMenu : GUIBase
{
    public delegate void m_delCallBack();
    /// <summary>
    /// Set by Show(callback) and cleared after it runs in OnBack, so a later plain Show opens the
    /// menu as a standalone screen.
    /// </summary>
    private m_delCallBack m_callback;

    /// <summary>
    /// Looked up by name on the first toggle and retried on later toggles while still null.
    /// </summary>
    private GameObject m_SoundManager = null;
    private UISprite m_sprMusic = null;
    private UISprite m_sprVoice = null;
    private UISprite m_sprBtnMusic = null;
    private UISprite m_sprBtnVoice = null;
    private UIButton m_cBtnMusic = null;
    private UIButton m_cBtnVoice = null;
    private UISprite m_sprMusicClose = null;
    private UISprite m_sprVoiceClose = null;

    public GUIMenu(GUIManager gui) : base(gui, GUI_DEFINE.GUIID_MENU, GUILAYER.GUI_PANEL)
    {

    }

    public override void Initialize()
    {
        base.Initialize();
    }

    public override void Show()
    {
        base.Show();
        if (m_cGUIObject == null)
        {
            UnityEngine.Object pfbTemp = Resources.Load("UI/UI_MENU");
            m_cGUIObject = GameObject.Instantiate(pfbTemp) as GameObject;
            Transform cTemp = m_cGUIObject.transform;
            cTemp.parent = GameObject.Find("UI Root").transform;
            cTemp.localPosition = Vector3.zero;
            cTemp.localScale = Vector3.one;

            Transform back = cTemp.FindChild("window/btn_back");
            UIButton btn = back ? back.GetComponent<UIButton>() : null;
            if (btn)
            {
                EventDelegate.Add(btn.onClick, OnBack);
            }

            Transform music = cTemp.FindChild("window/music/btn");
            m_cBtnMusic = music ? music.GetComponent<UIButton>() : null;
            m_sprBtnMusic = music ? music.GetComponent<UISprite>() : null;
            if (btn)
            {
                EventDelegate.Add(m_cBtnMusic.onClick, OnChangeMusic);
            }

            Transform voice = cTemp.FindChild("window/voice/btn");
            m_cBtnVoice = voice ? voice.GetComponent<UIButton>() : null;
            m_sprBtnVoice = voice ? voice.GetComponent<UISprite>() : null;
            if (btn)
            {
                EventDelegate.Add(m_cBtnVoice.onClick, OnChangeVoice);
            }

            // Same objects as the btn lookups above, so m_sprVoice and m_sprBtnVoice (and the
            // music pair) are the same UISprite.
            voice = cTemp.FindChild("window/voice/btn");
            m_sprVoice = voice ? voice.GetComponent<UISprite>() : null;
            music = cTemp.FindChild("window/music/btn");
            m_sprMusic = music ? music.GetComponent<UISprite>() : null;

            // Close markers are enabled while their setting is off.
            music = cTemp.FindChild("window/music/close");
            m_sprMusicClose = music ? music.GetComponent<UISprite>() : null;
            voice = cTemp.FindChild("window/voice/close");
            m_sprVoiceClose = voice ? voice.GetComponent<UISprite>() : null;

            Transform bg = cTemp.FindChild("bg");
            UITexture smbg = bg ? bg.GetComponent<UITexture>() : null;
            if (smbg)
            {
                smbg.width = UIData.ScreenWidth;
                smbg.height = UIData.ScrrenHeight;
            }
        }

        // Runs on every open, not only on the first build, so the sprites match the current flags.
        m_sprMusic.spriteName = GameSetting.s_bMusicSet ? "btn_kaiqi" : "btn_guanbi";
        m_sprVoice.spriteName = GameSetting.s_bVoiceSet ? "btn_kaiqi" : "btn_guanbi";
        m_sprMusicClose.enabled = !GameSetting.s_bMusicSet;
        m_sprVoiceClose.enabled = !GameSetting.s_bVoiceSet;
        // normalSprite is set as well so the button's idle state shows the same sprite as the one
        // just assigned.
        m_cBtnMusic.normalSprite = GameSetting.s_bMusicSet ? "btn_kaiqi" : "btn_guanbi";
        m_cBtnVoice.normalSprite = GameSetting.s_bVoiceSet ? "btn_kaiqi" : "btn_guanbi";
        m_sprBtnMusic.MakePixelPerfect();
        m_sprBtnVoice.MakePixelPerfect();

        // AddMissingComponent reuses one TweenScale across opens; the window grows from 0 to 1
        // over 0.3 s. As in OnBack, a tween that has finished is reset and enabled to replay.
        TweenScale tween = NGUITools.AddMissingComponent<TweenScale>(m_cGUIObject.transform.FindChild("window").gameObject);
        tween.from = Vector3.zero;
        tween.to = Vector3.one;
        tween.duration = 0.3f;
        tween.ResetToBeginning();
        tween.enabled = true;

        // Only a standalone open registers Show and Destory with GUITopMono; OnBack clears
        // GUITopMono.s_deleCallBack in that same case.
        if (m_callback == null)
            GUITopMono.TopShow(Show, Destory);
    }

    /// <summary>
    /// GUIPause passes its own Show here, so closing the menu reopens the pause panel.
    /// </summary>
    public void Show(m_delCallBack callback)
    {
        m_callback = callback;
        Show();
    }

    void OnBack()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        TweenScale tween = NGUITools.AddMissingComponent<TweenScale>(m_cGUIObject.transform.FindChild("window").gameObject);
        tween.from = Vector3.one;
        tween.to = Vector3.zero;
        tween.duration = 0.3f;
        // Destory runs after the 0.3 s shrink ends, before control passes to the callback or the
        // main view.
        tween.AddOnFinished(() =>
        {
            Destory();
            if (m_callback != null)
            {
                m_callback();
                m_callback = null;
            }
            else
            {
                GUIMainMono.Show();
                GUITopMono.s_deleCallBack = null;
            }
        });
        tween.ResetToBeginning();
        tween.enabled = true;
    }

    void OnChangeMusic()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        GameSetting.s_bMusicSet = !GameSetting.s_bMusicSet;
        GameSetting.SaveMusicAndVoice();
        m_sprMusic.spriteName = GameSetting.s_bMusicSet ? "btn_kaiqi" : "btn_guanbi";
        m_sprMusicClose.enabled = !GameSetting.s_bMusicSet;
        m_cBtnMusic.normalSprite = GameSetting.s_bMusicSet ? "btn_kaiqi" : "btn_guanbi";

        if (null == m_SoundManager)
        {
            m_SoundManager = GameObject.Find("SoundManager");
        }
        if (null != m_SoundManager)
        {
            // Order is voice then music; DontRequireReceiver avoids an error if SoundManager has
            // no UpdateSoundState handler.
            bool[] bIsOpen = { GameSetting.s_bVoiceSet, GameSetting.s_bMusicSet };
            m_SoundManager.SendMessage("UpdateSoundState", bIsOpen, SendMessageOptions.DontRequireReceiver);
        }
        m_sprBtnMusic.MakePixelPerfect();
        // Toggling music also starts or stops sound 3, the same id GUIGift plays on its first
        // click.
        if (GameSetting.s_bMusicSet)
            SoundController.Play(3);
        else
            SoundController.CloseMusic(3);
    }

    void OnChangeVoice()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        GameSetting.s_bVoiceSet = !GameSetting.s_bVoiceSet;
        GameSetting.SaveMusicAndVoice();
        m_sprVoice.spriteName = GameSetting.s_bVoiceSet ? "btn_kaiqi" : "btn_guanbi";
        m_sprVoiceClose.enabled = !GameSetting.s_bVoiceSet;
        m_cBtnVoice.normalSprite = GameSetting.s_bVoiceSet ? "btn_kaiqi" : "btn_guanbi";

        if (null == m_SoundManager)
        {
            m_SoundManager = GameObject.Find("SoundManager");
        }
        if (null != m_SoundManager)
        {
            bool[] bIsOpen = { GameSetting.s_bVoiceSet, GameSetting.s_bMusicSet };
            m_SoundManager.SendMessage("UpdateSoundState", bIsOpen, SendMessageOptions.DontRequireReceiver);
        }
        m_sprBtnVoice.MakePixelPerfect();
    }

    public override void Destory()
    {
        base.Destory();
        m_sprMusic = null;
        m_sprVoice = null;
        m_cBtnMusic = null;
        m_cBtnVoice = null;
    }

    /// <summary>
    /// Deactivates the window object before the base hide.
    /// </summary>
    public override void Hiden()
    {
        if (m_cGUIObject != null)
        {
            m_cGUIObject.SetActive(false);
        }
        base.Hiden();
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
