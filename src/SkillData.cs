/*
 * Fills and runs one skill row of the hero role screen for one of four skills, IDs 101 to 104.
 * Each ID is tied to a level field on HeroProperty and to index 0 to 3 of HeroTable.SkillMaxLevel.
 * Awake caches the row's child widgets, registers the click handler and the upgrade button, and
 * fetches the GUIRole screen; SetData must then be called with the hero and the skill before the
 * row is shown or upgraded. Clicking the row toggles its state and asks GUIRole to close a
 * different selected item. Upgrading checks max level, unlock and gold in that order, spends gold,
 * raises the level, redraws through SetData and saves the hero properties.
 */
using UnityEngine;

public class SkillData : MonoBehaviour
{
    /// <summary>
    /// Awake replaces this with the sprites found under the "skilllevel" child, so the number of
    /// stars follows the prefab rather than this initial size of 5.
    /// </summary>
    UISprite[] m_arrStar = new UISprite[5];

    /// <summary>
    /// Position of this row among the skill items, compared with GUIRole.SelectSkillItem when the
    /// row is clicked.
    /// </summary>
    int m_iIndex = 0;
    public int Index
    {
        get { return m_iIndex; }
        set { m_iIndex = value; }
    }

    UISprite m_sprHead;
    UISprite m_sprDesc;
    UISprite m_sprBtn;

    UILabel m_labNowLevel;
    UISprite m_sprNowlevel;

    UILabel m_labNextLevel;
    UISprite m_sprNextLevel;

    UILabel m_labPrice;

    GameObject m_cNextLevel;

    /// <summary>
    /// Flipped by both OnChangeState overloads.
    /// </summary>
    bool m_bState = false;
    int m_iSkillID;
    /// <summary>
    /// Cost of the next level, set by SetData only while the skill is below its maximum, and spent
    /// by OnUpgrade.
    /// </summary>
    int m_iPrice;

    HeroTable m_cHeroTable;
    HeroProperty m_cHeroProperty;
    GUIRole m_cGUIRole;

    void Awake()
    {
        Transform _tf = transform;
        // Click input reaches OnChangeState through this component, which must exist on the same
        // object.
        GUIComponentEvent _event = _tf.GetComponent<GUIComponentEvent>();
        _event.AddIntputDelegate(OnChangeState, 0);

        //左侧
        Transform _child = _tf.FindChild("head");
        // Each lookup leaves its field null when the named child is missing.
        m_sprHead = _child ? _child.GetComponent<UISprite>() : null;
        _child = _tf.FindChild("desc");
        m_sprDesc = _child ? _child.GetComponent<UISprite>() : null;
        _child = _tf.FindChild("skilllevel");
        m_arrStar = _child ? _child.GetComponentsInChildren<UISprite>() : null;


        //右侧
        _child = _tf.FindChild("detail");
        m_labNowLevel = _child ? _child.GetComponent<UILabel>() : null;
        _child = _tf.FindChild("detail/Sprite");
        m_sprNowlevel = _child ? _child.GetComponent<UISprite>() : null;

        _child = _tf.FindChild("price");
        m_labPrice = _child ? _child.GetComponent<UILabel>() : null;

        _child = _tf.FindChild("detail_1");
        // detail_1 holds the next-level label and icon; SetData hides the whole object once the
        // skill is maxed.
        m_cNextLevel = _child ? _child.gameObject : null;

        m_labNextLevel = _child ? _child.GetComponent<UILabel>() : null;
        _child = _tf.FindChild("detail_1/Sprite");
        m_sprNextLevel = _child ? _child.GetComponent<UISprite>() : null;

        _child = _tf.FindChild("btn_upgrade");
        UIButton _btn = _child ? _child.GetComponent<UIButton>() : null;

        if (_btn)
        {
            EventDelegate.Add(_btn.onClick, OnUpgrade);
        }

        _child = _tf.FindChild("btn_upgrade/Sprite");
        m_sprBtn = _child ? _child.GetComponent<UISprite>() : null;
        // The GUIRole screen is fetched once here and used to coordinate which skill item stays
        // open.
        m_cGUIRole = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE) as GUIRole;


    }

    /// <summary>
    /// Redraws the row from the hero's current level of the given skill. SkillData and SkillCost
    /// are indexed by skill ID and then by level: the current value comes from [id][level], the
    /// next value from [id][level + 1], and the price of reaching the next level from
    /// SkillCost[id][level]. Example: shield at level 2 with max 5 shows SkillData[101][2], next
    /// SkillData[101][3] and price SkillCost[101][2]. At level 5 the price label and the next-level
    /// group are hidden and the button shows "yimanji".
    /// </summary>
    public void SetData(HeroProperty hp, HeroTable ht, int skillID , int index)
    {
        m_cHeroProperty = hp;
        m_cHeroTable = ht;
        m_iSkillID = skillID;
        m_iIndex = index;
        // The cases differ only in head sprite, level field, max-level index and unit icon ("miao"
        // for 101 to 103, "%" for 104).
        switch (skillID)
        {
            case 101:
                m_sprHead.spriteName = "skill_hudun";
                m_sprHead.MakePixelPerfect();
                SetLevel(hp.Shieldlevel);
                m_labNowLevel.text = ht.SkillData[101][hp.Shieldlevel].ToString();
                m_sprNowlevel.spriteName = "miao";
                m_sprNowlevel.MakePixelPerfect();

                if (hp.Shieldlevel < ht.SkillMaxLevel[0])
                {
                    m_labNextLevel.text = ht.SkillData[101][hp.Shieldlevel + 1].ToString();
                    m_sprNextLevel.spriteName = "miao";
                    m_sprNextLevel.MakePixelPerfect();
                    m_sprBtn.spriteName = "shengji";
                    m_sprBtn.MakePixelPerfect();
                    m_iPrice = ht.SkillCost[skillID][hp.Shieldlevel];
                    m_labPrice.gameObject.SetActive(true);
                    m_labPrice.text = m_iPrice.ToString();
                    m_cNextLevel.SetActive(true);
                }
                else
                {
                    m_labPrice.gameObject.SetActive(false);
                    m_sprBtn.spriteName = "yimanji";
                    m_sprBtn.MakePixelPerfect();
                    m_cNextLevel.SetActive(false);
                }
                break;
            case 102:
                m_sprHead.spriteName = "skill_magnet";
                m_sprHead.MakePixelPerfect();
                SetLevel(hp.MagnetLevel);
                m_labNowLevel.text = ht.SkillData[102][hp.MagnetLevel].ToString();
                m_sprNowlevel.spriteName = "miao";
                m_sprNowlevel.MakePixelPerfect();
                if (hp.MagnetLevel < ht.SkillMaxLevel[1])
                {
                    m_labNextLevel.text = ht.SkillData[102][hp.MagnetLevel + 1].ToString();
                    m_sprNextLevel.spriteName = "miao";
                    m_sprNextLevel.MakePixelPerfect();
                    m_sprBtn.spriteName = "shengji";
                    m_sprBtn.MakePixelPerfect();
                    m_iPrice = ht.SkillCost[skillID][hp.MagnetLevel];
                    m_labPrice.gameObject.SetActive(true);
                    m_labPrice.text = m_iPrice.ToString();
                    m_cNextLevel.SetActive(true);
                }
                else
                {
                    m_labPrice.gameObject.SetActive(false);
                    m_sprBtn.spriteName = "yimanji";
                    m_sprBtn.MakePixelPerfect();
                    m_cNextLevel.SetActive(false);
                }
                break;
            case 103:
                m_sprHead.spriteName = "skill_wudi";
                m_sprHead.MakePixelPerfect();
                SetLevel(hp.SprintLevel);

                m_labNowLevel.text = ht.SkillData[103][hp.SprintLevel].ToString();
                m_sprNowlevel.spriteName = "miao";
                m_sprNowlevel.MakePixelPerfect();
                if (hp.SprintLevel < ht.SkillMaxLevel[2])
                {
                    m_labNextLevel.text = ht.SkillData[103][hp.SprintLevel + 1].ToString();
                    m_sprNextLevel.spriteName = "miao";
                    m_sprNextLevel.MakePixelPerfect();
                    m_sprBtn.spriteName = "shengji";
                    m_sprBtn.MakePixelPerfect();
                    m_iPrice = ht.SkillCost[skillID][hp.SprintLevel];
                    m_labPrice.gameObject.SetActive(true);
                    m_labPrice.text = m_iPrice.ToString();
                    m_cNextLevel.SetActive(true);
                }
                else
                {
                    m_labPrice.gameObject.SetActive(false);
                    m_sprBtn.spriteName = "yimanji";
                    m_sprBtn.MakePixelPerfect();
                    m_cNextLevel.SetActive(false);
                }
                break;
            case 104:
                m_sprHead.spriteName = "skill_score";
                m_sprHead.MakePixelPerfect();
                SetLevel(hp.ScoreLevel);
                m_labNowLevel.text = ht.SkillData[104][hp.ScoreLevel].ToString();
                m_sprNowlevel.spriteName = "%";
                m_sprNowlevel.MakePixelPerfect();
                if (hp.ScoreLevel < ht.SkillMaxLevel[3])
                {
                    m_labNextLevel.text = ht.SkillData[104][hp.ScoreLevel + 1].ToString();
                    m_sprNextLevel.spriteName = "%";
                    m_sprNextLevel.MakePixelPerfect();
                    m_sprBtn.spriteName = "shengji";
                    m_sprBtn.MakePixelPerfect();
                    m_iPrice = ht.SkillCost[skillID][hp.ScoreLevel];
                    m_labPrice.gameObject.SetActive(true);
                    m_labPrice.text = m_iPrice.ToString();
                    m_cNextLevel.SetActive(true);
                }
                else
                {
                    m_labPrice.gameObject.SetActive(false);
                    m_sprBtn.spriteName = "yimanji";
                    m_sprBtn.MakePixelPerfect();
                    m_cNextLevel.SetActive(false);
                }
                break;
            default:
                // An unknown ID only logs, leaving the head, stars and level widgets as they were
                // before the call.
                Debug.LogError("skill Id error");
                break;
        }
        
        // The last two digits of the ID pick the description sprite, so 103 becomes "desc_3".
        m_sprDesc.spriteName = "desc_" + skillID % 100;
        m_sprDesc.MakePixelPerfect();
    }

    /// <summary>
    /// Handles input from GUIComponentEvent; only clicks count, and each click plays the click
    /// sound before toggling.
    /// </summary>
    public void OnChangeState(GUI_INPUT_INFO info, object[] args)
    {
        if (info.m_eType == GUI_INPUT_INFO.GUI_INPUT_TYPE.CLICK)
        {
            SoundController.Play((int)SoundEffectType.SoundClick);
            m_bState = !m_bState;

            // When another item is selected in GUIRole, GUIRole is asked to close the one opened
            // before.
            if (m_cGUIRole.SelectSkillItem != m_iIndex)
            {
                m_cGUIRole.CloseForeSkillItem();
            }
        }
    }

    /// <summary>
    /// Same toggle as the input handler, without the click filter or the sound, for callers that
    /// invoke it directly.
    /// </summary>
    public void OnChangeState()
    {
        m_bState = !m_bState;

        if (m_cGUIRole.SelectSkillItem != m_iIndex)
        {
            m_cGUIRole.CloseForeSkillItem();
        }
    }

    /// <summary>
    /// Lights the first level stars and dims the rest. Level 2 with five stars gives two
    /// "xingxing_1" and three "xingxing_0", and any level at or above the star count lights all of
    /// them.
    /// </summary>
    void SetLevel(int level)
    {
        int i = 0;
        foreach (UISprite star in m_arrStar)
        {
            star.spriteName = i < level ? "xingxing_1" : "xingxing_0";
            i++;
        }
    }

    void OnUpgrade()
    {
        if (IsMaxLevel())
        {
            // The hero object at row ID - 1 of GUIMainMono.m_arrHero is hidden while the tip shows
            // and is re-enabled from the tip's callback; the tip reads "This skill is already at
            // max level!".
            GUIMainMono.m_arrHero[m_cHeroTable.ID - 1, 0].SetActive(false);
            GUITips.ShowInfo("该技能已满级!", 2, delegate(bool flag)
                  {
                      GUIMainMono.m_arrHero[m_cHeroTable.ID - 1, 0].SetActive(true); 

                  });
            return;
        }
        // A locked hero cannot upgrade; the same hide-and-restore happens around the tip "Please
        // unlock this character first!".
        if (!m_cHeroProperty.Unlock)
        {

            SoundController.Play(0);
            GUIMainMono.m_arrHero[m_cHeroTable.ID - 1, 0].SetActive(false);
            GUITips.ShowInfo("请先解锁该角色!", 2, delegate(bool flag)
                  {
                      GUIMainMono.m_arrHero[m_cHeroTable.ID - 1, 0].SetActive(true);
                      
                  });
            return;
        }


        // Gold is deducted and saved before the level rises. SetData then reprices the row for the
        // new level, so a second click charges the next level's cost.
        if (GameSetting.s_iGoldNumber >= m_iPrice)
        {
            SoundController.Play(4);
            GameSetting.s_iGoldNumber -= m_iPrice;
            GameSetting.SaveGoldNumber();
            GUITopMono.UpdateData();

            // Only the level field matching the stored skill ID is raised.
            switch (m_iSkillID)
            {
                case 101:
                    m_cHeroProperty.Shieldlevel += 1;
                    break;
                case 102:
                    m_cHeroProperty.MagnetLevel += 1;
                    break;
                case 103:
                    m_cHeroProperty.SprintLevel += 1;
                    break;
                case 104:
                    m_cHeroProperty.ScoreLevel += 1;
                    break;
                default:
                    Debug.LogError("Skill Id error.");
                    break;
            }
            SetData(m_cHeroProperty, m_cHeroTable,m_iSkillID, m_iIndex);

            // Hero levels are saved after the row has been redrawn.
            GameSetting.SaveHeroProperty();
        }
        else
        {
            // With too little gold, this plays sound 0, hides the hero object and opens the gift
            // panel; a true result from the panel adds 200000 gold, saves it and refreshes the top
            // bar.
            SoundController.Play(0);
            GUIMainMono.m_arrHero[m_cHeroTable.ID - 1, 0].SetActive(false);
            GUIOverFlowGift.Show(1, delegate(bool flag)
                    {
                        if (flag)
                        {
                            GameSetting.s_iGoldNumber += 200000;
                            GameSetting.SaveGoldNumber();
                            GUITopMono.UpdateData();
                        }
                    });
        }
    }

    /// <summary>
    /// True once the skill's level field has reached or passed its entry in SkillMaxLevel; an
    /// unknown ID logs and returns false.
    /// </summary>
    public bool IsMaxLevel()
    {
        bool bMax = false;
        switch (m_iSkillID)
        {
            case 101:
                if (m_cHeroProperty.Shieldlevel >= m_cHeroTable.SkillMaxLevel[0])
                    bMax = true;
                break;
            case 102:
                if (m_cHeroProperty.MagnetLevel >= m_cHeroTable.SkillMaxLevel[1])
                    bMax = true;
                break;
            case 103:
                if (m_cHeroProperty.SprintLevel >= m_cHeroTable.SkillMaxLevel[2])
                    bMax = true;
                break;
            case 104:
                if (m_cHeroProperty.ScoreLevel >= m_cHeroTable.SkillMaxLevel[3])
                    bMax = true;
                break;
            default:
                Debug.LogError("Skill Id error.");
                break;
        }
        return bMax;
    }

    /// <summary>
    /// Sets the skill straight to its maximum level, redraws the row through SetData and saves the
    /// hero properties.
    /// </summary>
    public void SkillMaxLevel(bool flag)
    {
        switch (m_iSkillID)
        {
            case 101:
                m_cHeroProperty.Shieldlevel = m_cHeroTable.SkillMaxLevel[0];
                break;
            case 102:
                m_cHeroProperty.MagnetLevel = m_cHeroTable.SkillMaxLevel[1];
                break;
            case 103:
                m_cHeroProperty.SprintLevel = m_cHeroTable.SkillMaxLevel[2];
                break;
            case 104:
                m_cHeroProperty.ScoreLevel = m_cHeroTable.SkillMaxLevel[3];
                break;
            default:
                Debug.LogError("Skill Id error.");
                break;
        }
        SetData(m_cHeroProperty, m_cHeroTable, m_iSkillID, m_iIndex);

        GameSetting.SaveHeroProperty();
    }

    /// <summary>
    /// Drops the cached widget and data references when the row is destroyed.
    /// </summary>
    void OnDestroy()
    {
        m_cGUIRole = null;
        m_cHeroProperty = null;
        m_cHeroTable = null;
        m_cNextLevel = null;

        m_sprBtn = null;
        m_sprDesc = null;
        m_sprHead = null;
        m_sprNextLevel = null;
        m_sprNowlevel = null;

        m_labNextLevel = null;
        m_labNowLevel = null;
        m_labPrice = null;

        m_arrStar = null;
    }


}
