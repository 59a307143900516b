/*
 * Shows the leaderboard panel with a scale-in animation, rows for each entry in
 * GameSetting.RankList and the player's own name and best score. Show builds the panel, row prefab
 * and list once and fills it through Ranking, then on every call registers with the top bar, turns
 * the main screen's waiting state on and opens a network connection if one is possible. OnBack
 * plays the scale animation backwards, tears down the panel when it ends and closes the connection
 * right away. Destory turns the waiting state off again. RankingData is a plain holder for rank,
 * score and name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RPC_Protocol;

public class GUIRank : GUIBase
{
    UnityEngine.Object m_cRankingItem;
    Transform m_cList;
    UITable m_cTable;

    UILabel m_labName;
    UILabel m_labScore;

    public GUIRank(GUIManager gui) : base(gui , GUI_DEFINE.GUIID_RANK , GUILAYER.GUI_PANEL)
    {

    }

    /// <summary>
    /// Show This GUI
    /// </summary>
    public override void Show()
    {
        base.Show();

        if(m_cGUIObject == null)
        {
            UnityEngine.Object prefab = Resources.Load("UI/UI_RANK");
            m_cGUIObject = GameObject.Instantiate(prefab) as GameObject;

            Transform trans = m_cGUIObject.transform;
            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;

            m_cRankingItem = Resources.Load("UI/UI_RANK_ITEM");

            Transform btnBack = trans.FindChild("rank/btn_back");
            UIButton btn = btnBack ? btnBack.GetComponent<UIButton>() : null;
            if(btn)
            {
                EventDelegate.Add(btn.onClick, OnBack);
            }

            Transform info = trans.FindChild("rank/info/lab_name");
            m_labName = info ? info.GetComponent<UILabel>() : null;
            info = trans.FindChild("rank/info/lab_score");
            m_labScore = info ? info.GetComponent<UILabel>() : null;

            Transform list = trans.FindChild("rank/list");
            m_cList = list ? list : null;
            m_cTable = m_cList.GetComponent<UITable>();

            // The scale tween starts at zero and grows to full size in 0.3 seconds; OnBack reuses
            // the same component in reverse.
            TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(m_cGUIObject.transform.FindChild("rank").gameObject);
            ts.from = Vector3.zero;
            ts.to = Vector3.one;
            ts.duration = 0.3f;
            ts = null;

            Transform bg = trans.FindChild("bg");
            UITexture bgTexture = bg ? bg.GetComponent<UITexture>() : null;
            if(bgTexture)
            {
                // Stretches the background to the full screen size.
                bgTexture.width = UIData.ScreenWidth;
                bgTexture.height = UIData.ScrrenHeight;
            }

            prefab = null;
            trans = null;
            list = null;
            btnBack = null;
            btn = null;
            bgTexture = null;

            // ui adaptive
            base.UISelfAdaption();

            Ranking();
        }

        GUITopMono.TopShow(Show, Destory);

        GUIMainMono.WaitShow(true);

        // With no reachable network only a tip is shown; otherwise a connection is created if none
        // is open.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            GUITips.ShowInfo("无法连接到互联网,请检查当前的网络设置!");
        }
        else if (NetConnect.IsConnect() == false)
        {
            NetConnect.CreateConnect();
        }
    }

    void OnBack()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);

        TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(m_cGUIObject.transform.FindChild("rank").gameObject);
        // Teardown waits for the shrink animation to finish, but the network is closed at once
        // below.
        ts.AddOnFinished(delegate(){

            Destory();
            GUIMainMono.Show();

            GUITopMono.s_deleCallBack = null;
        });
        ts.from = Vector3.one;
        ts.to = Vector3.zero;
        ts.duration = 0.3f;
        // ResetToBeginning and enabling replay the reused tween from its new start value.
        ts.ResetToBeginning();
        ts.enabled = true;
        ts = null;

        //网络端
        NetConnect.BreakConnect();
        NetConnect.StopThread();
    }

    public void Ranking()
    {
        List<tagRankInfo> rankings = GameSetting.RankList;
        // An empty list returns early, leaving any earlier rows and the player's labels as they
        // were.
        if (rankings.Count == 0)
            return;

        int idx = 0;
        // Child count is read before new rows are added, so the hide loop below only covers old
        // rows. With 5 rows and 3 entries, rows 3 and 4 are hidden; with 7 entries, 5 rows are
        // reused and 2 are created.
        int ct = m_cList.childCount;
        foreach (tagRankInfo rd in rankings)
        {
            Transform item;
            if (idx < ct)
            {
                item = m_cList.GetChild(idx);
                item.gameObject.SetActive(true);
            }
            else
            {
                GameObject go = GameObject.Instantiate(m_cRankingItem) as GameObject;
                item = go.transform;
                item.parent = m_cList;
                item.localPosition = Vector3.zero;
                item.localScale = Vector3.one;
            }

            RankItem ri = item.GetComponent<RankItem>();

            ri.SetData(rd);

            idx++;

            item = null;
            ri = null;
        }

        for (; idx < ct; idx++)
            m_cList.GetChild(idx).gameObject.SetActive(false);

        // Active rows changed, so the table is told to lay them out again on its next update.
        if (m_cTable)
            m_cTable.repositionNow = true;

        m_labName.text = GameSetting.s_strUserName;
        m_labScore.text = GameSetting.s_iMaxScore.ToString();
    }

    public override void Destory()
    {
        base.Destory();

        m_cList = null;
        m_cRankingItem = null;

        // Pairs with WaitShow(true) in Show.
        GUIMainMono.WaitShow(false);
    }

    public override bool Update()
    {
        return base.Update();
    }
}

public class RankingData
{
    public int Ranking;
    public int Score;
    public string Name;

    public RankingData(int _ranking, int _score, string _name)
    {
        this.Ranking = _ranking;
        this.Score = _score;
        this.Name = _name;
    }

    public RankingData()
    {

    }
}
