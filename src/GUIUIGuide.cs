/*
 * Runs a scripted first-play tutorial over the NGUI screens by copying one real button or panel at
 * a time onto a guide layer, pointing a finger sprite at the copy, and moving on when the copy or
 * the gray backdrop is tapped. Start picks one of two branches from two GameSetting flags. The
 * first copies the start button and loads a run. The second grants coins, upgrades a skill, buys
 * an item and returns to the main screen. Each step clears the previous click handler and
 * registers the next one, so the click lists themselves hold the tutorial's progress. No handler
 * in this class reaches GetPlayerMater or UIGuide6_A, so the walkthrough continues past the hero
 * screen and the shop only when other code calls them.
 */
using UnityEngine;

public class GUIUIGuide : MonoBehaviour 
{
    /// <summary>
    /// Root of the guide prefab instance; every copy is parented here, so moving it offscreen hides
    /// the copies with it.
    /// </summary>
    private Transform m_UIGuideBox;
    /// <summary>
    /// Pointer sprite whose child label m_GuideLab moves and rotates with it, which is why steps
    /// that rotate the finger counter-rotate the label.
    /// </summary>
    private UISprite m_FingerSpr;
    private UILabel m_GuideLab;
    /// <summary>
    /// Message label on the guide box for the between-step texts; it is set to an empty string
    /// whenever a highlighted copy takes over.
    /// </summary>
    private UILabel m_GuideTipsLab;
    private UISprite m_GrayBgSpr;
    /// <summary>
    /// Backdrop button whose taps advance the message-only steps; most steps clear its click list
    /// first so a single tap never fires two handlers.
    /// </summary>
    private UIButton m_GrayBtn;
    [HideInInspector]//声明该属性隐藏显示
    public GameObject curInstantiatObj;

    /// <summary>
    /// Assigned in UIGuide2_B and needed by UIGuide8_B; m_TopMono is assigned in UIGuide1_AA and
    /// needed by every later gold change.
    /// </summary>
    private GUIMainMono m_MainMono;
    private GUITopMono m_TopMono;

    /// <summary>
    /// Filled only by InitUIInfo; slots 4 and 6 are never read by the steps here.
    /// </summary>
    string[] guidePatchs = new string[9];
    /// <summary>
    /// Only slots 0 to 5 are assigned; slots 6 and 7 stay null.
    /// </summary>
    string[] guideStrangeText = new string[8];
    string[] guideModleText = new string[9];

    void Awake()
    {
    }

    void Start ()
    {
        // Both flags set runs the copied start button; only the UI flag set runs the coin, skill
        // and shop walkthrough; any other combination shows nothing.
        if (GameSetting.s_bNewGuide && GameSetting.s_bUINewGuide)
        {
            InitGameInfo();
            ShowNewPlayerGuideBox(true);
            NewGuideStartGame(); //开始跑酷
        }
        else if (!GameSetting.s_bNewGuide && GameSetting.s_bUINewGuide)
        {
            InitUIInfo();
            ShowNewPlayerGuideBox(true);
            
            ShowFinger(false);
            m_GuideTipsLab.text = guideStrangeText[5];
            // Invoke looks the method up by name, so renaming UIGuide1_AA means changing this
            // string as well.
            Invoke("UIGuide1_AA", 1);
        }
    }

    private void UIGuide1_AA()
    {
        m_GrayBtn.onClick.Clear();
        // The top bar is found by the child name UI_TOP under this object; UIGuide3_C and
        // UIGuide7_A call its _UpdateData, so this step must run before them.
        m_TopMono = transform.FindChild("UI_TOP").GetComponent<GUITopMono>();
        // The grant is saved right away, so quitting mid-tutorial keeps the 25000 coins. The later
        // 5000 and 20000 charges are only taken if the player reaches those steps. The walkthrough
        // is saved as done with the grant (the flag in memory stays set until UIGuide8_B), so a
        // relaunch does not replay it and grant the coins again.
        GameSetting.s_iGoldNumber += 25000;
        PlayerPrefs.SetInt(GameSetting.NEW_UIGUIDE, 0);
        GameSetting.SaveGoldNumber();
        m_TopMono._UpdateData();

        EventDelegate.Add(m_GrayBtn.onClick, UIGuide1_AB); //让所有虚点变亮点
    }

    private void UIGuide1_AB()
    {
        m_GrayBtn.onClick.Clear();
        m_GuideTipsLab.text = guideStrangeText[0];
        // For 0.3 seconds the backdrop has no handler, so taps in that window are ignored; AddMth
        // then arms the next step.
        Invoke("AddMth", 0.3f);
    }

    private void AddMth()
    {
        EventDelegate.Add(m_GrayBtn.onClick, UIGuide1_A); //让所有虚点变亮点
    }

    private void UIGuide1_A()
    {
        m_GrayBtn.onClick.Clear();
        m_GuideTipsLab.text = string.Empty;
        EventDelegate.Add(m_GrayBtn.onClick, UIGuide1_B); //手势指引
        ShowFinger(false);
    }

    private void UIGuide1_B()
    {
        m_GrayBtn.onClick.Clear();
        m_GuideTipsLab.text = string.Empty;
        // Goes straight into UIGuide2_A, so this tap both clears the text and shows the first
        // highlighted copy.
        UIGuide2_A();
    }

    private void UIGuide2_A()
    {
        m_GrayBtn.onClick.Clear();
        DestoryInstantiatObj();
        GameObject go = GameObject.Find(guidePatchs[0]).gameObject;
        curInstantiatObj = Instantiate(go) as GameObject; //用点变亮点
        InitNewobjInfo(curInstantiatObj, go, true);
        // Adds the roleproperty parent's local offset to the button's own, because the copy now
        // sits directly under the guide box rather than under that parent.
        curInstantiatObj.transform.localPosition = GameObject.Find(guidePatchs[0]).transform.parent.localPosition + go.transform.localPosition;

        // The body is given depth 85 and its inner sprite 86, so the icon draws over the body and
        // both draw over widgets of lower depth.
        curInstantiatObj.GetComponent<UISprite>().depth = 85;
        curInstantiatObj.transform.FindChild("Sprite").GetComponent<UISprite>().depth = 86;

        m_FingerSpr.transform.localPosition = curInstantiatObj.transform.localPosition + new Vector3(60, -100, 0); //手势指引
        m_GuideLab.text = guideModleText[0]; //文字指引
        curInstantiatObj.GetComponent<UIButton>().onClick.Clear();
        EventDelegate.Add(curInstantiatObj.GetComponent<UIButton>().onClick, UIGuide2_B);
        curInstantiatObj.GetComponent<UIButtonScale>().enabled = false;
    }

    private void UIGuide2_B()
    {
        DestoryInstantiatObj();
        ShowFinger(false);
        m_MainMono = GameObject.Find("UI Root/UI_MAIN").GetComponent<GUIMainMono>();
        // After the hero screen opens, the chain resumes only when GetPlayerMater is called.
        m_MainMono.OnChangeRole();
    }

    public void UIGuide3_A()
    {
        DestoryInstantiatObj();
        GameObject go = GameObject.Find(guidePatchs[2]).gameObject;
        curInstantiatObj = Instantiate(go) as GameObject; //用点变亮点
        InitNewobjInfo(curInstantiatObj, go, false);
        // Sums the item's world position, the local positions of its three nearest ancestors and a
        // downward offset of 158 to place the copy under the guide box.
        curInstantiatObj.transform.localPosition = go.transform.position + go.transform.parent.transform.localPosition + go.transform.parent.parent.transform.localPosition + go.transform.parent.parent.parent.transform.localPosition + new Vector3(0, -158, 0);
        curInstantiatObj.transform.Find("skilllevel/1").GetComponent<UISprite>().depth = 88;
        curInstantiatObj.transform.Find("skilllevel/2").GetComponent<UISprite>().depth = 88;
        curInstantiatObj.transform.Find("skilllevel/3").GetComponent<UISprite>().depth = 88;
        curInstantiatObj.transform.Find("skilllevel/4").GetComponent<UISprite>().depth = 88;
        curInstantiatObj.transform.Find("skilllevel/5").GetComponent<UISprite>().depth = 88;
        curInstantiatObj.transform.FindChild("desc").GetComponent<UISprite>().depth = 88;
        curInstantiatObj.transform.FindChild("detail").GetComponent<UILabel>().depth = 90;
        curInstantiatObj.transform.Find("detail/Sprite").GetComponent<UISprite>().depth = 88;
        curInstantiatObj.transform.FindChild("head").GetComponent<UISprite>().depth = 88;
        // The backing bg1 at 83 stays beneath the contents at 88 to 90.
        curInstantiatObj.transform.FindChild("bg1").GetComponent<UISprite>().depth = 83;
        curInstantiatObj.transform.Find("btn_upgrade").GetComponent<UISprite>().depth = 88;
        curInstantiatObj.transform.Find("btn_upgrade/Sprite").GetComponent<UISprite>().depth = 89;

        UIGuide3_B();
    }

    private void UIGuide3_B()
    {
        curInstantiatObj.transform.Find("btn_upgrade").GetComponent<UIButton>().onClick.Clear();
        // Enlarges the upgrade button's collider to 400 by 400, so a tap anywhere around it
        // counts.
        curInstantiatObj.transform.Find("btn_upgrade").GetComponent<BoxCollider>().size = new Vector3(400, 400, 0);
        m_FingerSpr.transform.localPosition = curInstantiatObj.transform.Find("btn_upgrade").transform.localPosition + new Vector3(200, -54, 0);
        m_GuideLab.text = guideModleText[2];

        // The label moves 30 to the left here and UIGuide3_C moves it 30 back; UIGuide4_A and
        // UIGuide4_B pair the same way, so the label's rest position survives both steps.
        m_GuideLab.transform.localPosition += new Vector3(-30, 0, 0);
        EventDelegate.Add(curInstantiatObj.transform.Find("btn_upgrade").GetComponent<UIButton>().onClick, UIGuide3_C);
    }

    private void UIGuide3_C()
    {
        DestoryInstantiatObj();
        m_GuideLab.transform.localPosition += new Vector3(30, 0, 0);
        // The upgrade is applied directly to the selected hero's saved magnet level at a fixed
        // price, instead of through the role screen's own button.
        HeroProperty heroProperty = GameSetting.GetHeroProperty(GameSetting.s_arrHeroSelect);
        heroProperty.MagnetLevel += 1;
        GameSetting.SaveHeroProperty();
        GUIRole guiRole = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE) as GUIRole;
        guiRole.UIGrideUpdateSkill();

        // With the 25000 granted in UIGuide1_AA, this leaves 20000 of the grant, and UIGuide7_A
        // takes that too: 25000 − 5000 − 20000 = 0 net.
        GameSetting.s_iGoldNumber -= 5000;
        GameSetting.SaveGoldNumber();
        m_TopMono._UpdateData();
        m_GuideTipsLab.text = guideStrangeText[1];
        ShowFinger(false);

        // No clear is needed first: UIGuide2_A emptied the backdrop's list and nothing has been
        // added since, so UIGuide4_A is its only handler.
        EventDelegate.Add(m_GrayBtn.onClick, UIGuide4_A);
    }

    private void UIGuide4_A()
    {
        m_GrayBtn.onClick.Clear();
        m_GuideTipsLab.text = string.Empty;
        GameObject go = GameObject.Find(guidePatchs[3]).gameObject;
        curInstantiatObj = Instantiate(go) as GameObject; //用点变亮点
        // Passes false so the world position is copied and the copy lies over the back button
        // whatever its parent chain.
        InitNewobjInfo(curInstantiatObj, go, false);

        curInstantiatObj.GetComponent<UISprite>().depth = 85;
        m_FingerSpr.transform.localPosition = curInstantiatObj.transform.localPosition + new Vector3(30, -75, 0); //手势指引
        m_GuideLab.text = guideModleText[3]; 

        m_GuideLab.transform.localPosition += new Vector3(-30, 0, 0);
        curInstantiatObj.GetComponent<UIButton>().onClick.Clear();
        EventDelegate.Add(curInstantiatObj.GetComponent<UIButton>().onClick, UIGuide4_B);
        curInstantiatObj.GetComponent<UIButtonScale>().enabled = false;
    }

    private void UIGuide4_B()
    {
        m_GuideLab.transform.localPosition += new Vector3(30, 0, 0);
        DestoryInstantiatObj();
        GUIRole guiRole = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE) as GUIRole;
        guiRole.OnBack();
        UIGuide5_A();
    }

    private void UIGuide5_A()
    {
        m_GrayBtn.onClick.Clear();
        DestoryInstantiatObj();
        ShowFinger(false);
        m_GuideTipsLab.text = guideStrangeText[2];
        EventDelegate.Add(m_GrayBtn.onClick, UIGuide5_B);
    }

    private void UIGuide5_B()
    {
        m_GrayBtn.onClick.Clear();
        m_GuideTipsLab.text = string.Empty;

        // The finger sits 100 units above the copy and is turned 150 degrees; the label, its
        // child, is turned −150 to stay upright, at (80, −95) in finger space.
        m_FingerSpr.transform.localEulerAngles = new Vector3(0, 0, 150);
        m_GuideLab.transform.localPosition = new Vector3(80, -95, 0);
        m_GuideLab.transform.localEulerAngles = new Vector3(0, 0, -150);
        m_GuideLab.text = guideModleText[5];
        GameObject go = GameObject.Find(guidePatchs[5]).gameObject;
        curInstantiatObj = Instantiate(go) as GameObject; //用点变亮点
        InitNewobjInfo(curInstantiatObj, go, false);
        curInstantiatObj.GetComponent<UISprite>().depth = 85;
        m_FingerSpr.transform.localPosition = curInstantiatObj.transform.localPosition + new Vector3(0, 100, 0); //手势指引
        // The copy's click list is left as copied from the shop button and no step of this class
        // is added to it; progress resumes through UIGuide6_A.
        curInstantiatObj.GetComponent<UIButtonScale>().enabled = false;
    }

    public void UIGuide6_A()
    {
        DestoryInstantiatObj();
        UIGuide6_B();
    }

    private void UIGuide6_B()
    {
        // A second call does nothing here, since UIGuide6_A already cleared the reference.
        DestoryInstantiatObj();
        GUIShop guiShop = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_SHOP) as GUIShop;
        guiShop.OnChangeList();
        // GameObject.Find returns only active objects, so the item under list_1 must be active by
        // now or this line throws.
        GameObject go = GameObject.Find(guidePatchs[7]).gameObject;
        curInstantiatObj = Instantiate(go) as GameObject; //用点变亮点
        InitNewobjInfo(curInstantiatObj, go, true);
        // The y value is the item's world y plus its parent's local y, then 181 + 190 = 371 lower;
        // for example world y 0 and parent y 100 give −271. The next line forces x to 0 and keeps
        // y and z.
        curInstantiatObj.transform.localPosition = go.transform.position + go.transform.parent.transform.localPosition + new Vector3(0, -181, 0) + new Vector3(0, -190, 0);
        curInstantiatObj.transform.localPosition = new Vector3(0, curInstantiatObj.transform.localPosition.y, curInstantiatObj.transform.localPosition.z);
        curInstantiatObj.GetComponent<UISprite>().depth = 85;
        // GetComponentsInChildren includes the root, so the loop also sets the root to 85; labels
        // get 86 so the text draws over the sprites.
        UISprite[] uiSPR = curInstantiatObj.gameObject.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < uiSPR.Length; i++)
        {
            uiSPR[i].depth = 85;
        }

        UILabel[] uiLabel = curInstantiatObj.gameObject.GetComponentsInChildren<UILabel>(); 
        for (int i = 0; i < uiLabel.Length; i++)
        {
            uiLabel[i].depth = 86; 
        }

        m_FingerSpr.transform.localPosition = curInstantiatObj.transform.localPosition + new Vector3(170, 115, 0); //手势指引
        m_GuideLab.text = guideModleText[7];
        curInstantiatObj.transform.FindChild("btn_buy").GetComponent<UIButton>().onClick.Clear();
        EventDelegate.Add(curInstantiatObj.transform.FindChild("btn_buy").GetComponent<UIButton>().onClick, UIGuide7_A);
    }

    private void UIGuide7_A()
    {
        // Writes the new count into the real shop item, not the copy, which is destroyed two lines
        // later.
        GameObject.Find(guidePatchs[7] + "/spr_head/lab_num").GetComponent<UILabel>().text = "1";
        m_GrayBtn.onClick.Clear();
        DestoryInstantiatObj();
        m_GuideTipsLab.text = guideStrangeText[3];
        ShowFinger(false);

        GameSetting.s_iGoldNumber -= 20000;
        GameSetting.SaveGoldNumber();
        m_TopMono._UpdateData();
        EventDelegate.Add(m_GrayBtn.onClick, UIGuide7_B);

        // The dictionary indexer throws if key 10002 is absent, so the property table must already
        // hold it.
        GameSetting.s_dicPropertyInfo[10002] += 1;
        GameSetting.SavePropertyInfo();
    }

    private void UIGuide7_B()
    {
        m_GrayBtn.onClick.Clear();
        m_GuideTipsLab.text = string.Empty;
        GameObject go = GameObject.Find(guidePatchs[8]).gameObject;
        curInstantiatObj = Instantiate(go) as GameObject; //用点变亮点
        InitNewobjInfo(curInstantiatObj, go, true);
        curInstantiatObj.GetComponent<UISprite>().depth = 85;
        curInstantiatObj.GetComponent<UIButton>().onClick.Clear();
        EventDelegate.Add(curInstantiatObj.GetComponent<UIButton>().onClick, UIGuide8_A);
        // The copy moves 100 down and the finger sits another 100 below it; an original at y 0
        // gives the copy −100 and the finger −200.
        curInstantiatObj.transform.localPosition = curInstantiatObj.transform.localPosition + new Vector3(0, -100, 0);
        m_FingerSpr.transform.localPosition = curInstantiatObj.transform.localPosition + new Vector3(0, -100, 0); //手势指引
        // The finger turns −50 and the label +50 so the text stays upright; the label keeps the
        // (80, −95) offset from UIGuide5_B.
        m_FingerSpr.transform.localEulerAngles = new Vector3(0, 0, -50);
        m_GuideLab.text = guideModleText[8];
        m_GuideLab.transform.localEulerAngles = new Vector3(0, 0, 50);
        curInstantiatObj.GetComponent<UIButtonScale>().enabled = false;
    }

    private void UIGuide8_A()
    {
        m_GrayBtn.onClick.Clear();
        ShowFinger(false);
        GUIShop guiShop = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_SHOP) as GUIShop;
        guiShop.OnBack();
        m_GuideTipsLab.text = guideStrangeText[4];
        DestoryInstantiatObj();
        EventDelegate.Add(m_GrayBtn.onClick, UIGuide8_B);
    }

    private void UIGuide8_B()
    {
        m_GrayBtn.onClick.Clear();
        ShowNewPlayerGuideBox(false);
        ShowFinger(false);
        // Completion is saved before the main screen is told. The saved flag was already cleared
        // with the coin grant in UIGuide1_AA; this clears the flag in memory too.
        GameSetting.s_bUINewGuide = false;
        GameSetting.SaveNewUIGuide();
        // m_MainMono comes from UIGuide2_B, so this step relies on the chain having passed through
        // it.
        m_MainMono.NewPlayerGrideFinished();
    }

    public void GetPlayerMater()
    {
        GameObject go = GameObject.Find(guidePatchs[1]).gameObject;
        curInstantiatObj = Instantiate(go) as GameObject; //用点变亮点
        InitNewobjInfo(curInstantiatObj, go, false);
        curInstantiatObj.GetComponent<UISprite>().depth = 85;
        // Widens the copy's collider to 400 by 74, so taps beside the text also count.
        curInstantiatObj.GetComponent<BoxCollider>().size = new Vector3(400, 74, 0);
        m_FingerSpr.transform.localPosition = curInstantiatObj.transform.localPosition + new Vector3(250, -50, 0); //手势指引
        m_GuideLab.text = guideModleText[1]; //文字指引
        curInstantiatObj.GetComponent<UIButton>().onClick.Clear();
        // UIGuide3_A destroys this copy first, then builds the skill row copy.
        EventDelegate.Add(curInstantiatObj.GetComponent<UIButton>().onClick, UIGuide3_A);

        curInstantiatObj.transform.FindChild("head").GetComponent<UISprite>().depth = 86;
        curInstantiatObj.transform.FindChild("bg").GetComponent<UISprite>().depth = 85;
        curInstantiatObj.transform.FindChild("lv").GetComponent<UISprite>().depth = 85;
        curInstantiatObj.transform.FindChild("up").GetComponent<UISprite>().depth = 85;
        curInstantiatObj.transform.FindChild("desc").GetComponent<UILabel>().depth = 85;
    }

    /**
     * @brief 是否显示新手引导的背景的灰色界面
     * @param bool isShow 是否显示引导屏幕 
     */
    public void ShowNewPlayerGuideBox(bool isShow)
    {
        // Hiding moves the box 3000 units along x instead of deactivating it, so its children and
        // their handlers stay active.
        if (isShow)
        {
            m_UIGuideBox.transform.localPosition = Vector3.zero;
        }
        else
        {
            m_UIGuideBox.transform.localPosition = new Vector3(3000, 0, 0);
        }
    }

    public void ShowFinger(bool isShow)
    {
        if (isShow)
        {
            // The steps never call this with true; they show the finger by setting its position
            // directly.
            m_FingerSpr.transform.localPosition = Vector3.zero;
        }
        else
        {
            m_FingerSpr.transform.localPosition = new Vector3(3000, 0, 0);
        }
    }

    private void InitGameInfo()
    {
        // The start-run branch needs only the prefab references; the path and text arrays stay
        // empty.
        FindTransFormObj();
    }

    private void FindTransFormObj()
    {
        GameObject guideBox = Instantiate(Resources.Load("UI/UI_UIGuide")) as GameObject;
        // Once parented, the local position and scale are reset so the guide layer lines up with
        // this object.
        guideBox.transform.parent = transform;
        guideBox.transform.localPosition = Vector3.zero;
        guideBox.transform.localScale = Vector3.one;
        guideBox.name = "UI_UIGuide";
        m_UIGuideBox = guideBox.transform;
        m_FingerSpr = m_UIGuideBox.FindChild("FingerSpr").GetComponent<UISprite>();
        m_GrayBgSpr = m_UIGuideBox.FindChild("GrayBgSpr").GetComponent<UISprite>();
        // The guide label is the finger's child, so every finger move or turn carries it along.
        m_GuideLab = m_FingerSpr.transform.FindChild("Lab").GetComponent<UILabel>();
        m_GuideTipsLab = m_UIGuideBox.FindChild("Lab").GetComponent<UILabel>();
        m_GrayBtn = m_GrayBgSpr.gameObject.GetComponent<UIButton>();
    }

    private void InitUIInfo()
    {
        guidePatchs[0] = "UI Root/UI_MAIN/roleproperty/btn_changerole";
        guidePatchs[1] = "UI Root/UI_HERO_SELECT(Clone)/heroshow/lab_magnet";
        guidePatchs[2] = "UI Root/UI_ROLE(Clone)/skillbg/Panel/list/102";
        guidePatchs[3] = "UI Root/UI_ROLE(Clone)/skillbg/btn_back";
        guidePatchs[4] = "UI Root/UI_HERO_SELECT(Clone)/heroshow/btn_back"; 
        guidePatchs[5] = "UI Root/UI_MAIN/btn_shop";
        guidePatchs[6] = "UI Root/UI_SHOP(Clone)/shop/btn_prop";
        guidePatchs[7] = "UI Root/UI_SHOP(Clone)/shop/list_1/10002";
        guidePatchs[8] = "UI Root/UI_SHOP(Clone)/shop/btn_back";

        guideStrangeText[0] = "有了金币,快去升级技能吧!";
        guideStrangeText[1] = "技能升级成功,你又变强了!";
        guideStrangeText[2] = "还有金币,去买个道具吧!";
        guideStrangeText[3] = "购买成功,你可以去游戏使用它了!";
        guideStrangeText[4] = "好了,我只能帮你到这里了!";
        guideStrangeText[5] = "恭喜你完成跑酷:金币+25000";

        guideModleText[0] = "点击角色选择按钮";
        guideModleText[1] = "升级磁铁技能";
        guideModleText[2] = "金币升级";
        guideModleText[3] = "关闭界面";
        guideModleText[4] = "关闭界面";
        guideModleText[5] = "开启商城界面";
        guideModleText[6] = "开启道具";
        guideModleText[7] = "点击购买";
        guideModleText[8] = "关闭商城界面";

        FindTransFormObj();
    }

    public void DestoryInstantiatObj()
    {
        if (null != curInstantiatObj)
        {
            // Nulling the reference makes a repeated call do nothing, which several steps rely on
            // when they call it twice in a row.
            Destroy(curInstantiatObj);
            curInstantiatObj = null;
        }
    }

    /// <summary>
    /// newObj为克隆的对象 oldObj为被克隆的原对象
    /// </summary>
    public void InitNewobjInfo(GameObject newObj, GameObject oldObj, bool islocal)
    {
        // Parenting the copy to the guide box puts it in the guide layer, so hiding the box hides
        // the copy too.
        newObj.transform.parent = m_UIGuideBox;
        newObj.transform.localScale = Vector3.one;
        // True copies the local position, which matches the original's place only when the
        // original's parent shares the guide box's frame; UIGuide2_A and UIGuide6_B correct it
        // afterwards. False copies the world position.
        if (islocal)
        {
            newObj.transform.localPosition = oldObj.transform.localPosition;
        }
        else
        {
            newObj.transform.position = oldObj.transform.position;
        }
    }

    private void NewGuideStartGame()
    {
        GameObject go = GameObject.Find("UI Root/UI_MAIN/btn_start");
        DestoryInstantiatObj();
        curInstantiatObj = Instantiate(go) as GameObject;
        curInstantiatObj.transform.parent = m_UIGuideBox;
        curInstantiatObj.transform.localScale = Vector3.one;
        // The copy is raised 20 units above the original's local position.
        curInstantiatObj.transform.localPosition = go.transform.localPosition + new Vector3(0, 20, 0);
        curInstantiatObj.name = "New_" + go.name;
        // The real start button is deactivated so only the copy, with its own handler, can be
        // tapped.
        go.SetActive(false);
        m_FingerSpr.transform.localPosition = curInstantiatObj.transform.localPosition + new Vector3(30, -80, 0);
        // The body gets depth 82 and its inner sprite 88, keeping the label sprite on top.
        curInstantiatObj.GetComponent<UISprite>().depth = 82;
        curInstantiatObj.transform.FindChild("Sprite").GetComponent<UISprite>().depth = 88;
        curInstantiatObj.GetComponent<UIButton>().onClick.Clear();
        EventDelegate.Add(curInstantiatObj.GetComponent<UIButton>().onClick, TestStartGame);
        m_GuideLab.text = "先来跑一局!";
    }

    private void TestStartGame()
    {
        // The target scene is set before the loading scene is loaded.
        GameInfo.ScenceName = "Scene_1";
        Application.LoadLevel("SenceLoading");
    }

    void Update ()
    {

    }

}
