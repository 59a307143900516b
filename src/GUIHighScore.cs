/*
 * Shows the final score with a particle effect, then on closing computes the run's total score and
 * coins and passes them to the reward panel. The GUI and its references to the player's
 * CACTORManager are built once in InitGUI, which both Show overloads go through. If the player
 * collected a gift item, the gift panel opens first and passes the totals to GUIReward.SetData.
 * Otherwise the reward panel opens directly.
 */
using UnityEngine;

public class GUIHighScore : GUIBase
{
    UILabel m_labHighScore;

    CACTORManager m_cCACTORManager;

    ParticleSystem[] m_arrPS;

    //初始化
    public GUIHighScore(GUIManager gui) : base(gui , GUI_DEFINE.GUIID_HIGHSCORE , GUILAYER.GUI_PANEL)
    {

    }

    protected override void InitGUI()
    {
        base.Show();

        if (m_cGUIObject == null)
        {
            UnityEngine.Object prefab = Resources.Load("UI/UI_HIGHSCORE");
            m_cGUIObject = GameObject.Instantiate(prefab) as GameObject;

            Transform guiTrans = m_cGUIObject.transform;
            guiTrans.parent = GameObject.Find("UI Root").transform;
            guiTrans.localPosition = Vector3.zero;
            guiTrans.localScale = Vector3.one;

            Transform trans = guiTrans.FindChild("window/title/Label");
            m_labHighScore = trans ? trans.GetComponent<UILabel>() : null;

            trans = guiTrans.FindChild("window/btn_back");
            UIButton btn = trans ? trans.GetComponent<UIButton>() : null;
            if (btn)
            {
                EventDelegate.Add(btn.onClick, OnBack);
            }
            btn = null;

            // Needs an object named "Player" carrying CACTORManager in the scene; its counters are
            // read later in OnBack.
            m_cCACTORManager = GameObject.Find("Player").gameObject.GetComponent<CACTORManager>();

            m_arrPS = guiTrans.FindChild("ui_effect").GetComponentsInChildren<ParticleSystem>();
        }
    }

    public override void Show()
    {
        InitGUI();
    }

    public void Show(int score)
    {
        Show();

        m_labHighScore.text = score.ToString();

        foreach(var item in m_arrPS)
        {
            item.Play();
        }
    }

    void OnBack()
    {
        // Destory only clears the score label here, so the actor manager reference is still usable
        // below.
        Destory();

        int coinNumber  = m_cCACTORManager.coinNumber;
        // Coin bonus is a fraction added to one and rounded down: 40 coins with 0.5 give floor(60)
        // = 60.
        if (m_cCACTORManager.m_JinBiJiaCheng > 0.0f)
        {
            coinNumber = Mathf.FloorToInt(coinNumber * (1.0f + m_cCACTORManager.m_JinBiJiaCheng));
        }

        // Distance and coins score 10 each, big collisions 50 each, plus boss score; distance 100,
        // coins 60, 2 collisions and 0 boss give 1700, and a 0.2 score bonus makes floor(2040) =
        // 2040.
        int highScore = (m_cCACTORManager.disNumber + coinNumber) * 10 + m_cCACTORManager.m_BiggerCollison * 50 + m_cCACTORManager.killBossScore;
        if (m_cCACTORManager.m_DeFenJiaCheng > 0.0f)
        {
            highScore = Mathf.FloorToInt(highScore * (1.0f + m_cCACTORManager.m_DeFenJiaCheng));
        }

        GUIReward reward = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_REWARD) as GUIReward;

        if (m_cCACTORManager.GiftItem > 0)
        {
            GUIGift gift = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_GUIGIFT) as GUIGift;
            gift.Show(m_cCACTORManager.GiftItem, highScore, coinNumber, reward.SetData);

            // Resetting GiftItem stops the same gift from being offered again on a later close.
            m_cCACTORManager.GiftItem = 0;
        }
        else
        {
            reward.Show();
            reward.SetData(highScore, coinNumber);
        }
    }

    public override void Destory()
    {
        base.Destory();

        m_labHighScore = null;
    }
}
