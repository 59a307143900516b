/*
 * Shows the result panel after a challenge gate is played, awards the gate's star rewards and
 * moves on to the next scene. Show builds the panel once from a prefab and reloads the gate award
 * table on every call, so Show must run before SetData. SetData reads that table at index
 * s_iSelectGateID - 1 to work out stars from a score. It also unlocks the next gate, pays gold and
 * diamonds for new star tiers and saves the best star count in GameSetting. The three buttons each
 * switch scene; two of them leave a delegate in MainApp.s_delChallengeCallBack.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIChallengeReward : GUIBase
{
    GameObject[] m_arrGain;
    UISprite[] m_arrStar;
    UILabel[] m_arrDesc;
    UILabel[] m_arrAwardGold;
    UILabel[] m_arrAwardDiamond;
    GameObject m_cPlayAgain;
    GameObject m_cNextGate;
    UISprite m_sprResult;
    /// <summary>
    /// Award rows indexed by gate ID minus one; reassigned from MapAwardTableManager on each Show.
    /// </summary>
    List<MapAwardTable> m_lstMapTable = new List<MapAwardTable>();

    /// <summary>
    /// Local positions for the two-button layout (left and right) and the one-button layout
    /// (center).
    /// </summary>
    Vector3 m_v3Left = new Vector3(-125,-363,0);
    Vector3 m_v3Right = new Vector3(125,-363,0);
    Vector3 m_v3Center = new Vector3(0, -363, 0);

    public GUIChallengeReward(GUIManager gui) : base(gui , GUI_DEFINE.GUIID_CHALLENGEREWARD , GUILAYER.GUI_PANEL)
    {

    }

    public override void Show()
    {
        base.Show();

        // Widgets and button handlers are created only while no GUI object exists, so repeated
        // Show calls do not add duplicate click handlers.
        if (m_cGUIObject == null)
        {
            m_arrGain = new GameObject[3];
            m_arrStar = new UISprite[3];
            m_arrDesc = new UILabel[3];
            m_arrAwardGold = new UILabel[3];
            m_arrAwardDiamond = new UILabel[3];

            UnityEngine.Object prefab = Resources.Load("UI/UI_CHALLENGEREWARD");
            m_cGUIObject = GameObject.Instantiate(prefab) as GameObject;

            Transform guiTrans = m_cGUIObject.transform;
            guiTrans.parent = GameObject.Find("UI Root").transform;
            guiTrans.localScale = Vector3.one;
            guiTrans.localPosition = Vector3.zero;

            Transform btnBack = guiTrans.FindChild("btn_back");
            UIButton btn = btnBack ? btnBack.GetComponent<UIButton>() : null;
            if (btn)
            {
                EventDelegate.Add(btn.onClick, OnBack);
            }
            btn = null;

            //UI设置
            Transform score = guiTrans.FindChild("score/star");
            // Star, row and award children are named "1" to "3", so slot i - 1 holds child i.
            for (uint i = 1; i <= 3; i++)
            {
                m_arrStar[i-1] = score.FindChild(i.ToString()).GetComponent<UISprite>();
            }

            Transform desc = guiTrans.FindChild("award");
            for (uint i = 1; i <= 3; i++)
            {
                m_arrGain[i - 1] = desc.FindChild(i.ToString() + "/gain").gameObject;
                m_arrDesc[i - 1] = desc.FindChild(i.ToString() + "/desc").GetComponent<UILabel>();
                m_arrAwardGold[i - 1] = desc.FindChild(i.ToString() + "/award/gold/Label").GetComponent<UILabel>();
                m_arrAwardDiamond[i - 1] = desc.FindChild(i.ToString() + "/award/diamond/Label").GetComponent<UILabel>();
            }

            Transform sprResult = guiTrans.FindChild("title/Sprite");
            m_sprResult = sprResult ? sprResult.GetComponent<UISprite>() : null;

            Transform btnPlayAgain = guiTrans.FindChild("btn_challenge");
            m_cPlayAgain = btnPlayAgain ? btnPlayAgain.gameObject : null;
            btn = btnPlayAgain ? btnPlayAgain.GetComponent<UIButton>() : null;
            if (btn)
            {
                EventDelegate.Add(btn.onClick, OnChallenge);
            }

            Transform btnNextGate = guiTrans.FindChild("btn_next");
            m_cNextGate = btnNextGate ? btnNextGate.gameObject : null;
            btn = btnNextGate ? btnNextGate.GetComponent<UIButton>() : null;
            if (btn)
            {
                EventDelegate.Add(btn.onClick, OnNext);
            }

            guiTrans = null;
            btn = null;
        }

        // Runs on every Show, even when the panel already exists, so SetData always sees the
        // current table.
        m_lstMapTable = Game.Base.Singleton<MapAwardTableManager>.GetInstance().GetMapAwardList();
    }

    public void SetData(int result)
    {
        // Aim holds three ascending thresholds; for Aim {100, 200, 300} a result of 250 falls in
        // the third branch and gives 2 stars, and anything at or above 300 gives 3.
        int iStars = 0;
        if (result < m_lstMapTable[GameSetting.s_iSelectGateID-1].Aim[0])
        {
            iStars = 0;
        }
        else if (result < m_lstMapTable[GameSetting.s_iSelectGateID - 1].Aim[1] && result >=  m_lstMapTable[GameSetting.s_iSelectGateID - 1].Aim[0])
        {
            iStars = 1;
        }
        else if(result < m_lstMapTable[GameSetting.s_iSelectGateID - 1].Aim[2] && result >=  m_lstMapTable[GameSetting.s_iSelectGateID - 1].Aim[1])
        {
            iStars = 2;
        }
        else
        {
            iStars = 3;
        }

        m_sprResult.spriteName = iStars > 0 ? "tiaozhanchenggong" : "tiaozhanshibai";
        m_sprResult.MakePixelPerfect();
        // A gate below the highest unlocked one is a replay, so both buttons show and nothing is
        // unlocked.
        if(GameSetting.s_iSelectGateID < GameSetting.s_iChallengeGateID)
        {
            m_cNextGate.transform.localPosition = m_v3Right;
            m_cPlayAgain.transform.localPosition = m_v3Left;
        }
        else if(GameSetting.s_iChallengeGateID == 30)
        {
            m_cNextGate.SetActive(false);
            m_cPlayAgain.transform.localPosition = m_v3Center;
        }
        else
        {
            if (iStars < 1)
            {
                m_cNextGate.SetActive(false);
                m_cPlayAgain.transform.localPosition = m_v3Center;
            }
            else
            {
                // A first clear of the newest gate with at least one star unlocks the next gate
                // and saves it.
                m_cNextGate.transform.localPosition = m_v3Right;
                m_cPlayAgain.transform.localPosition = m_v3Left;
                GameSetting.s_iChallengeGateID++;
                GameSetting.SaveChallengeGateID();
            }
        }
        

        //星级
        int i = 0;
        foreach (UISprite item in m_arrStar)
        {
            // The first iStars stars get star_0 and the rest star_1.
            item.spriteName = i < iStars ? "star_0" : "star_1";
            i++;
        }

        //简介
        i = 0;
        foreach (UILabel item in m_arrDesc)
        {
            item.text = m_lstMapTable[GameSetting.s_iSelectGateID - 1].Desc[i];
            i++;
        }
        //钻石
        i = 0;
        // AwardNumber holds gold for tiers 1 to 3 at indices 0 to 2 and diamonds at indices 3 to
        // 5. A tier pays only if it is above the stored best and at or below this run's stars.
        // With best 1 and 3 stars, tiers 2 and 3 pay, and a replay with 1 star pays nothing.
        foreach (UILabel item in m_arrAwardDiamond)
        {
            item.text = m_lstMapTable[GameSetting.s_iSelectGateID - 1].AwardNumber[i+3].ToString();
            if (iStars > GameSetting.s_dicMapData[GameSetting.s_iSelectGateID] && i + 1 > GameSetting.s_dicMapData[GameSetting.s_iSelectGateID] && i + 1 <= iStars)
            {
                GameSetting.s_iDiamondNumber += m_lstMapTable[GameSetting.s_iSelectGateID - 1].AwardNumber[i + 3];
            }
            i++;
        }
        GameSetting.SaveDiamondNumber();
        //金币
        i = 0;
        foreach (UILabel item in m_arrAwardGold)
        {
            item.text = m_lstMapTable[GameSetting.s_iSelectGateID - 1].AwardNumber[i].ToString();
            if (iStars > GameSetting.s_dicMapData[GameSetting.s_iSelectGateID] && i + 1 > GameSetting.s_dicMapData[GameSetting.s_iSelectGateID] && i + 1 <= iStars)
            {
                GameSetting.s_iGoldNumber += m_lstMapTable[GameSetting.s_iSelectGateID - 1].AwardNumber[i];
            }
            i++;
        }
        GameSetting.SaveGoldNumber();
        //获得
        i = 0;
        // Gain markers show every tier earned so far, the higher of this run's stars and the
        // stored best; with best 2 and 1 star now, two markers show.
        foreach (GameObject item in m_arrGain)
        {
            item.SetActive(i < (iStars>GameSetting.s_dicMapData[GameSetting.s_iSelectGateID] ? iStars : GameSetting.s_dicMapData[GameSetting.s_iSelectGateID]));
            i++;
        }

        // Must run after the award loops, which compare against the old best; updating first would
        // stop every reward from paying.
        if(iStars >= GameSetting.s_dicMapData[GameSetting.s_iSelectGateID])
        {
            GameSetting.s_dicMapData[GameSetting.s_iSelectGateID] = iStars;
            GameSetting.SaveMapDatas();
        }
    }

    void OnChallenge()
    {
        // Without power the run does not start; the gift popup's callback refills power to 10 only
        // when it reports success.
        if (GameSetting.s_iPowerNumber < 1)
        {
            SoundController.Play((int)SoundEffectType.SoundError);
            GUIPowerGift.Show((bool flag) =>
            {
                if (flag)
                {
                    GameSetting.s_iPowerNumber = 10;
                    GameSetting.SavePowerNumber();
                    GUITopMono.UpdateData();
                }
            });
            return;
        }

        SoundController.Play((int)SoundEffectType.SoundClick);

        // When power is full, setting s_fCountDown to 1800 comes before the decrement drops it
        // below the maximum.
        if (GameSetting.s_iPowerNumber == GameSetting.s_iPowerMax)
        {
            GameSetting.s_fCountDown = 1800f;
        }

        GameSetting.s_iPowerNumber--;

        UnityEngine.Application.LoadLevel("Scene_1");
    }

    void OnNext()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);

        GameInfo.ScenceName = "GUIScene";
        UnityEngine.Application.LoadLevel("SenceLoading");
        
        // Once run, this delegate reopens the map and sends a simulated click for gate
        // s_iSelectGateID + 1, which selects the next gate.
        MainApp.s_delChallengeCallBack = delegate()
        {
            GUIMainMono.Hiden();

            GUIMap Map = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_MAP) as GUIMap;
            Map.Show();
            GUI_INPUT_INFO msg = new GUI_INPUT_INFO();
            msg.m_eType = GUI_INPUT_INFO.GUI_INPUT_TYPE.CLICK;
            Map.OnSelectGate(msg, new object[] { GameSetting.s_iSelectGateID + 1 });
        };
    }

    void OnBack()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);

        GameInfo.ScenceName = "GUIScene";
        UnityEngine.Application.LoadLevel("SenceLoading");

        // Same return path as OnNext, but it only shows the map and selects no gate.
        MainApp.s_delChallengeCallBack = delegate()
        {
            GUIMainMono.Hiden();

            GUIMap Map = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_MAP) as GUIMap;
            Map.Show();
        };
    }

    public override void Destory()
    {
        base.Destory();

        m_cNextGate = null;
        m_cPlayAgain = null;
        m_sprResult = null;
        
        m_arrGain = null;
        m_arrDesc = null;
        m_arrAwardGold = null;
        m_arrAwardDiamond = null;

        m_lstMapTable = null;
    }
}
