/*
 * Shows a scrollable map of 30 gates and a detail panel for the chosen gate, then starts a
 * challenge if the gate's entry rules and the stamina allow it. Show builds the prefab UI only
 * while none exists, wires each gate's click to OnSelectGate and refreshes every MapItem's stars.
 * Update drags the map vertically while the detail panel is closed. OnSelectGate fills the panel
 * from GameSetting.s_dicMapData and the gate's award-table row. OnChallenge checks hero, skill or
 * achievement rules by the gate's last digit, then spends one stamina point and loads the game
 * scene. m_bShowGateInfo is shared by these methods and blocks dragging while the panel is open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Game.Base;
public class GUIMap : GUIBase
{
    private GameObject m_cMapInfo;
    /// <summary>
    /// Marker that is moved under whichever gate is selected and placed at m_v3SelectPostion in
    /// that gate's local space.
    /// </summary>
    private Transform m_cSelect;
    private Transform m_cMap;
    private Transform m_cGate;
    private GameObject[] m_arrGain;
    private UISprite[] m_arrStar;
    private UILabel[] m_arrDesc;
    private UILabel[] m_arrAwardGold;
    private UILabel[] m_arrAwardDiamond;
    /// <summary>
    /// Gate items in the order GetComponentsInChildren returns them; UpdateMapInfo numbers them 1,
    /// 2, 3 in that same order.
    /// </summary>
    private List<MapItem> m_lstMapItem=new List<MapItem>();

    /// <summary>
    /// Gate shown in the detail panel and used by OnChallenge. Each Show resets it to
    /// GameSetting.s_iChallengeGateID.
    /// </summary>
    private int m_iSelectGate;
    /// <summary>
    /// Drag state. The press height and the map position are captured on the first held frame, so
    /// every later frame offsets from where the drag began rather than from the previous frame.
    /// </summary>
    private float m_fPressY;
    private bool m_bSlip;
    private Vector3 m_v3Localposition;
    private Vector3 m_v3SelectPostion=new Vector3(0,110,0);

    /// <summary>
    /// Award rows indexed by gate ID minus one. They are loaded at the end of Show, before any gate
    /// click can read them.
    /// </summary>
    private List<MapAwardTable> m_lstMapTable = new List<MapAwardTable>();

    public GUIMap(GUIManager gui) :
        base(gui, GUI_DEFINE.GUIID_MAP, GUILAYER.GUI_PANEL)
    {

    }


    public override void Show()
    {
        base.Show();

        // Reset on every Show, so a reopened map can be dragged even if it was left with the
        // detail panel open.
        m_bShowGateInfo = false;

        m_iSelectGate = GameSetting.s_iChallengeGateID;

        // The UI objects are built only while m_cGUIObject is null. Later calls reuse them and
        // only refresh the data further down.
        if (m_cGUIObject == null)
        {
            m_arrGain = new GameObject[3];
            m_arrStar = new UISprite[3];
            m_arrDesc = new UILabel[3];
            m_arrAwardGold = new UILabel[3];
            m_arrAwardDiamond = new UILabel[3];

            UnityEngine.Object prefab = Resources.Load("UI/UI_MAP");
            m_cGUIObject = UnityEngine.Object.Instantiate(prefab) as GameObject;

            Transform t = m_cGUIObject.transform;
            t.parent = GameObject.Find("UI Root").transform;
            t.localScale = Vector3.one;
            t.localPosition = Vector3.zero;

            Transform trans = t.FindChild("map/bg_0/gate/select");
            m_cSelect = trans ? trans : null;

            m_cGate = t.FindChild("map/bg_0/gate");
            m_lstMapItem = new List<MapItem>(m_cGate.GetComponentsInChildren<MapItem>());

            // Gates are children named 1 to 30. Each gate's click handler gets its gate number as
            // the argument, and the marker starts on the current challenge gate.
            for (int i = 1; i <= 30; i++)
            {
                GUIComponentEvent temp = m_cGate.FindChild(i.ToString()).gameObject.AddComponent<GUIComponentEvent>();
                temp.AddIntputDelegate(OnSelectGate, i);
                if (i == GameSetting.s_iChallengeGateID)
                {
                    m_cSelect.parent = m_cGate.FindChild(i.ToString());
                    m_cSelect.localPosition = m_v3SelectPostion;
                    m_cSelect.localScale = Vector3.one;
                }

            }
            m_cMap = t.FindChild("map");
            m_cMapInfo = t.FindChild("gateInfo").gameObject;

            trans = t.FindChild("gateInfo/btn_back");
            UIButton btn = trans ? trans.GetComponent<UIButton>() : null;
            if (btn)
            {
                EventDelegate.Add(btn.onClick, () =>
                {
                    SoundController.Play((int)SoundEffectType.SoundClick);
                    m_cMapInfo.SetActive(false);
                    m_bShowGateInfo = false;
                });
            }

            trans = t.FindChild("gateInfo/score/star");
            for (int i = 1; i <= 3; i++)
            {
                m_arrStar[i - 1] = trans.FindChild(i.ToString()).GetComponent<UISprite>();
            }

            trans = t.FindChild("gateInfo/award");
            for (int i = 1; i <= 3; i++)
            {
                m_arrGain[i - 1] = trans.FindChild(i.ToString() + "/gain").gameObject;
                m_arrDesc[i - 1] = trans.FindChild(i.ToString() + "/desc").GetComponent<UILabel>();

                m_arrAwardGold[i - 1] = trans.FindChild(i.ToString() + "/award/gold/Label").GetComponent<UILabel>();
                m_arrAwardDiamond[i - 1] = trans.FindChild(i.ToString() + "/award/diamond/Label").GetComponent<UILabel>();

            }

            
            trans = t.FindChild("btn_back");
            // Pins the back button 50 UI units in from the bottom-left corner. It uses the screen
            // size in UI units that Login.Awake stores in UIData.
            trans.localPosition = new Vector3(-UIData.ScreenWidth / 2.0f + 50, -UIData.ScrrenHeight / 2.0f + 50, 0);
            btn = trans ? trans.GetComponent<UIButton>() : null;
            if (btn)
            {
                EventDelegate.Add(btn.onClick, () =>
                {
                    // Closes the map, then returns to the main screen.
                    Destory();
                    SoundController.Play((int)SoundEffectType.SoundClick);
                    GUIMainMono.Show();
                });
            }

            trans = t.FindChild("gateInfo/btn_challenge");
            btn = trans ? trans.GetComponent<UIButton>() : null;
            if (btn)
            {
                EventDelegate.Add(btn.onClick, OnChallenge);
            }
            
            t = null;
            trans = null;
            btn = null;
        }

        // Runs on every Show, not only the first, so stars and unlocked gates match the current
        // GameSetting data.
        UpdateMapInfo(m_lstMapItem);

        m_lstMapTable = Singleton<MapAwardTableManager>.GetInstance().GetMapAwardList();
    }

    /// <summary>
    /// Numbers the items from 1 in list order and gives each one its star count from s_dicMapData
    /// under that number. A null list leaves everything unchanged.
    /// </summary>
    private void UpdateMapInfo(List<MapItem> list)
    {
        if (list==null)
        {
            return;
        }
        int index = 1;
        foreach (var item in list)
        {
            item.SetData(index, GameSetting.s_dicMapData[index]);
            index++;
        }
    }

    public override void Destory()
    {
        base.Destory();
        m_cMapInfo = null;
        m_cMap = null;
        m_cSelect = null;

        m_arrStar = null;
        m_arrDesc = null;
        m_arrAwardGold = null;
        m_arrAwardDiamond = null;
    }

    /// <summary>
    /// Dragging sets y = start y + (mouse y − press y), clamped to [-2810, 0]. Example: the map is
    /// at -100, the press is at y 300 and the mouse is now at 500; that gives 100, which is clamped
    /// to 0, the top edge.
    /// </summary>
    public override bool Update()
    {
        if (m_bShow && !m_bShowGateInfo)
        {
 


            if (Input.GetMouseButton(0))
            {
                if (!m_bSlip)
                {
                    m_bSlip = true;
                    m_fPressY = Input.mousePosition.y;
                    m_v3Localposition = m_cMap.localPosition;
                }
                m_cMap.localPosition = m_v3Localposition + new Vector3(0, Input.mousePosition.y - m_fPressY, 0);
                if (m_cMap.localPosition.y > 0f)
                {
                    m_cMap.localPosition = Vector3.zero;

                }
                else if (m_cMap.localPosition.y < -2810f)
                {
                    m_cMap.localPosition = new Vector3(0, -2810f, 0);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                m_bSlip = false;
                m_fPressY = 0;
            }
        }
        return base.Update();
    }

    /// <summary>
    /// Handles gate clicks, where args[0] is the gate number bound in Show. Only CLICK events open
    /// the panel and move the marker.
    /// </summary>
    public void OnSelectGate(GUI_INPUT_INFO info, params object[] args)
    {
        if (info.m_eType == GUI_INPUT_INFO.GUI_INPUT_TYPE.CLICK)
        {
            int gateid = (int)args[0];
            m_iSelectGate = gateid;
            SoundController.Play((int)SoundEffectType.SoundClick);
            m_bShowGateInfo = true;
            m_cMapInfo.SetActive(true);
            m_cSelect.parent = m_cGate.FindChild(gateid.ToString());
            m_cSelect.localPosition = m_v3SelectPostion;
            m_cSelect.localScale = Vector3.one;
            int index = 0;
            foreach (var item in m_arrStar)
            {
                // With 2 stars earned, the three sprites become star_0, star_0 and star_1.
                item.spriteName = index < GameSetting.s_dicMapData[gateid] ? "star_0" : "star_1";
                index++;
            }

            index = 0;
            foreach (var item in m_arrDesc)
            {
                item.text = m_lstMapTable[gateid - 1].Desc[index];
                index++;
            }

            index = 0;
            foreach (var item in m_arrAwardDiamond)
            {
                // AwardNumber holds gold for the three awards at indices 0 to 2 and diamonds at
                // indices 3 to 5. Award 1's diamond count is therefore at index 3.
                item.text = m_lstMapTable[gateid - 1].AwardNumber[index+3].ToString();
                index++;
            }

            index = 0;
            foreach (var item in m_arrAwardGold)
            {
                item.text = m_lstMapTable[gateid - 1].AwardNumber[index].ToString();
                index++;
            }

            index = 0;
            foreach (var item in m_arrGain)
            {
                // The gain mark shows on the first N awards, where N is the stars earned on this
                // gate. With 1 star, only award 1 is marked.
                item.SetActive(index < GameSetting.s_dicMapData[m_iSelectGate]);
                index++;
            }

        }

    }

    
    

    /// <summary>
    /// Entry rules go by the last digit of the gate ID. Digits 5, 6 and 7 each need a certain hero
    /// in slot 0, digit 8 needs all four skills of the selected hero at their max level, and digit
    /// 0 needs achievements. Example: gate 15 ends in 5, so hero 2 must be selected.
    /// </summary>
    private void OnChallenge()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);

        if (m_iSelectGate % 10 == 5  && GameSetting.s_arrHeroSelect[0] != 2)
        {
            GUITips.ShowInfo("请先选择酷酷龙再来挑战吧!", 2, null);
            return;
        }
        else if (m_iSelectGate %  10 == 6 && GameSetting.s_arrHeroSelect[0] != 3)
        {
            GUITips.ShowInfo("请先选择肥仔成再来挑战吧!", 2, null);
            return;
        }
        else if (m_iSelectGate % 10 == 7 && GameSetting.s_arrHeroSelect[0] != 4)
        {
            GUITips.ShowInfo("请先选择凯蒂公主再来挑战吧!", 2, null);
            return;
        }
        else if (m_iSelectGate % 10 == 8)
        {
            // Hero IDs start at 1, so the table row is the ID minus one. HeroProperty is looked up
            // with the same ID.
            HeroTable heroTable = Singleton<HeroTableManager>.GetInstance().GetHeroTableList()[GameSetting.s_arrHeroSelect[0] - 1];
            HeroProperty heroProperty = GameSetting.GetHeroProperty(new int[] { GameSetting.s_arrHeroSelect[0], 0 });
            if (heroProperty.Shieldlevel == heroTable.SkillMaxLevel[0] && heroProperty.MagnetLevel == heroTable.SkillMaxLevel[1] && heroProperty.SprintLevel == heroTable.SkillMaxLevel[2] && heroProperty.ScoreLevel == heroTable.SkillMaxLevel[3])
            {
                //OK
            }
            else
            {
                GUITips.ShowInfo("请选择技能都已满级的角色再来挑战吧!", 2, null);
                return;
            }
        }
        else if (m_iSelectGate % 10 == 0)
        {
            bool bAllDone = true;
            List<AchieveTable> lstTable = Singleton<AchieveTableManager>.GetInstance().GetAchieveList();
            foreach (AchieveTable item in lstTable)
            {
                // Only achievements whose ID is a multiple of 3 are checked. ID / 3 picks which
                // stat is compared with AimNumber; for example, ID 6 checks unlocked heroes.
                if (item.ID % 3 == 0)
                {


                    switch (item.ID / 3)
                    {

                        case 1:
                            if (GameSetting.s_iGameGetGold < item.AimNumber)
                            {
                                bAllDone = false;

                            }
                            break;
                        case 2:
                            if (GameSetting.s_iUnlockHero < item.AimNumber)
                            {
                                bAllDone = false;

                            }
                            break;
                        case 3:
                            if (GameSetting.s_iMaxScore < item.AimNumber)
                            {
                                bAllDone = false;

                            }
                            break;
                        case 4:
                            if (GameSetting.s_iDeathTimes < item.AimNumber)
                            {
                                bAllDone = false;

                            }
                            break;
                        case 5:
                            if (GameSetting.s_iMagnetNumber < item.AimNumber)
                            {
                                bAllDone = false;

                            }
                            break;
                        case 6:
                            if (GameSetting.s_iGameGetShield < item.AimNumber)
                            {
                                bAllDone = false;

                            }
                            break;
                        case 7:
                            if (GameSetting.s_iGameGetGreenMushroom < item.AimNumber)
                            {
                                bAllDone = false;

                            }
                            break;
                        case 8:
                            if (GameSetting.s_iRandomGold < item.AimNumber)
                            {
                                bAllDone = false;

                            }
                            break;
                        default:
                            Debug.LogError("achieve id error!");
                            break;



                    } 


                }
                // Checked after each item, so the first unmet achievement shows the tip and stops
                // the challenge.
                if (!bAllDone)
                {
                    GUITips.ShowInfo("成就全部达成才能挑战本关卡", 2, null);
                    return;
                }

            }

        }

        // Stored before the stamina check, so it is set even when the power gift dialog opens
        // instead.
        GameSetting.s_iSelectGateID = m_iSelectGate;

        if (GameSetting.s_iPowerNumber < 1)
        {
            // With no stamina left, a gift dialog is offered. Accepting it sets stamina to 10 and
            // refreshes the top bar, but it does not start the challenge.
            GUIPowerGift.Show((flag) =>
            {
                if (flag)
                {
                    GameSetting.s_iPowerNumber = 10;
                    GameSetting.SavePowerNumber();
                    GUITopMono.UpdateData();
                }
            });
        }
        else
        {
            // MainApp.Update runs the regeneration timer only while stamina is below the max. A
            // full bar therefore restarts the timer at a whole 1800 seconds as the first point is
            // spent.
            if (GameSetting.s_iPowerNumber == GameSetting.s_iPowerMax)
            {
                GameSetting.s_fCountDown = 1800f;
            }
            GameSetting.s_iPowerNumber--;

            int id = GameSetting.s_iSelectGateID - 1;
            // The Aim and Time of the gate's award row seed the challenge record.
            // GameInfo.ScenceName is set before the loading scene is loaded.
            m_ChallengeData = m_lstMapTable[id].Aim;
            GameSetting.s_TaskChallengeRecord = new TaskChallengeRecord(GameSetting.s_iSelectGateID, m_ChallengeData, m_lstMapTable[id].Time);
            GameInfo.ScenceName = "Scene_1";
            Application.LoadLevel("SenceLoading");
        }


    }

    


    /// <summary>
    /// Target values copied from the gate's award row in OnChallenge.
    /// </summary>
    private int[] m_ChallengeData = new int[3];
    /// <summary>
    /// True while the detail panel is open. Update skips dragging during that time, and the panel's
    /// back button clears it.
    /// </summary>
    private bool m_bShowGateInfo;
}
