/*
 * Drives a hero-selection screen. Show loads and wires a prefab once, then on each call rebuilds a
 * scrolling strip of hero heads and the skill list for the saved hero, centres that hero in the
 * strip and shows its model from GUIMainMono.m_arrHero. Clicking a head, or letting the strip
 * settle on one, runs OnChangeRole, which swaps the visible model, refills the skills and sets the
 * unlock button and lock panel from the hero's saved property. OnChooseRole then selects an
 * unlocked hero or unlocks it with diamonds or through a pay call whose result comes back later
 * via MainApp.s_delPayCallBack; OnSkillCost uses the same pay flow. While MainApp.s_bPay is set,
 * the click handlers return early.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIRole : GUIBase
{
    /// <summary>
    /// 1-based ID of the hero being viewed, which can differ from the saved choice in
    /// s_arrHeroSelect[0]. It indexes m_lstHeroTable and m_arrHero as ID - 1.
    /// </summary>
    int m_iSelectRole = 1;
    List<HeroTable> m_lstHeroTable;
    Object m_cRoleItem;
    Object m_cSkillItem;
    Transform m_cHeadList;
    Transform m_cSkillList;
    UIButton m_cBtnUnlock;
    UISprite m_sprBtnLock;
    UISprite m_sprCollect;
    UISprite m_sprCost;
    UISprite m_sprName;
    UILabel m_labCollect;
    UILabel m_labCost;
    GameObject m_cLock;
    GameObject m_cPurchase;
    GameObject m_cSkillCost;
    /// <summary>
    /// SkillData components from the latest UpdateSkillList. IsShowSkillBtn and OnSkillCost check
    /// max level across them. It is cleared, never replaced, so it survives Destory.
    /// </summary>
    List<SkillData> m_lstSkillData = new List<SkillData>();
    /// <summary>
    /// Skill item transforms in fill order. CloseForeSkillItem indexes it with m_iSelectSkillItem -
    /// 1. UpdateSkillList only appends, so callers must give it an empty list first: Show creates a
    /// new one and OnChangeRole clears it.
    /// </summary>
    List<Transform> m_lstSkillItem;
    int m_iSelectSkillItem = 0;
    /// <summary>
    /// A tenth of the screen width. Head cells are spaced at twice this, so with a width of 1000
    /// this is 100 and cells are 200 apart.
    /// </summary>
    float m_fDis;
    UIGrid m_cHeadGrid;
    UIPanel m_cPanel;
    SpringPanel m_cSpringPanel;

    public GUIRole(GUIManager gui)
    : base(gui, GUI_DEFINE.GUIID_ROLE, GUILAYER.GUI_PANEL)
    { }

    /// <summary>
    /// 1-based index of the open skill item, with 0 meaning none. Nothing in this class assigns it
    /// apart from the initializer; it is written through this setter.
    /// </summary>
    public int SelectSkillItem{
        get { 
            return m_iSelectSkillItem;
        }
        set {
            m_iSelectSkillItem = value;
        }
    }

    public int SelectRole{
        get { return m_iSelectRole; }
    }

    public override void Show()
    {
        GUIMainMono.s_bFlag = false;
        base.Show();
        // The prefab is created and all lookups and handlers are wired only while m_cGUIObject is
        // null. Later calls reuse that object and only reset the state below.
        if (m_cGUIObject == null)
        {
            Object prefab = Resources.Load("UI/UI_ROLE");
            m_cGUIObject = GameObject.Instantiate(prefab) as GameObject;
            m_cRoleItem = Resources.Load ("UI/UI_ROLE_ITEM");
            m_cSkillItem = Resources.Load ("UI/UI_SKILL_ITEM");

            Transform ts = m_cGUIObject.transform;
            // Parented under the object named "UI Root" with an identity local transform, so it
            // sits at the root's origin and scale.
            ts.parent = GameObject.Find ("UI Root").transform;
            ts.localPosition = Vector3.zero;
            ts.localScale = Vector3.one;
            ts.localRotation = Quaternion.Euler (Vector3.zero);

            Transform t = ts.FindChild ("skillbg/btn_back");
            UIButton button = t ? t.GetComponent<UIButton> () : null;
            if(button) {
                EventDelegate.Add (button.onClick, OnBack);
            }
            t = ts.FindChild ("btn_unlock");
            m_cBtnUnlock = t.GetComponent<UIButton> ();
            if(button) {
                EventDelegate.Add (m_cBtnUnlock.onClick, OnChooseRole);
            }
            t = ts.FindChild ("skillbg/spr_name");
            m_sprName = t ? t.GetComponent<UISprite> () : null;
            m_sprName.spriteName = "role_name_" + GameSetting.s_arrHeroSelect [0].ToString ();
            m_sprName.MakePixelPerfect ();

            // Found as a sibling under the UI root, not inside this prefab. It is activated after
            // a successful unlock.
            m_cPurchase = ts.parent.FindChild ("UI_PURCHASE").gameObject;

            t = ts.FindChild ("btn_unlock/Sprite");
            m_sprBtnLock = t ? t.GetComponent<UISprite> () : null;
            m_cLock = ts.FindChild ("lock").gameObject;
            t = ts.FindChild ("lock/num");
            m_labCollect = t ? t.GetComponent<UILabel> () : null;
            t = ts.FindChild ("lock/collect");
            m_sprCollect = t ? t.GetComponent<UISprite> () : null;
            t = ts.FindChild ("lock/cost/Sprite");
            m_sprCost = t ? t.GetComponent<UISprite> () : null;
            t = ts.FindChild ("lock/cost");
            m_labCost = t ? t.GetComponent<UILabel> () : null;

            //skill
            t = ts.FindChild ("skillbg");
            // The skill background's x follows the screen width: half the width less a fixed 209
            // units.
            t.localPosition = new Vector3(UIData.ScreenWidth / 2f - 50 - 159, 110, 0);
            t = ts.FindChild ("skillbg/btn_skill");
            m_cSkillCost = t ? t.gameObject : null;
            button = t ? t.GetComponent<UIButton> () : null;
            if(button) {
                EventDelegate.Add (button.onClick, OnSkillCost);
            }
            m_cHeadList = ts.FindChild ("head/list");
            UICenterOnChild cenOnChild = m_cHeadList.GetComponent<UICenterOnChild> ();
            // When the centring script settles on a head after a drag, OnDragFinished handles it
            // as a click on that head.
            cenOnChild.onCenter = OnDragFinished;
            m_cSkillList = ts.FindChild ("skillbg/Panel/list");
            m_cHeadGrid = m_cHeadList.GetComponent<UIGrid> ();
            m_cPanel = ts.FindChild ("skillbg/Panel").GetComponent<UIPanel> ();
            // Added if absent so it can be disabled before the skill panel's offset is reset,
            // which keeps a running spring from moving the panel away again.
            m_cSpringPanel = NGUITools.AddMissingComponent<SpringPanel> ((ts.FindChild ("skillbg/Panel").gameObject));
        }
        // A new list on each Show drops transforms kept from an earlier opening before
        // UpdateSkillList appends.
        m_lstSkillItem = new List<Transform> ();
        m_fDis = UIData.ScreenWidth / 10;
        m_cHeadGrid.cellWidth = m_fDis * 2;

        // With m_fDis 100 the list sits at x = -400 and cells are 200 apart, so heroes 1 to 5 land
        // at -400, -200, 0, 200 and 400, and hero 3 is at the panel centre.
        m_cHeadList.localPosition = new Vector3(-4*m_fDis, 0, 0);

        // The viewed hero is reset to the saved one on each opening.
        m_iSelectRole = GameSetting.s_arrHeroSelect[0];
        m_lstHeroTable = Game.Base.Singleton<HeroTableManager>.GetInstance().GetHeroTableList();
        UpdateRoleData (m_lstHeroTable);
        // Index by ID - 1 assumes the hero table lists heroes in ID order, starting at 1.
        UpdateSkillList (m_lstHeroTable[GameSetting.s_arrHeroSelect[0] - 1].SkillData,GameSetting.s_arrHeroSelect[0]);
        // Scrolls the head strip so the saved hero is centred: with hero 5 and m_fDis 100 the
        // panel is placed at x = (3-5)*2*100 = -400, and the clip offset is set the opposite way so
        // the visible window follows the content. Both are set outright, so a repeated Show does
        // not add to an earlier scroll.
        m_cHeadList.parent.localPosition = new Vector3(( 3 - GameSetting.s_arrHeroSelect[0])*2*m_fDis, m_cHeadList.parent.localPosition.y, m_cHeadList.parent.localPosition.z);
        m_cHeadList.parent.GetComponent<UIPanel> ().clipOffset = new Vector2(-( 3 - GameSetting.s_arrHeroSelect[0])*2*m_fDis, 0);

        // The head panel's spring is disabled so it cannot pull the strip off the position just
        // set.
        NGUITools.AddMissingComponent<SpringPanel> ((m_cHeadList.parent.gameObject)).enabled = false;
        GUIMainMono.m_arrHero [GameSetting.s_arrHeroSelect[0] - 1,0].SetActive (true);

        // The hero shown here is always the saved one, so the lock panel is hidden and the button
        // is disabled with its already-chosen sprite.
        m_cLock.SetActive (false);
        m_sprBtnLock.spriteName = "role_yixuanze";
        m_sprBtnLock.MakePixelPerfect ();
        m_cBtnUnlock.isEnabled = false;

        m_cSpringPanel.enabled = false;
        // The same reset is repeated in OnChangeRole, and the two must stay matched.
        m_cPanel.clipOffset = new Vector2(0, -44);
        m_cPanel.transform.localPosition = new Vector3(0, +6, 0);
        GUITopMono.TopShow (Show, Destory);

        if (GameSetting.s_bUINewGuide) {
            GameObject.Find ("UI Root").GetComponent<GUIUIGuide> ().UIGuide3_A ();
        }

    }

    /// <summary>
    /// Refills from the saved hero in s_arrHeroSelect[0], not from m_iSelectRole.
    /// </summary>
    public void UIGrideUpdateSkill(){
        UpdateSkillList (m_lstHeroTable[GameSetting.s_arrHeroSelect[0] - 1].SkillData,GameSetting.s_arrHeroSelect[0]);
    }

    //back
    public void OnBack()
    {
        // Ignored while a payment is pending.
        if (MainApp.s_bPay)
            return;
        Destory ();
        GUIMainMono.Show ();
    }

    /// <summary>
    /// Hides the model of m_iSelectRole, which is the hero whose model this screen made active,
    /// then drops the references.
    /// </summary>
    public override void Destory(){
        base.Destory ();
        if (GUIMainMono.m_arrHero [m_iSelectRole- 1, 0] != null) {
            GUIMainMono.m_arrHero [m_iSelectRole- 1, 0].SetActive (false);
        }

        m_cBtnUnlock = null;
        m_cHeadGrid = null;
        m_cHeadList = null;
        m_cLock = null;
        m_cPanel = null;
        m_cPurchase = null;
        m_cRoleItem = null;
        m_cSkillCost = null;
        m_cSkillItem = null;
        m_cSkillList = null;
        m_cSpringPanel = null;
        m_labCollect = null;
        m_labCost = null;
        m_lstHeroTable = null;
        m_lstSkillData.Clear ();
        m_lstSkillItem = null;
        m_sprBtnLock = null;
        m_sprCollect = null;
        m_sprCost = null;
        m_sprName = null;

    }

    //初始化role数据
    void UpdateRoleData(List<HeroTable> list)
    {
        if (list == null)
            return;

        // Items are reused by position and instantiated only beyond the existing children;
        // leftovers are hidden afterwards. With 5 children and 4 heroes, the first 4 are reused
        // and the fifth is hidden. count is 1-based.
        int oldCount = m_cHeadList.childCount;
        int count = 0;
        foreach (HeroTable data in list)
        {
            count++;
            Transform t;
            if (count <= oldCount) {
                t = m_cHeadList.GetChild (count - 1);
                t.gameObject.SetActive (true);
            } else {
                GameObject go = (GameObject.Instantiate (m_cRoleItem) as GameObject);
                t = go.transform;
                t.parent = m_cHeadList;
                t.localScale = Vector3.one;
            }
            RoleData role = t.GetComponent<RoleData> ();
            // count is passed as the hero ID, so list position k must hold hero k.
            role.SetData (GameSetting.GetHeroProperty (new int[]{ count, 0 }), data, count);
            GUIComponentEvent ce = t.GetComponent<GUIComponentEvent> ();
            // Only a newly made item gets the delegate; a reused item keeps the one it was given
            // for the same position.
            if (count > oldCount)
                ce.AddIntputDelegate (OnChangeRole, new object[]{count});
            // The collider width matches the cell width so the whole cell takes taps.
            t.GetComponent<BoxCollider> ().size = new Vector3 (m_fDis * 2, t.GetComponent<BoxCollider> ().size.y, 0);
        }

        // Hides children left over from a longer earlier list.
        for (; count < oldCount; count++) {
            m_cHeadList.GetChild(count).gameObject.SetActive (false);
        }

    }

    //初始化技能数据
    void UpdateSkillList(Dictionary<int,List<int>> dicSkillData, int ID)
    {
        if (dicSkillData == null)
            return;
        // Uses the same reuse-by-position scheme as UpdateRoleData, but count is 0-based here.
        // Items follow the dictionary's key order, and each is renamed to its skill ID.
        int oldCount = m_cSkillList.childCount;
        int count = 0;
        m_lstSkillData.Clear ();
        foreach (int skillId in dicSkillData.Keys)
        {
            Transform t;
            if (count < oldCount) {
                t = m_cSkillList.GetChild (count);
                t.gameObject.SetActive (true);
            } else {
                GameObject go = (GameObject.Instantiate (m_cSkillItem) as GameObject);
                t = go.transform;
                t.parent = m_cSkillList;
                t.localScale = Vector3.one;
            }

            m_lstSkillItem.Add (t);
            SkillData sk = t.GetComponent<SkillData> ();
            t.name = skillId.ToString ();
            // The 1-based index count + 1 is the one CloseForeSkillItem expects in
            // m_iSelectSkillItem.
            sk.SetData (GameSetting.GetHeroProperty (new int[]{ ID, 0 }), m_lstHeroTable[ID - 1], skillId,count + 1);
            count++;
            m_lstSkillData.Add (sk);
        }

        for (; count < oldCount; count++) {
            m_cSkillList.GetChild(count).gameObject.SetActive (false);
        }
    }

    /// <summary>
    /// Toggles the open item through OnChangeState. With m_iSelectSkillItem at 2 it is the second
    /// transform. This must run before m_lstSkillItem is cleared.
    /// </summary>
    public void CloseForeSkillItem(){
        if (m_iSelectSkillItem != 0) {
            m_lstSkillItem [m_iSelectSkillItem - 1].GetComponent<SkillData> ().OnChangeState ();
        }
    }

    //切换选择角色
    void OnChangeRole(GUI_INPUT_INFO info, params object[] args)
    {
        // Only CLICK is handled; OnDragFinished builds a CLICK so a settled drag also lands here.
        if (info.m_eType == GUI_INPUT_INFO.GUI_INPUT_TYPE.CLICK)
        {
            if (MainApp.s_bPay)
                return;
            int ID = (int)args [0];
            // Settling on the hero already viewed does nothing.
            if (ID == m_iSelectRole)
                return;

            // Order matters: close the open skill, clear the item list, and swap models while
            // m_iSelectRole still holds the old ID, then refill and store the new ID.
            CloseForeSkillItem ();
            m_lstSkillItem.Clear ();
            GUIMainMono.m_arrHero [m_iSelectRole- 1, 0].SetActive (false);
            GUIMainMono.m_arrHero [ID- 1, 0].SetActive (true);
            UpdateSkillList (m_lstHeroTable[ID - 1].SkillData,ID);
            m_iSelectRole = ID;


            HeroProperty hp = GameSetting.GetHeroProperty (new int[]{ ID, 0 });
            m_sprName.spriteName = "role_name_" + m_iSelectRole.ToString ();
            m_sprName.MakePixelPerfect ();
            // Sets up three states. An unlocked hero gets the chosen or choose sprite, and the
            // button is disabled if that hero is already saved. A locked hero with enough
            // collected items is unlocked and saved on sight. Otherwise the price and collection
            // progress are shown.
            if (hp.Unlock){
                m_sprBtnLock.spriteName = GameSetting.s_arrHeroSelect[0] == ID ? "role_yixuanze" : "role_xuanze";
                m_cBtnUnlock.isEnabled = GameSetting.s_arrHeroSelect[0] == ID ? false : true;
                m_cLock.SetActive (false);
            }
            else {
                // Stays enabled for locked heroes so OnChooseRole can buy them.
                m_cBtnUnlock.isEnabled = true;
                // If the table needs 10 and the property holds 10, the hero unlocks just by being
                // viewed.
                if (hp.CollectNum >= m_lstHeroTable [ID - 1].CollectNum) {
                    m_sprBtnLock.spriteName = GameSetting.s_arrHeroSelect [0] == ID ? "role_yixuanze" : "role_xuanze";
                    m_cLock.SetActive (false);
                    hp.Unlock = true;
                    GameSetting.SaveHeroProperty ();
                }
                else {
                    // PriceType[0] of 0 is the pay-call price and 1 is diamonds, matching the
                    // branches in OnChooseRole.
                    m_sprBtnLock.spriteName = m_lstHeroTable [ID - 1].PriceType [0] == 0 ? "goumai_da" : "role_jiesuo";
                    m_cLock.SetActive (true);
                    m_sprCost.spriteName = m_lstHeroTable [ID - 1].PriceType [0] == 0 ? "yuan" : "diamond";
                    m_sprCost.MakePixelPerfect ();
                    // A pay price of 6 shows as "6.00"; a diamond price shows as a plain integer.
                    m_labCost.text = m_lstHeroTable [ID - 1].PriceType [0] == 0 ? m_lstHeroTable[ID - 1].Price[0].ToString () + ".00" : m_lstHeroTable[ID - 1].Price[0].ToString ();
                    // Reads as held/needed, for example "3/10".
                    m_labCollect.text = hp.CollectNum + "/" + m_lstHeroTable[ID - 1].CollectNum;
                    // Only IDs 2 to 5 set a collect icon; any other ID keeps the last icon set.
                    switch (ID) {
                    case 2:
                        m_sprCollect.spriteName = "guozi";
                        break;
                    case 3:
                        m_sprCollect.spriteName = "maozi";
                        break;
                    case 4:
                        m_sprCollect.spriteName = "toufa";
                        break;
                    case 5:
                        m_sprCollect.spriteName = "mogubaozi";
                        break;
                    default:
                        break;
                    }
                    m_sprCollect.MakePixelPerfect ();
                }
            }
            m_sprBtnLock.MakePixelPerfect();


            m_cSpringPanel.enabled = false;
            m_cPanel.clipOffset = new Vector2(0, -44);
            m_cPanel.transform.localPosition = new Vector3(0, +6, 0);
            // Shown only if some skill of this hero is below max level.
            m_cSkillCost.SetActive(IsShowSkillBtn ());
        }
    }
    void OnDragFinished(GameObject go){
        GUI_INPUT_INFO info = new GUI_INPUT_INFO ();
        info.m_eType = GUI_INPUT_INFO.GUI_INPUT_TYPE.CLICK;
        // go is the centred head and must carry RoleData; its ID arrives as args[0].
        OnChangeRole (info, go.GetComponent<RoleData> ().ID);
    }

    //是否需要解锁
    void OnChooseRole()
    {
        if (MainApp.s_bPay)
            return;
        // Nothing to do if the viewed hero is already the saved choice.
        if (GameSetting.s_arrHeroSelect [0] == m_iSelectRole)
            return;
        HeroProperty hp = GameSetting.GetHeroProperty (new int[]{ m_iSelectRole, 0 });
        if (hp.Unlock) {
            SoundController.Play(0);
            GameSetting.s_arrHeroSelect = new int[]{ m_iSelectRole, 0 };
            GameSetting.SaveHeroSelect ();
            m_sprBtnLock.spriteName = "role_yixuanze";
            m_sprBtnLock.MakePixelPerfect ();
            m_cBtnUnlock.isEnabled = false;
            // Rebuilt so each head's chosen or not-chosen badge reflects the new choice.
            UpdateRoleData (m_lstHeroTable);
        } else {
            HeroTable ht = m_lstHeroTable [m_iSelectRole - 1];
            //钻石
            if (ht.PriceType [0] == 1) {
                //钻石足够
                if (ht.Price[0] <= GameSetting.s_iDiamondNumber) {
                    SoundController.Play(4);
                    // Deducted and saved before the unlock is recorded.
                    GameSetting.s_iDiamondNumber -= ht.Price[0];
                    GameSetting.SaveDiamondNumber ();
                    GUITopMono.UpdateData ();
                    hp.Unlock = true;
                    GameSetting.SaveHeroProperty ();
                    GameSetting.s_arrHeroSelect = new int[]{ m_iSelectRole, 0 };
                    GameSetting.SaveHeroSelect ();
                    m_cBtnUnlock.isEnabled = false;
                    m_sprBtnLock.spriteName = "role_yixuanze";
                    m_sprBtnLock.MakePixelPerfect ();

                    GameSetting.s_iUnlockHero++;
                    GameSetting.SaveUnlockHero ();

                    m_cPurchase.SetActive (true);

                    // The screen and model are hidden while the purchase panel shows.
                    // s_delCallBack restores both and reads m_iSelectRole when it runs, not when
                    // it is assigned.
                    Hiden ();

                    GUIMainMono.m_arrHero [m_iSelectRole- 1, 0].SetActive (false);

                    UpdateRoleData (m_lstHeroTable);
                    GUIMainMono.s_delCallBack = delegate {
                        m_cGUIObject.SetActive (true);
                        GUIMainMono.m_arrHero [m_iSelectRole- 1, 0].SetActive (true);
                    };
                } else {//钻石不足
                    SoundController.Play(0);
                    GUIMainMono.m_arrHero [m_iSelectRole- 1, 0].SetActive (false);
                    // On a true result the gift adds 600 diamonds and refreshes the top bar; the
                    // price is not charged again.
                    GUIOverFlowGift.Show (0, delegate(bool flag) {
                        if (flag) {
                            GameSetting.s_iDiamondNumber += 600;
                            GameSetting.SaveDiamondNumber ();
                            GUITopMono.UpdateData ();
                        }
                    });

                }
            } else if (ht.PriceType [0] == 0) {  //人民币解锁
                SoundController.Play(0);
                // Set before CallPay so the other handlers return until the result arrives. This
                // class does not clear it.
                MainApp.s_bPay = true;

                string tagName = string.Empty;
                if(m_iSelectRole==3)
                {
                    tagName="009";
                }
                else if(m_iSelectRole==4)
                {
                    tagName="011";
                }
                else if (m_iSelectRole == 5) {
                    tagName = "020";
                }

                // The tag is chosen by hero ID 3, 4 or 5.
                GameSetting.CallPay (tagName);
                GUIMainMono.m_arrHero [m_iSelectRole- 1, 0].SetActive (false);
                // Assigned after CallPay. On success it mirrors the diamond path; on failure it
                // re-shows the screen and model.
                MainApp.s_delPayCallBack = delegate(bool flag) {
                    if (flag) {
                        hp.Unlock = true;
                        GameSetting.SaveHeroProperty ();
                        GameSetting.s_arrHeroSelect = new int[]{ m_iSelectRole, 0 };
                        GameSetting.SaveHeroSelect ();
                        m_cBtnUnlock.isEnabled = false;
                        m_sprBtnLock.spriteName = "role_yixuanze";
                        m_sprBtnLock.MakePixelPerfect ();

                        GameSetting.s_iUnlockHero++;
                        GameSetting.SaveUnlockHero ();

                        m_cPurchase.SetActive (true);
                        Hiden ();

                        UpdateRoleData (m_lstHeroTable);
                        GUIMainMono.s_delCallBack = delegate {
                            m_cGUIObject.SetActive (true);
                            GUIMainMono.m_arrHero [m_iSelectRole- 1, 0].SetActive (true);
                        };
                    } else {
                    // The pay call was refused, so the screen and model hidden for it are shown
                    // again.
                    m_cGUIObject.SetActive (true);
                    GUIMainMono.m_arrHero [m_iSelectRole- 1, 0].SetActive (true);
                }

                };

            }

        }

    }

    /// <summary>
    /// True if any skill is below max level; an empty list gives false.
    /// </summary>
    bool IsShowSkillBtn(){
        bool bShow = false;
        foreach (SkillData sd in m_lstSkillData) {
            if (!sd.IsMaxLevel ())
                bShow = true;
        }
        return bShow;
    }

    //购买技能
    void OnSkillCost(){
        if (MainApp.s_bPay)
            return;
        SoundController.Play(0);

        // A locked hero gets a tip instead. Its model is hidden while the tip shows and re-shown
        // in the tip's callback.
        if (!GameSetting.GetHeroProperty (new int[]{ m_iSelectRole, 0 }).Unlock) {
            GUIMainMono.m_arrHero [m_lstHeroTable [m_iSelectRole - 1].ID - 1, 0].SetActive (false);
            GUITips.ShowInfo ("请先解锁该角色!",2,delegate(bool flag) {
                GUIMainMono.m_arrHero[m_lstHeroTable[m_iSelectRole - 1].ID- 1,0].SetActive(true);
            });
            return;
        }

        // The same check as IsShowSkillBtn: when every skill is already maxed the button is hidden
        // and no pay call is made.
        bool mflag = false;
        foreach (SkillData sd in m_lstSkillData) {
            if (!sd.IsMaxLevel ())
                mflag = true;
        }
        if (!mflag) {
            m_cSkillCost.SetActive(false);
            return;
        }
        GUIMainMono.m_arrHero [m_lstHeroTable [m_iSelectRole - 1].ID - 1, 0].SetActive (false);
        // A single pay call covers all skills. On success each skill below max is raised to max,
        // and the model is re-shown either way.
        MainApp.s_bPay = true;
        GameSetting.CallPay ("013");
        MainApp.s_delPayCallBack = delegate(bool flag) {
            if(flag){
                foreach (SkillData sd in m_lstSkillData) {
                    if (!sd.IsMaxLevel ())
                        sd.SkillMaxLevel(false);
                }
                 m_cSkillCost.SetActive(false);
            }
            GUIMainMono.m_arrHero [m_lstHeroTable [m_iSelectRole - 1].ID - 1, 0].SetActive (true);
        };
    }

    public override void Hiden()
    {
        base.Hiden();
        // Deactivates the root object as well; the s_delCallBack closures in OnChooseRole activate
        // it again.
        m_cGUIObject.SetActive(false);
    }
}

//角色选择item
public class RoleData:MonoBehaviour{
    Transform m_cScrollView;
    Transform m_cHead;
    UISprite m_sprHead;
    UISprite m_sprLock;
    int m_iID;
    /// <summary>
    /// A fifth of the screen width, equal to GUIRole's cell width.
    /// </summary>
    float m_fDis;
    /// <summary>
    /// The base head scale. LateUpdate adds up to 0.4, so a centred head reaches 1.0.
    /// </summary>
    Vector3 m_v3NormalScale = new Vector3 (0.6f, 0.6f, 1);
    public int ID{
        get { return m_iID; }
    }

    void Awake () {
        Transform t = transform;
        Transform nt = t.FindChild ("head");
        m_sprHead = nt ? nt.GetComponent<UISprite> () : null;
        m_cHead = nt;
        m_cHead.localScale = m_v3NormalScale;
        nt = t.FindChild ("head/lock");
        m_sprLock = nt ? nt.GetComponent<UISprite> () : null;
        m_fDis = UIData.ScreenWidth / 5;
        // Starting disabled defers Start and LateUpdate until SetData enables the script, so
        // m_cScrollView is set before LateUpdate first reads it.
        enabled = false;
    }

    void Start(){
        // The grandparent is the panel whose x GUIRole sets to scroll the strip.
        m_cScrollView  = transform.parent.parent;
        m_cHead.localScale = m_v3NormalScale;
    }

    public void SetData(HeroProperty hp,HeroTable ht,int select) {
        m_iID = ht.ID;
        m_sprHead.spriteName = "role_" + ht.ID.ToString ();
        m_sprHead.MakePixelPerfect ();
        m_cHead.localScale = select == ht.ID ? m_v3NormalScale : Vector3.one;

        // The badge shows only for unlocked heroes, as chosen or not chosen; locked heroes show
        // none.
        m_sprLock.gameObject.SetActive (hp.Unlock);
        if (hp.Unlock) {
            if (GameSetting.s_arrHeroSelect [0] == ht.ID) {
                m_sprLock.spriteName = "yixuanze";
            }
            else {
                m_sprLock.spriteName = "weixuanze";
            }
            m_sprLock.MakePixelPerfect ();
        }
        enabled = true;
    }

    //滑动角色，位置、scale平滑变化
    void LateUpdate(){
        // Runs only while the panel is within one cell of centring this hero. With m_fDis 200 and
        // ID 2 the centre is x = 200, so the range is 0 to 400. At x = 300 the scale is 0.4 -
        // 100/200*0.4 = 0.2, giving a head scale of 0.8. Outside the range the head keeps its last
        // scale.
        if (m_cScrollView.localPosition.x > (4 - m_iID) * m_fDis || m_cScrollView.localPosition.x < (2 - m_iID) * m_fDis)
            return;
        float scale = 0.4f - Mathf.Abs (m_cScrollView.localPosition.x - (3 - m_iID) * m_fDis) / m_fDis * 0.4f;
        m_cHead.localScale = m_v3NormalScale + new Vector3 (scale, scale, 0);

    }

    void OnDestroy(){
        m_cHead = null;
        m_cScrollView = null;
        m_sprHead = null;
        m_sprLock = null;
    }
}
