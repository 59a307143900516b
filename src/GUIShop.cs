/*
 * Builds and runs a shop window with two switchable lists: a fixed set of purchasable entries
 * created once in Show, and a list of owned property items rebuilt from the counts in
 * GameSetting.s_dicPropertyInfo. A buy click passes the entry's index to OnPurchase, which stores
 * the entry in m_cSelectItem and runs OnMakeSure. Diamond prices are charged and credited at once.
 * Real-money prices start an external payment whose result arrives later in MakeSurePay, which
 * reads the same m_cSelectItem. OnBack shrinks the window, destroys it and hands control to the
 * caller's callback, the top bar's callback or the main menu, in that order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Game.Base;

/// <summary>
/// Shop window with two lists toggled by OnChangeList: the fixed shop entries are parented under
/// m_cList, the property items under m_cList_1.
/// </summary>
public class GUIShop : GUIBase
{
    public delegate void CallBack();

    /// <summary>
    /// Set by Show(CallBack); OnBack calls it once after the window is destroyed and then clears
    /// it, and it takes precedence over the other return targets.
    /// </summary>
    public CallBack m_delCallBack;

    /// <summary>
    /// Prefab for property rows, loaded in Show before the first UpdateList; UpdateList
    /// instantiates it only when m_cList_1 has fewer children than entries.
    /// </summary>
    private Object m_objPropItem;

    private Transform m_cList;
    private Transform m_cList_1;

    private UISprite m_sprShop;
    private UISprite m_sprProp;

    private UIButton m_btnShop;
    private UIButton m_btnProp;

    /// <summary>
    /// True while the property list (m_cList_1) is visible and false while the shop list (m_cList)
    /// is; OnChangeList flips it and derives every visibility and button state from it.
    /// </summary>
    private bool m_flag;

    /// <summary>
    /// Entry of the last buy click. It must survive until MakeSurePay runs, because a real-money
    /// purchase credits goods only when the payment result comes back.
    /// </summary>
    private ShopData m_cSelectItem;

    private List<ShopData> m_lstShop = new List<ShopData>();

    private List<PropertyData> m_lstProperty = new List<PropertyData>();

    /// <summary>
    /// Row components in the same order as m_lstShop, since both are filled by the same loop.
    /// </summary>
    private List<ShopItem> m_lstShopItem = new List<ShopItem>();

    public GUIShop(GUIManager gui)
        : base(gui, GUI_DEFINE.GUIID_SHOP, GUILAYER.GUI_PANEL)
    {
    }

    #region 通用

    /// <summary>
    /// Builds the window on the first call only. Every call then sets m_flag to true so that
    /// OnChangeList toggles it to false, which opens on the shop list with the property button
    /// enabled.
    /// </summary>
    public override void Show()
    {
        base.Show();

        if (this.m_cGUIObject == null)
        {
            Object objGUI = Resources.Load("UI/UI_SHOP");
            this.m_cGUIObject = (GameObject)GameObject.Instantiate(objGUI);
            m_objPropItem = Resources.Load("UI/UI_PROPERTY_ITEM");
            
            Transform cTransGUI = m_cGUIObject.transform;
            // Parented under the scene's UI Root with zeroed position and unit scale so the prefab
            // keeps its authored layout.
            cTransGUI.parent = GameObject.Find("UI Root").transform;
            cTransGUI.localPosition = Vector3.zero;
            cTransGUI.localScale = Vector3.one;
            cTransGUI = cTransGUI.FindChild("shop");

            Transform cTrans = cTransGUI.FindChild("btn_back");
            UIButton cBtn_back = cTrans ? cTrans.GetComponent<UIButton>() : null;
            EventDelegate.Add(cBtn_back.onClick, OnBack);
            m_cList = cTransGUI.FindChild("list");
            m_cList_1 = cTransGUI.FindChild("list_1");

            m_lstProperty = new List<PropertyData>();

            // One property row per key in the settings dictionary; each row's data and count come
            // from GetPropInfo.
            foreach (var key in GameSetting.s_dicPropertyInfo.Keys)
            {
                m_lstProperty.Add(GetPropInfo(key));
            }
            
            // Sorts by PriceType from highest to lowest, then by Price ascending within the same
            // PriceType; for example (type 2, 300), (type 1, 50), (type 2, 100) come out as (2,
            // 100), (2, 300), (1, 50).
            var linqres = from pd in m_lstProperty orderby pd.PriceType descending, pd.Price select pd;
            m_lstProperty = new List<PropertyData>(linqres);

             UpdateList(m_lstProperty);

            //商店初始化
             m_lstShop = new List<ShopData>();
             // The shop entries are fixed here, and their order gives the index each buy button
             // passes to OnPurchase.
             m_lstShop.Add(new ShopData(20001, 2, 0, 1, (int)GoodsType.Energy));
             m_lstShop.Add(new ShopData(20002, 8, 0, 5, (int)GoodsType.Energy));
             m_lstShop.Add(new ShopData(20003, 6, 0, 150, (int)GoodsType.Diamond));
             m_lstShop.Add(new ShopData(20004, 30, 0, 1000, (int)GoodsType.Diamond));
             m_lstShop.Add(new ShopData(20007, 10, 0, 150000, (int)GoodsType.Gold));
             m_lstShop.Add(new ShopData(20008, 10, 0, 1, (int)GoodsType.DoubleGold));
             m_lstShop.Add(new ShopData(20009, 2, 0, 1, (int)GoodsType.Random));

            objGUI = Resources.Load("UI/UI_SHOP_ITEM");
            // Each row's buy button gets a GUIComponentEvent carrying its loop index i, so
            // OnPurchase can look the entry up in m_lstShop directly.
            for (int i = 0; i < m_lstShop.Count; i++)
            {
                GameObject obj = GameObject.Instantiate(objGUI) as GameObject;
                Transform trans = obj.transform;
                trans.parent = m_cList;
                trans.localPosition = Vector3.zero;
                trans.localScale = Vector3.one;
                ShopItem item = trans.GetComponent<ShopItem>();
                m_lstShopItem.Add(item);
                GUIComponentEvent cEvent = trans.FindChild("btn_buy").gameObject.AddComponent<GUIComponentEvent>();
                cEvent.AddIntputDelegate(OnPurchase, new object[] { i });
                item.SetData(m_lstShop[i]);
            }

            cTrans = cTransGUI.FindChild("btn_shop");
            m_btnShop = cTrans ? cTrans.GetComponent<UIButton>() : null;
            // Both tab buttons share OnChangeList, which is a toggle; only the button for the
            // hidden list is enabled, so a click switches to the other list.
            if (m_btnShop)
            {
                EventDelegate.Add(m_btnShop.onClick, OnChangeList);
            }

            // The sprite is read from the same transform as the button so OnChangeList can swap
            // its image along with the enabled state.
            m_sprShop = cTrans ? cTrans.GetComponent<UISprite>() : null;

            cTrans = cTransGUI.FindChild("btn_prop");
            m_btnProp = cTrans ? cTrans.GetComponent<UIButton>() : null;
            if (m_btnProp)
            {
                EventDelegate.Add(m_btnProp.onClick, OnChangeList);
            }

            m_sprProp = cTrans ? cTrans.GetComponent<UISprite>() : null;

            cTrans = this.m_cGUIObject.transform.FindChild("bg");
            UITexture bg = cTrans ? cTrans.GetComponent<UITexture>() : null;
            if (bg)
            {
                // Stretches the background texture to the full screen size held in UIData.
                bg.width = UIData.ScreenWidth;
                bg.height = UIData.ScrrenHeight;
            }

            cTransGUI = null;
            cTrans = null;
            bg = null;

            base.UISelfAdaption();

            // Opening animation: the lists' common parent scales from zero to full size in 0.3
            // seconds.
            TweenScale cTweenScale = m_cList.parent.gameObject.AddComponent<TweenScale>();
            cTweenScale.from = Vector3.zero;
            cTweenScale.to = Vector3.one;
            cTweenScale.duration = 0.3f;

            GUITopMono.TopShow();
            cTweenScale = null;
        }
        
        m_flag = true;
        this.OnChangeList();

    }

    /// <summary>
    /// Rebuilds item data from the current counts into the existing property items.
    /// </summary>
    public void UpdatePropertyList()
    {
        // Does nothing before the window exists, because m_cList_1 and the row prefab are only set
        // up in Show.
        if (this.m_cGUIObject == null)
        {
            return;
        }
        // Rebuilds the entries in the dictionary's key order, so counts changed elsewhere show up
        // in the rows that already exist.
        m_lstProperty.Clear();

        foreach (var key in GameSetting.s_dicPropertyInfo.Keys)
        {
            m_lstProperty.Add(GetPropInfo(key));
        }
        UpdateList(m_lstProperty);
    }

    /// <summary>
    /// Show builds or re-opens the window; the callback is then stored for OnBack to run once on
    /// close.
    /// </summary>
    public void Show(CallBack callback)
    {
        Show();
        this.m_delCallBack = callback;
    }

    /// <summary>
    /// Builds the row data for a property ID from fixed per-ID values plus the current owned count
    /// read from GameSetting.s_dicPropertyInfo. An ID without a case logs an error and returns a
    /// default PropertyData, which UpdateList still shows as a row.
    /// </summary>
    private PropertyData GetPropInfo(int typeid)
    {
        switch (typeid)
        {
            case 10001:
                PropertyData magnet = new PropertyData(10001, GameSetting.s_dicPropertyInfo[typeid], 10000, 2, "磁铁", "吸收周围金币");
                return magnet;
            case 10002:
                PropertyData shield = new PropertyData(10002, GameSetting.s_dicPropertyInfo[typeid], 20000, 2, "护盾", "抵消一次碰撞伤害");
                return shield;
            case 10003:
                PropertyData revive = new PropertyData(10003,GameSetting.s_dicPropertyInfo[typeid],100, 1,"绿蘑菇","使用后免费复活一次");
                return revive;
            case 10004:
                PropertyData doublelife = new PropertyData(10004, GameSetting.s_dicPropertyInfo[typeid], 20, 1, "疾奔", "使用后狂奔一段距离");
                return doublelife;
            default:
                Debug.LogError("PropertyID is error！");
                return new PropertyData();
        }
    }

    /// <summary>
    /// Existing property items are reused and only missing ones instantiated; surplus items are
    /// hidden.
    /// </summary>
    void UpdateList(List<PropertyData> list) { 

        // An empty list returns at once, leaving the existing rows of m_cList_1 as they are.
        if(list.Count == 0){
            return ;
        }

        // n is both the index into the existing children and the count of rows used. For example,
        // 4 entries with 6 children reuse children 0 to 3 and hide 4 and 5, while 4 entries with 2
        // children reuse 2 and instantiate 2.
        int n = 0;
        foreach (var it in list)
        {
            Transform trans;
            if (n < m_cList_1.childCount)
            {
                trans = m_cList_1.GetChild(n);
                // Reactivates a row that a previous, shorter update may have hidden.
                trans.gameObject.SetActive(true);
            }
            else
            {
                GameObject obj = GameObject.Instantiate(m_objPropItem) as GameObject;
                trans = obj.transform;
                trans.parent = m_cList_1;
                trans.localScale = Vector3.one;
            }
            // Each row is named after its property ID.
            trans.name = it.TypeID.ToString();
            PropertyItem item = trans.GetComponent<PropertyItem>();
            item.SetData(it);
            n ++;
        }

        // Hides rows left over from a longer earlier list instead of destroying them, so a later,
        // longer list can reuse them.
        for (; n < m_cList_1.childCount; ++n)
        { 
            m_cList_1.transform.GetChild(n).gameObject.SetActive(false);
        }
    }
    #endregion


    #region 回调
    /// <summary>
    /// Worked example: with m_flag false, the toggle sets it true, hides m_cList, shows m_cList_1,
    /// disables the prop button and enables the shop button.
    /// </summary>
    public void OnChangeList()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);
        m_flag = !m_flag;
        m_cList.gameObject.SetActive(!m_flag);
        m_cList_1.gameObject.SetActive(m_flag);
        m_sprProp.spriteName = m_flag ? "btn_daoju_0" : "btn_daoju_1";
        m_btnProp.isEnabled = !m_flag;
        m_sprShop.spriteName = m_flag ? "btn_baozang_1" : "btn_baozang_0";
        m_btnShop.isEnabled = m_flag;
    }

    public void OnBack()
    {
        SoundController.Play((int)SoundEffectType.SoundClick);

        // The closing animation mirrors the opening one, scaling the list parent from full size to
        // zero in 0.3 seconds; the window is destroyed only when the tween finishes.
        TweenScale TS = m_cList.parent.gameObject.AddComponent<TweenScale>();
        TS.from = Vector3.one;
        TS.to = Vector3.zero;
        TS.duration = 0.3f;
        // Return target order: the caller's one-shot callback, else the top bar's callback, else
        // the main menu.
        TS.AddOnFinished(delegate() {
            Destory();
            if (m_delCallBack != null)
            {
                m_delCallBack();
                m_delCallBack = null;
            }
            else if (GUITopMono.s_deleCallBack != null)
            {
                GUITopMono.s_deleCallBack();
            }
            else
            {
                GUIMainMono.Show();
            }
        });
        // ResetToBeginning restarts the tween from its start value, so the finished callback fires
        // after a full shrink.
        TS.ResetToBeginning();
        TS.enabled = true;

        TS = null;
    }

    void OnPurchase(GUI_INPUT_INFO info, object[] args)
    {
        // Only clicks count; other input types on the buy button are ignored.
        if (info.m_eType != GUI_INPUT_INFO.GUI_INPUT_TYPE.CLICK)
        {
            return;
        }
        // Ignores new purchases while MainApp.s_bPay is set, which OnMakeSure sets when it starts
        // a payment.
        if (MainApp.s_bPay)
        {
            return;
        }
        // args[0] is the boxed row index given when the button was created.
        int index = (int)args[0];
        ShopData data = m_lstShop[index];
        Debug.Log(data.GoodsType);
        m_cSelectItem = data;
         OnMakeSure();
        
    }
    

    /// <summary>
    /// Spends and credits for m_cSelectItem. Real-money entries hand off to the platform payment
    /// and return. Diamond entries are charged here and then fall through, like any other non-money
    /// price type, to the crediting below.
    /// </summary>
    void OnMakeSure()
    {
        // Blocks buying the entry with ID 20008 once GameSetting.s_bDoubleGold is already set,
        // with an error sound and a tip.
        if (GameSetting.s_bDoubleGold && m_cSelectItem.TypeID == 20008)
        {
            SoundController.Play((int)SoundEffectType.SoundError);
            GUITips.ShowInfo("您已拥有永久双倍金币", 2);
            return ;
        }

        //花费现金，并调用支付
        if (m_cSelectItem.PriceType == (int)PayType.Money)
        {
            SoundController.Play((int)SoundEffectType.SoundClick);
            Debug.Log("cost money");
            // MakeSurePay is registered before CallPay so the payment result can be routed to it;
            // goods for money purchases are credited only there.
            MainApp.s_delPayCallBack = MakeSurePay;
            string is_mf = string.Empty;
            // Chooses the code string passed to GameSetting.CallPay from the entry's ShopItemType;
            // a type without a case passes an empty string.
            switch (m_cSelectItem.TypeID)
            { 
                case (int)ShopItemType.ShopItem_CHESTGIFT:
                    is_mf = "015";
                    break;
                case (int)ShopItemType.ShopItem_FRIENDGIFT:
                    is_mf = "016";
                    break;
                case (int)ShopItemType.ShopItem_10DIAMOND:
                    is_mf = "001";
                    break;
                case (int)ShopItemType.ShopItem_50DIAMOND:
                    is_mf = "002";
                    break;
                case (int)ShopItemType.ShopItem_150DIAMOND:
                    is_mf = "019";
                    break;
                case (int)ShopItemType.ShopItem_DOUBLEGOLD:
                    is_mf = "003";
                    break;
                case (int)ShopItemType.ShopItem_RANDOM:
                    is_mf = "022";
                    break;
                default:
                    break;
            }
            // s_bPay is set before the call so OnPurchase ignores further buy clicks while this
            // payment is pending.
            MainApp.s_bPay = true;
            GameSetting.CallPay(is_mf);
            return;
        }
        else if (m_cSelectItem.PriceType == (int)PayType.Diamond)
            //花费钻石
        {
            // With too few diamonds nothing is charged. For example, holding 5 diamonds for a
            // price of 6 opens the shortage window. If it reports true, 600 diamonds are added and
            // saved, but the purchase is not repeated, so the player must press buy again.
            if (GameSetting.s_iDiamondNumber < m_cSelectItem.Price)
            {
                SoundController.Play((int)SoundEffectType.SoundError);
                GUIOverFlowGift.Show(ConditionType.Shortage, delegate(bool flag)
                {
                    if (flag)
                    {
                        GameSetting.s_iDiamondNumber += 600;
                        GameSetting.SaveDiamondNumber();
                        GUITopMono.UpdateData();
                    }
                });
                return;
            }
            // Deducted and saved before crediting; with 30 diamonds held and a price of 6, the
            // stored total becomes 24 before the goods are added.
            GameSetting.s_iDiamondNumber -= m_cSelectItem.Price;
            GameSetting.SaveDiamondNumber();
        }
        SoundController.Play((int)SoundEffectType.SoundShop);
        // Credits gold, diamonds or energy by GoodsNumber and saves that value; other goods types
        // get only the purchase sound and the top-bar refresh here.
        if (m_cSelectItem.GoodsType == (int)GoodsType.Gold)
        {
            GameSetting.s_iGoldNumber += m_cSelectItem.GoodsNumber;
            GameSetting.SaveGoldNumber();
        }
        else if (m_cSelectItem.GoodsType == (int)GoodsType.Diamond)
        {
            GameSetting.s_iDiamondNumber += m_cSelectItem.GoodsNumber;
            GameSetting.SaveDiamondNumber();
        }
        else if (m_cSelectItem.GoodsType == (int)GoodsType.Energy)
        {
            GameSetting.s_iPowerNumber += m_cSelectItem.GoodsNumber;
            GameSetting.SavePowerNumber();
        }
        // Refreshes the top bar so the new balances show.
        GUITopMono.UpdateData();
    }

    /// <summary>
    /// Payment result handler registered by OnMakeSure. A false flag or no selected entry credits
    /// nothing; otherwise the goods of m_cSelectItem are added and saved according to GoodsType.
    /// </summary>
    public void MakeSurePay(bool flag)
    {
        if (!flag)
        {
            return;
        }
        if (m_cSelectItem == null)
        {
            return;
        }
        //花钱成功后,发放物品
        //发放钻石
        if (m_cSelectItem.GoodsType == (int)GoodsType.Diamond)
        {
            GameSetting.s_iDiamondNumber += m_cSelectItem.GoodsNumber;
            GameSetting.SaveDiamondNumber();
        }
        //发放金币
        else if (m_cSelectItem.GoodsType == (int)GoodsType.Gold)
        {
            GameSetting.s_iGoldNumber += m_cSelectItem.GoodsNumber;
            GameSetting.SaveGoldNumber();
        }
        //发放体力
        else if (m_cSelectItem.GoodsType == (int)GoodsType.Energy)
        {
            GameSetting.s_iPowerNumber += (int)m_cSelectItem.GoodsNumber;
            GameSetting.SavePowerNumber();
        }
        //发放双倍生命
        else if (m_cSelectItem.GoodsType == (int)GoodsType.Life)
        {
            // Life, Revive and Magnet goods add to the owned counts of property IDs 10004, 10003
            // and 10001, then save the whole property table.
            GameSetting.s_dicPropertyInfo[10004] += m_cSelectItem.GoodsNumber;
            GameSetting.SavePropertyInfo();
        }
        //发放红蘑菇
        else if (m_cSelectItem.GoodsType == (int)GoodsType.Revive)
        {
            GameSetting.s_dicPropertyInfo[10003] += m_cSelectItem.GoodsNumber;
            GameSetting.SavePropertyInfo();
        }
        //发放磁铁
        else if (m_cSelectItem.GoodsType == (int)GoodsType.Magnet)
        {
            GameSetting.s_dicPropertyInfo[10001] += m_cSelectItem.GoodsNumber;
            GameSetting.SavePropertyInfo();
        }
        //发放双倍金币
        else if (m_cSelectItem.GoodsType == (int)GoodsType.DoubleGold)
        {
            // Double gold is a flag, not a count, so buying it only sets and saves s_bDoubleGold.
            GameSetting.s_bDoubleGold = true;
            GameSetting.SaveDoubleGold();
        }
        else if (m_cSelectItem.GoodsType == (int)GoodsType.Random)
        {
            // Random.Range with int arguments excludes the upper bound, so the reward is 20 to 90
            // diamonds inclusive.
            int rand = Random.Range(20, 91);
            GameSetting.s_iDiamondNumber += rand;
            GameSetting.SaveDiamondNumber();
            GUITips.ShowInfo("恭喜您获得了[FFE803]" + rand.ToString() + "[-]钻石!", 2);
        }
        GUITopMono.UpdateData();
    }

    private void OnCancel()
    {
    }

    #endregion

    #region 通用接口

    /// <summary>
    /// Runs the base teardown, then drops the list root and row prefab and empties the entry and
    /// property lists; Show creates fresh lists when it builds the window.
    /// </summary>
    public override void Destory()
    {
        base.Destory();
        this.m_cList = null;
        this.m_objPropItem = null;
        this.m_lstProperty.Clear();
        this.m_lstShop.Clear();

    }

    /// <summary>
    /// Deactivates the window object, if it exists, before the base hide runs.
    /// </summary>
    public override void Hiden()
    {
        if (this.m_cGUIObject != null)
        {
            m_cGUIObject.gameObject.SetActive(false);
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

    #endregion


}
