/*
 * Runs the main menu screen. Start finds the child widgets and sibling panels, places the buttons
 * relative to the screen size and wires their click handlers. It also creates fifteen 3D hero
 * models in a 5×3 grid, and only the model of the previewed variant is ever active.
 * GameSetting.s_arrHeroSelect[0] holds the 1-based hero family and [1] the saved variant.
 * m_selectItem is the variant being previewed, which can differ from the saved one until the
 * player chooses it. Nearly every handler returns early while MainApp.s_bPay is set; purchases set
 * that flag, call GameSetting.CallPay and store their result handler in MainApp.s_delPayCallBack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Base;

/// GUIMain<br/>
///功能：首界面<br/>
public class GUIMainMono : MonoBehaviour
{
    /// <summary>
    /// Set in Start to the running instance. The static Show, Hiden and WaitShow forward to it and
    /// do nothing while it is still null.
    /// </summary>
    private static GUIMainMono ms_this = null;
    private GameObject m_cWaiting;
    /// <summary>
    /// Filled in Start in the child order of roleproperty/avatar. The slot index is the variant
    /// number used in sprite names and as the column of m_arrHero.
    /// </summary>
    private Transform[] m_arrAvatar = new Transform[3];
    private UISprite[] m_arrAvatarSprite = new UISprite[3];
    private UIButton[] m_arrAvatarBtnSprite = new UIButton[3];
    /// <summary>
    /// Local position and rotation given to every hero model under the "3D" object, so all fifteen
    /// models stand on the same spot.
    /// </summary>
    private Vector3 m_vecHeroPosition = new Vector3(-0.6f, -0.1f, 3.79f);
    private Vector3 m_vecHeroRotation = new Vector3(16.1f, 167f, -0.28f);
    private Vector3 m_leftPoint;
    private Vector3 m_centerPoint;
    private Vector3 m_rightPoint;
    private UISprite m_cName;
    private UISprite m_cPriceType;
    /// <summary>
    /// The row is the hero family minus one (0–4) and the column is the variant (0–2). Start fills
    /// it from a flat index i as [i / 3, i % 3]; for example, i = 7 loads ACTOR/3_1 into [2,1].
    /// </summary>
    public static GameObject[,] m_arrHero=new GameObject[5,3];
    private UISprite m_sprBtnChoose;
    private UISprite m_sprAvatarPrice;
    private UISprite m_sprRoleName;
    private UISprite m_sprDesc;
    private UISprite m_sprTitle;
    private UISprite m_sprBuyNewPlayerGift;
    private UILabel m_labAvatarPrice;
    private GameObject m_cAvatarPrice;
    private Transform m_cGift;
    private Transform m_cSelect;
    public static bool s_bFlag;
    /// <summary>
    /// The HeroTable whose ID equals the current family. It is assigned by _Show and indexed by
    /// variant for PriceType and Price; if no table matches, it keeps its previous value.
    /// </summary>
    private HeroTable m_cHeroTable=null;
    /// <summary>
    /// The previewed variant. It only becomes the saved choice when OnChooseOrUnlock writes it into
    /// s_arrHeroSelect[1].
    /// </summary>
    private int m_selectItem = 0;
    public int SelectItem
    {
        get { return m_selectItem; }
    }

    private UIButton m_cBtnChoose;
    private bool m_IsLock;
    private GameObject m_cNewPlayerGift;
    private GameObject m_cRunGift;
    private GameObject m_cPurchase;
    private GameObject m_cRolePrice;
    private UILabel m_labRolePrice;
    private GameObject m_cAvatarName;
    private UISprite m_sprAvatarName;

    public delegate void PurchaseCallBack();
    /// <summary>
    /// Runs once when the purchase dialog's btn_sure is pressed and is then cleared, so a later
    /// confirm cannot replay it.
    /// </summary>
    public static PurchaseCallBack s_delCallBack=null;
    /// <summary>
    /// Set by _Hiden. While it is true, _Show snaps the preview back to the saved variant; _Show
    /// itself never clears it.
    /// </summary>
    private bool m_bFlag = false;

	private void Start() 
    {
        ms_this = this;
        s_bFlag = true;
        // Reserves 560 units for the bottom row and splits the remaining width into six equal
        // gaps. For a width of 1280: fSpace = 120, btn_achievement x = 120 + 56 − 640 = −464, and
        // btn_menu x = 640 − 120 − 56 = 464.
        float fSpace = (UIData.ScreenWidth - 560.0f) / 6.0f;
        Transform trans=null;
        UIButton button = null;
        Transform trans_shop = null;
        Transform trans_start = null;
        UITexture sprite_bg = null;

        Transform parent = this.transform.parent;
        // The gift panels, the purchase dialog and the waiting overlay are siblings of this
        // object, so they are looked up from the parent and not from this transform.
        m_cNewPlayerGift = parent.FindChild("UI_NEWPLAYERGIFT").gameObject;
        m_cRunGift = parent.FindChild("UI_RUNGIFT").gameObject;
        m_cPurchase = parent.FindChild("UI_PURCHASE").gameObject;
        m_cPurchase.SetActive(false);

        m_cWaiting = parent.FindChild("WAITING").gameObject;
        m_cWaiting.SetActive(false);

        trans_shop = this.transform.FindChild("btn_shop");
        // UIData.ScrrenHeight / 2 is the bottom edge, so y = 100 − H/2 puts the bottom button row
        // 100 units above it; shop sits at x = 0.
        trans_shop.localPosition = new Vector3(0, 100 - UIData.ScrrenHeight / 2f, 0);
        button = trans_shop != null ? trans_shop.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnShopShow);
        }

        trans = this.transform.FindChild("btn_menu");
        trans.localPosition = new Vector3(UIData.ScreenWidth / 2f - fSpace - 56, 100 - UIData.ScrrenHeight / 2f, 0);
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnMenuShow);
        }

        trans_start = this.transform.FindChild("btn_start");
        button = trans_start != null ? trans_start.GetComponent<UIButton>() : null;
        // The start handler is attached only when neither guide flag is set. During a guide,
        // NewPlayerGrideFinished attaches it later.
        if (button != null&&GameSetting.s_bNewGuide==false && GameSetting.s_bUINewGuide == false)
        {
            EventDelegate.Add(button.onClick, OnGameStart);
        }
        // The collider is enabled even when no click handler was attached.
        trans_start.GetComponent<BoxCollider>().enabled = true;
        trans_start.localPosition = new Vector3(-165, 300 - UIData.ScrrenHeight / 2, 0);

        trans = this.transform.FindChild("btn_challenge");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnChallenge);
        }
        trans.localPosition = new Vector3(165, 300 - UIData.ScrrenHeight / 2, 0);

        trans = this.transform.FindChild("btn_clear");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnClear);
        }

        trans = this.transform.FindChild("btn_rank");
        trans.localPosition = new Vector3(UIData.ScreenWidth / 2f - fSpace * 2 - 56 * 3, 100 - UIData.ScrrenHeight / 2f, 0);
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnRankingShow);
        }

        // The select marker is reparented under the avatar slot whose index equals m_selectItem,
        // which is still 0 here. _Show moves it to the saved variant once Start finishes.
        m_cSelect = this.transform.FindChild("roleproperty/avatar/select");
        trans = this.transform.FindChild("roleproperty/avatar");
        if (trans != null)
        {
            int index = 0;
            GUIComponentEvent[] arrBtn = trans.GetComponentsInChildren<GUIComponentEvent>();
            foreach (var each in arrBtn)
            {
                if (index == m_selectItem)
                {
                    m_cSelect.parent = each.transform;
                    m_cSelect.localPosition = Vector3.zero;
                    m_cSelect.localScale = Vector3.one;
                }
                m_arrAvatar[index] = each.transform;
                m_arrAvatarSprite[index] = m_arrAvatar[index].GetComponent<UISprite>();

                // The sprite name is "avatar_{family}_{slot}"; for family 2, slot 1 gives
                // "avatar_2_1". The normal, hover and pressed sprites all get the same name, so
                // the button looks the same in every state.
                m_arrAvatarSprite[index].spriteName = "avatar_" + GameSetting.s_arrHeroSelect[0] + "_" + index;

                m_arrAvatarBtnSprite[index] = m_arrAvatar[index].GetComponent<UIButton>();
                m_arrAvatarBtnSprite[index].normalSprite = "avatar_" + GameSetting.s_arrHeroSelect[0] + "_" + index;
                m_arrAvatarBtnSprite[index].hoverSprite = "avatar_" + GameSetting.s_arrHeroSelect[0] + "_" + index;
                m_arrAvatarBtnSprite[index].pressedSprite = "avatar_" + GameSetting.s_arrHeroSelect[0] + "_" + index;

                // The slot index comes back as args[0] in OnChangeRoleAvatar.
                each.AddIntputDelegate(OnChangeRoleAvatar, index);
                ++index;
            }
        }

        trans = this.transform.FindChild("roleproperty");
        // The property panel's x is measured in from the right edge (W/2 − 217).
        trans.localPosition = new Vector3(UIData.ScreenWidth / 2f - 50 - 159 - 8, 100);
        trans = this.transform.FindChild("roleproperty/btn_unlock");
        if (trans != null)
        {
            m_cBtnChoose = trans.GetComponent<UIButton>();
            if (button != null)
            {
                EventDelegate.Add(m_cBtnChoose.onClick, OnChooseOrUnlock);
            }
        }
        trans = this.transform.FindChild("roleproperty/btn_unlock/choose");
        m_sprBtnChoose = trans.GetComponent<UISprite>();
        trans = this.transform.FindChild("roleproperty/btn_unlock/money");
        m_cRolePrice = trans != null ? trans.gameObject : null;
        trans = this.transform.FindChild("roleproperty/btn_unlock/money/Label");
        m_labRolePrice = trans != null ? trans.GetComponent<UILabel>() : null;

        m_cAvatarPrice = this.transform.FindChild("roleproperty/btn_unlock/price").gameObject;
        m_sprAvatarPrice =m_cAvatarPrice.transform.GetComponent<UISprite>();
        m_labAvatarPrice = m_cAvatarPrice.GetComponentInChildren<UILabel>();

        trans = this.transform.FindChild("roleproperty/btn_changerole");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnChangeRole);
        }

        trans = this.transform.FindChild("roleproperty/spr_rolename");
        m_sprRoleName = trans != null ? trans.GetComponent<UISprite>() : null;
        trans = this.transform.FindChild("roleproperty/title");
        m_sprTitle = trans != null ? trans.GetComponent<UISprite>() : null;
        trans = this.transform.FindChild("roleproperty/title/spr_desc");
        m_sprDesc = trans != null ? trans.GetComponent<UISprite>() : null;

        trans = this.transform.FindChild("roleproperty/avatarname");
        m_cAvatarName = trans != null ? trans.gameObject : null;
        trans = this.transform.FindChild("roleproperty/avatarname/Sprite");
        m_sprAvatarName = trans != null ? trans.GetComponent<UISprite>() : null;

        // Gift buttons 1 and 2 open their panels and hide the current hero model, because the 3D
        // model would otherwise show in front of the panel. The matching btn_close handlers show
        // the model again.
        m_cGift = this.transform.FindChild("gift");
        trans = m_cGift.FindChild("1");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, delegate()
            {
                SoundController.Play((int)SoundEffectType.SoundClick);
                m_cNewPlayerGift.SetActive(true);
                // The buy button's sprite reflects whether the one-time new-player gift has
                // already been bought.
                m_sprBuyNewPlayerGift.spriteName = GameSetting.s_bBuyNewPlayerGift == true ? "yigoumai" : "goumai";
                m_sprBuyNewPlayerGift.MakePixelPerfect();
                m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);
            });
        }

        trans = m_cGift.FindChild("2");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, delegate()
            {
                SoundController.Play((int)SoundEffectType.SoundClick);
                m_cRunGift.SetActive(true);
                m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);
            });
        }

        trans = m_cGift.FindChild("3");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnBuyActivityGift);
        }

        trans = m_cNewPlayerGift.transform.FindChild("btn_close");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, delegate()
            {
                SoundController.Play((int)SoundEffectType.SoundClick);
                m_cNewPlayerGift.SetActive(false);
                m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(true);
            });
        }

        // This field is read by the gift "1" handler above. It is assigned before Start returns,
        // so it is set before any click can reach that handler.
        trans = m_cNewPlayerGift.transform.FindChild("btn_buy/Sprite");
        m_sprBuyNewPlayerGift = trans != null ? trans.GetComponent<UISprite>() : null;

        trans = m_cPurchase.transform.FindChild("btn_sure");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            // The confirm button of the purchase dialog hides the dialog and runs the pending
            // follow-up that a successful unlock left in s_delCallBack.
            EventDelegate.Add(button.onClick, delegate()
            {
                m_cPurchase.SetActive(false);
                if (s_delCallBack != null)
                {
                    s_delCallBack();
                    s_delCallBack = null;
                }
            });
        }


        trans = m_cNewPlayerGift.transform.FindChild("btn_buy");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnBuyNewPlayerGift);
        }
        // Both gift panels place their buy button 300 units above the bottom edge, at the same
        // height as btn_start.
        trans.localPosition = new Vector3(0, 300 - UIData.ScrrenHeight / 2, 0);

        trans = m_cRunGift.transform.FindChild("btn_close");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, delegate()
            {
                SoundController.Play((int)SoundEffectType.SoundClick);
                m_cRunGift.SetActive(false);
                m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(true);
            });
        }

        trans = m_cRunGift.transform.FindChild("btn_buy");
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnBuyGiftBox);
        }
        trans.localPosition = new Vector3(0, 300 - UIData.ScrrenHeight / 2, 0);

        m_cNewPlayerGift.SetActive(false);
        m_cRunGift.SetActive(false);

        // Loads "ACTOR/{i/3+1}_{i%3}" for i = 0..14; for example, i = 14 gives ACTOR/5_2 in
        // m_arrHero[4,2]. Root motion is turned off so animations do not drift a model from its
        // fixed spot. Every model starts inactive.
        for (int i = 0; i < 15; ++i)
        {
            UnityEngine.Object obj = Resources.Load("ACTOR/" + (i / 3 + 1) + "_" + (i % 3));
            GameObject item = UnityEngine.Object.Instantiate(obj) as GameObject;
            Transform trans2 = item.transform;
            // An object named "3D" must exist in the scene; it is looked up again on each pass.
            trans2.parent = GameObject.Find("3D").transform;
            trans2.localPosition = m_vecHeroPosition;
            trans2.localRotation = Quaternion.Euler(m_vecHeroRotation);
            trans2.localScale = new Vector3(0.06f, 0.06f, 0.06f);
            m_arrHero[i / 3, i % 3] = item;
            trans2.GetComponent<Animator>().applyRootMotion = false;
            item.SetActive(false);
        }
            
        trans = this.transform.FindChild("btn_achievement");
        trans.localPosition = new Vector3(fSpace + 56 - UIData.ScreenWidth / 2f, 100 - UIData.ScrrenHeight / 2f, 0);
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnAchieve);
        }

        trans = this.transform.FindChild("btn_task");
        trans.localPosition = new Vector3(fSpace * 2 + 56 + 112 - UIData.ScreenWidth / 2f, 100 - UIData.ScrrenHeight / 2f, 0);
        button = trans != null ? trans.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnTask);
        }

        // The background texture is stretched to the full screen size.
        trans = this.transform.FindChild("bg");
        sprite_bg = trans != null ? trans.GetComponent<UITexture>() : null;
        if (sprite_bg != null)
        {
            sprite_bg.width = UIData.ScreenWidth;
            sprite_bg.height = UIData.ScrrenHeight;
        }

        trans = null;
        button = null;
        trans_shop = null;
        trans_start = null;
        sprite_bg = null;


        #region UI指引 新手礼包显示
        // The gift group's x is −W/2 + 60 while the new-player gift is unbought and −W/2 − 60
        // after it is bought. For W = 1280 that is −580 or −700.
        if (GameSetting.s_bBuyNewPlayerGift == false)
        {
            m_cGift.localPosition = new Vector3(60-UIData.ScreenWidth/2f, UIData.ScrrenHeight/2f-150, 0);
        }
        else
        {
            m_cGift.localPosition = new Vector3(-60 - UIData.ScreenWidth / 2f, UIData.ScrrenHeight / 2f - 150, 0);
        }
        #endregion

        // On entry the saved variant is by definition the chosen one. The choose button is
        // therefore disabled, shows role_yixuanze, and both price widgets are hidden.
        m_cBtnChoose.isEnabled = false;
        m_sprBtnChoose.enabled = true;
        m_sprBtnChoose.spriteName = "role_yixuanze";
        m_sprBtnChoose.MakePixelPerfect();

        m_cAvatarPrice.SetActive(false);
        m_cRolePrice.SetActive(false);

        m_bFlag = false;

        // m_selectItem is synced to the saved variant before that variant's model is activated, so
        // the model matches the marker that _Show places.
        m_selectItem = GameSetting.s_arrHeroSelect[1];
        m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, GameSetting.s_arrHeroSelect[1]].SetActive(true);

        // m_bFlag is false at this point, so this _Show does not run the reset block meant for a
        // return from another screen.
        _Show();

        #region 挑战关卡回调
        // Runs a pending challenge callback left by MainApp and clears it, so it runs only once.
        if (MainApp.s_delChallengeCallBack != null)
        {
            MainApp.s_delChallengeCallBack();
            MainApp.s_delChallengeCallBack = null;
        }
        #endregion
	}

    /// <summary>
    /// The one-time new-player gift. It ignores taps during a payment and refuses once
    /// GameSetting.s_bBuyNewPlayerGift is true. Otherwise it marks a payment as in progress,
    /// requests product "007", and on success grants the rewards, saves them, refreshes the top bar
    /// and changes the buy sprite to yigoumai.
    /// </summary>
    private void OnBuyNewPlayerGift()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        SoundController.Play(0);

        if (GameSetting.s_bBuyNewPlayerGift == true)
        {
            GUITips.ShowInfo("新手特惠礼包只能购买一次!");
            return;
        }

        MainApp.s_bPay = true;
        GameSetting.CallPay("007");
        MainApp.s_delPayCallBack = delegate(bool flag)
        {
            if (flag == true)
            {
                GameSetting.s_bBuyNewPlayerGift = true;
                GameSetting.SaveNewPlayerGift();

                #region 财产信息
                // These property keys must already be in s_dicPropertyInfo, because += on a
                // missing Dictionary key throws KeyNotFoundException.
                GameSetting.s_dicPropertyInfo[10001] += 2;
                GameSetting.s_dicPropertyInfo[10003] += 2;
                GameSetting.SavePropertyInfo();
                #endregion

                #region 金币奖励
                GameSetting.s_iGoldNumber += 20000;
                GameSetting.SaveGoldNumber();
                #endregion

                #region 刷新UI信息
                GUITopMono.UpdateData();
                #endregion
                m_sprBuyNewPlayerGift.spriteName = "yigoumai";
                m_sprBuyNewPlayerGift.MakePixelPerfect();
            }
        };
    }

    /// <summary>
    /// Attaches OnGameStart to btn_start, the handler Start skipped while a guide flag was set. It
    /// does nothing during a payment.
    /// </summary>
    public void NewPlayerGrideFinished()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }

        UIButton button = null;
        Transform trans_start = this.transform.FindChild("btn_start");
        button = trans_start != null ? trans_start.GetComponent<UIButton>() : null;
        if (button != null)
        {
            EventDelegate.Add(button.onClick, OnGameStart);
        }
    }

    /// <summary>
    /// A repeatable gift purchase with product "008", with no one-time check. Each successful
    /// payment adds 5 to each of three property entries and 100000 gold, then saves both and
    /// refreshes the top bar.
    /// </summary>
    private void OnBuyGiftBox()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        SoundController.Play(0);
        MainApp.s_bPay = true;
        GameSetting.CallPay("008");
        MainApp.s_delPayCallBack = delegate(bool flag)
        {
            if (flag == true)
            {
                #region 财产信息
                GameSetting.s_dicPropertyInfo[10001] += 5;
                GameSetting.s_dicPropertyInfo[10002] += 5;
                GameSetting.s_dicPropertyInfo[10003] += 5;
                GameSetting.SavePropertyInfo();
                #endregion

                #region 金币奖励
                GameSetting.s_iGoldNumber += 100000;
                GameSetting.SaveGoldNumber();
                #endregion

                #region 刷新UI信息
                GUITopMono.UpdateData();
                #endregion
            }
        };
    }

    /// <summary>
    /// Hides the hero model while a GUITips message is shown; the tip's callback shows the same
    /// model again. m_selectItem is read again inside the callback, at the moment it runs.
    /// </summary>
    private void OnBuyActivityGift()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        SoundController.Play((int)SoundEffectType.SoundClick);
        m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);
        GUITips.ShowInfo("暂未开启,敬请期待!", 2,delegate(bool flag)
        {
            m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(true);
        });
    }

    /// <summary>
    /// Reacts only to CLICK input. It moves the marker to the clicked slot, swaps the active model
    /// and updates the description and name sprites. It then sets up the choose/unlock button from
    /// the variant's unlock state and price type, and finally sets the title. For example, with
    /// family 2 previewing 0 and slot 1 clicked, m_arrHero[1,0] is hidden, [1,1] is shown, and the
    /// description becomes "desc_2_1".
    /// </summary>
    private void OnChangeRoleAvatar(GUI_INPUT_INFO input,params object[] args)
    {
        if (input.m_eType == GUI_INPUT_INFO.GUI_INPUT_TYPE.CLICK)
        {
            if (MainApp.s_bPay == true)
            {
                return;
            }
            SoundController.Play((int)SoundEffectType.SoundClick);
            // The click sound has already played when a null args returns here. Clicking the slot
            // that is already previewed also changes nothing.
            if (args == null) return;
            int index = (int)args[0];
            if (m_selectItem == index) return;

            m_cSelect.parent = m_arrAvatar[index];
            m_cSelect.localPosition = Vector3.zero;
            m_cSelect.localScale = Vector3.one;

            m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);
            m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, index].SetActive(true);
            m_selectItem = index;
            m_sprDesc.spriteName = "desc_" + GameSetting.s_arrHeroSelect[0] + "_" + m_selectItem;
            m_sprDesc.MakePixelPerfect();

            // Variant 0 has no avatar-name label, so the label object is hidden for it.
            if (m_selectItem != 0)
            {
                m_cAvatarName.SetActive(true);
                m_sprAvatarName.spriteName = "avatarname_" + GameSetting.s_arrHeroSelect[0] + "_" + m_selectItem;
            }
            else
            {
                m_cAvatarName.SetActive(false);
            }

            HeroProperty hp = GameSetting.GetHeroProperty(new int[]{GameSetting.s_arrHeroSelect[0],index});
            // For an unlocked variant, the button is disabled with role_yixuanze if it is already
            // the saved choice. Otherwise it is enabled with role_xuanze so the player can choose
            // it.
            if (hp.Unlock==true)
            {
                m_sprBtnChoose.enabled = true;
                if (GameSetting.s_arrHeroSelect[1] == m_selectItem)
                {
                    m_cBtnChoose.isEnabled = false;
                    m_sprBtnChoose.spriteName = "role_yixuanze";
                }
                else
                {
                    m_cBtnChoose.isEnabled = true;
                    m_sprBtnChoose.spriteName = "role_xuanze";
                }
                m_sprBtnChoose.MakePixelPerfect();

                m_cAvatarPrice.SetActive(false);
                m_cRolePrice.SetActive(false);
            }
            else
            {
                m_cBtnChoose.isEnabled = true;
                // For a locked variant, PriceType 0 shows the goumai_da sprite and the
                // m_cRolePrice label with Price + ".00" (Price 6 shows "6.00"). Any other type
                // hides the button sprite and shows m_cAvatarPrice with the diamond icon and the
                // plain price.
                if (m_cHeroTable.PriceType[m_selectItem] == 0)
                {
                    m_sprBtnChoose.enabled = true;
                    m_sprBtnChoose.spriteName = "goumai_da";
                    m_sprBtnChoose.MakePixelPerfect();

                    m_cAvatarPrice.SetActive(false);
                    m_cRolePrice.SetActive(true);
                    m_labRolePrice.text = m_cHeroTable.Price[m_selectItem] + ".00";
                }
                else
                {
                    m_sprBtnChoose.enabled = false;

                    m_cAvatarPrice.SetActive(true);

                    m_cRolePrice.SetActive(false);
                    m_sprAvatarPrice.spriteName = m_cHeroTable.PriceType[m_selectItem] == 0 ? "RMB" : "main_diamond";
                    m_sprAvatarPrice.MakePixelPerfect();
                    m_labAvatarPrice.text = m_cHeroTable.PriceType[m_selectItem] == 0 ? m_cHeroTable.Price[m_selectItem] + ".00" : m_cHeroTable.Price[m_selectItem] + "";
                }
            }

            // Uses the same title rule as _Show: "title_0" for family 1, variant 0, and
            // "title_{ID}" for everything else.
            if (m_cHeroTable.ID == 1 && index == 0)
            {
                m_sprTitle.spriteName = "title_0";
            }
            else
            {
                m_sprTitle.spriteName = "title_" + m_cHeroTable.ID;
            }
            m_sprTitle.MakePixelPerfect();
        }
    }

    /// <summary>
    /// When the previewed variant is unlocked, it becomes the saved choice unless it already is.
    /// When it is locked, PriceType 0 starts a real-money payment and PriceType 1 spends diamonds
    /// or offers a diamond gift. Both unlock paths end by showing the purchase dialog, with
    /// s_delCallBack ready to restore the screen.
    /// </summary>
    private void OnChooseOrUnlock()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        HeroProperty hp = GameSetting.GetHeroProperty(new int[]{GameSetting.s_arrHeroSelect[0], m_selectItem});
        if (hp.Unlock == true)
        {
            SoundController.Play(0);
            if (GameSetting.s_arrHeroSelect[1] != m_selectItem)
            {
                m_cBtnChoose.isEnabled = false;
                m_sprBtnChoose.enabled = true;
                m_sprBtnChoose.spriteName = "role_yixuanze";
                m_sprBtnChoose.MakePixelPerfect();
                GameSetting.s_arrHeroSelect[1] = m_selectItem;
                GameSetting.SaveHeroSelect();
            }
        }
        else
        {
            if (m_cHeroTable.PriceType[m_selectItem] == 0)
            {
                SoundController.Play(0);
                MainApp.s_bPay = true;
                string productID = string.Empty;
                // The product ID depends only on the family (3, 4 or 5), not on the variant.
                if (GameSetting.s_arrHeroSelect[0] == 3)
                {
                    productID = "010";
                }
                else if (GameSetting.s_arrHeroSelect[0] == 4)
                {
                    productID = "012";
                }
                else if (GameSetting.s_arrHeroSelect[0] == 5)
                {
                    productID = "021";
                }
                GameSetting.CallPay(productID);
                // The model is hidden while the payment runs; the result handler below shows it
                // again.
                m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);

                // Captures hp, so a successful payment flips the unlock flag on the same
                // HeroProperty object and then saves it. The button is set to role_xuanze because
                // the variant is now unlocked but not yet chosen. _Hiden sets m_bFlag, and it is
                // cleared right after so the later _Show keeps the previewed variant instead of
                // resetting to the saved one.
                MainApp.s_delPayCallBack = delegate(bool flag)
                {
                    if (flag == true)
                    {
                        hp.Unlock = true;
                        GameSetting.SaveHeroProperty();

                        m_cBtnChoose.isEnabled = true;
                        m_sprBtnChoose.enabled = true;
                        m_sprBtnChoose.spriteName = "role_xuanze";
                        m_sprBtnChoose.MakePixelPerfect();
                        m_cAvatarPrice.SetActive(false);
                        m_cRolePrice.SetActive(false);

                        m_cPurchase.SetActive(true);

                        _Hiden();
                        m_bFlag = false;

                        s_delCallBack = delegate()
                        {
                            _Show();
                            m_cSelect.parent = m_arrAvatar[m_selectItem];
                            m_cSelect.localPosition = Vector3.zero;
                            m_cSelect.localScale = Vector3.one;
                            m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(true);
                            m_sprDesc.spriteName = "desc_" + GameSetting.s_arrHeroSelect[0] + "_" + m_selectItem;
                            m_sprDesc.MakePixelPerfect();
                            if (m_selectItem != 0)
                            {
                                m_cAvatarName.SetActive(true);
                                m_sprAvatarName.spriteName = "avatarname_" + GameSetting.s_arrHeroSelect[0] + "_" + m_selectItem;
                            }
                            else
                            {
                                m_cAvatarName.SetActive(false);
                            }
                        };
                    }
                    else
                    {
                        // On a failed payment, _Show runs with m_bFlag as it stands. If it is
                        // true, m_selectItem snaps back to the saved variant, and the marker and
                        // model lines below then follow that value.
                        _Show();
                        m_cSelect.parent = m_arrAvatar[m_selectItem];
                        m_cSelect.localPosition = Vector3.zero;
                        m_cSelect.localScale = Vector3.one;
                        m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(true);
                    }
                };
            }
            else if (m_cHeroTable.PriceType[m_selectItem] == 1)
            {
                // The diamond unlock happens immediately, with no payment callback. For example,
                // 800 diamonds and a price of 500 leave 300. It then goes through the same dialog
                // and _Hiden/m_bFlag sequence as the paid path.
                if (GameSetting.s_iDiamondNumber >= m_cHeroTable.Price[m_selectItem])
                {
                    SoundController.Play(4);
                    GameSetting.s_iDiamondNumber -= m_cHeroTable.Price[m_selectItem];
                    GameSetting.SaveDiamondNumber();
                    GUITopMono.UpdateData();
                   
                    hp.Unlock = true;
                    GameSetting.SaveHeroProperty();

                    m_cBtnChoose.isEnabled = true;
                    m_sprBtnChoose.enabled = true;
                    m_sprBtnChoose.spriteName = "role_xuanze";
                    m_sprBtnChoose.MakePixelPerfect();
                    m_cAvatarPrice.SetActive(false);
                    m_cRolePrice.SetActive(false);

                    m_cPurchase.SetActive(true);
                    m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);

                    _Hiden();
                    m_bFlag = false;

                    s_delCallBack = delegate()
                    {
                        _Show();
                        m_cSelect.parent = m_arrAvatar[m_selectItem];
                        m_cSelect.localPosition = Vector3.zero;
                        m_cSelect.localScale = Vector3.one;
                        m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(true);
                        m_sprDesc.spriteName = "desc_" + GameSetting.s_arrHeroSelect[0] + "_" + m_selectItem;
                        m_sprDesc.MakePixelPerfect();
                        if (m_selectItem != 0)
                        {
                            m_cAvatarName.SetActive(true);
                            m_sprAvatarName.spriteName = "avatarname_" + GameSetting.s_arrHeroSelect[0] + "_" + m_selectItem;
                        }
                        else
                        {
                            m_cAvatarName.SetActive(false);
                        }
                    };
                }
                else
                {
                    // With too few diamonds, the model is hidden and GUIOverFlowGift is shown with
                    // 0; a successful result adds 600 diamonds and refreshes the top bar.
                    SoundController.Play(0);
                    m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);
                    GUIOverFlowGift.Show(0,delegate(bool flag)
                    {
                        if (flag == true)
                        {
                            GameSetting.s_iDiamondNumber += 600;
                            GameSetting.SaveDiamondNumber();
                            GUITopMono.UpdateData();
                        }
                    });
                }
            }
        }
    }

    /// <summary>
    /// _Hiden sets m_bFlag, so when the role screen calls Show again, the preview resets to
    /// whatever variant is saved by then.
    /// </summary>
    public void OnChangeRole()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        SoundController.Play((int)SoundEffectType.SoundClick);
        _Hiden();
        GUIRole obj = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE) as GUIRole;
        obj.Show();
    }

    /// <summary>
    /// Opens the shop and, during the UI guide, advances the guide before hiding this screen.
    /// </summary>
    private void OnShopShow()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        GUIShop obj = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_SHOP) as GUIShop;
        obj.Show();
        if (GameSetting.s_bUINewGuide == true)
        {
            this.transform.root.GetComponent<GUIUIGuide>().UIGuide6_A();
        }
        Hiden();
    }

    private void OnMenuShow()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        SoundController.Play((int)SoundEffectType.SoundClick);
        Hiden();
        GUIMenu obj = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_MENU) as GUIMenu;
        obj.Show(null);
    }

    /// <summary>
    /// Needs the previewed variant to be unlocked and at least 1 power. A refusal hides the model
    /// behind a tip or a power-gift offer; a successful power gift sets power to 10. Otherwise it
    /// spends one power, resets the challenge record and loads the "SenceLoading" scene with
    /// "Scene_1" as the target.
    /// </summary>
    private void OnGameStart()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        SoundController.Play((int)SoundEffectType.SoundClick);
        HeroProperty hp = GameSetting.GetHeroProperty(new int[]{GameSetting.s_arrHeroSelect[0],m_selectItem});
        if (hp.Unlock==false)
        {
            m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);
            GUITips.ShowInfo("请先解锁该造型!",2,delegate(bool flag)
            {
                m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(true);
            });
            return;
        }

        if (GameSetting.s_iPowerNumber < 1)
        {
            m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);
            GUIPowerGift.Show(delegate(bool flag)
            {
                if (flag == true)
                {
                    GameSetting.s_iPowerNumber = 10;
                    GameSetting.SavePowerNumber();
                    GUITopMono.UpdateData();
                }
            });
            return;
        }

        // The countdown is reset to 1800 only when power is at its maximum, meaning this spend
        // takes it below max. With a max of 10: at power 10 the countdown becomes 1800 and power
        // becomes 9; at power 9, power becomes 8 and the countdown is left alone.
        if (GameSetting.s_iPowerNumber == GameSetting.s_iPowerMax)
        {
            GameSetting.s_fCountDown = 1800;
        }
        GameSetting.s_iPowerNumber--;

        _Hiden();
        GameSetting.s_TaskChallengeRecord = new TaskChallengeRecord(0, null, 0);
        GameInfo.ScenceName = "Scene_1";
        Application.LoadLevel("SenceLoading");
    }

    /// <summary>
    /// Applies the same unlock check as OnGameStart, but costs no power; it hides this screen and
    /// opens the map.
    /// </summary>
    private void OnChallenge()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        SoundController.Play((int)SoundEffectType.SoundClick);
        HeroProperty hp = GameSetting.GetHeroProperty(new int[] { GameSetting.s_arrHeroSelect[0], m_selectItem });
        if (hp.Unlock == false)
        {
            m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);
            GUITips.ShowInfo("请先解锁该造型!", 2, delegate(bool flag)
            {
                m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(true);
            });
            return;
        }
        _Hiden();
        GUIMap obj = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_MAP) as GUIMap;
        obj.Show();
    }

    private void OnRankingShow()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        SoundController.Play((int)SoundEffectType.SoundClick);
        Hiden();
        GUIRank obj = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_RANK) as GUIRank;
        obj.Show();
    }

    private void OnAchieve()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        SoundController.Play((int)SoundEffectType.SoundClick);
        Hiden();
        GUIAchieve obj = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ACHIEVE) as GUIAchieve;
        obj.Show();
    }

    private void OnTask()
    {
        if (MainApp.s_bPay == true)
        {
            return;
        }
        SoundController.Play((int)SoundEffectType.SoundClick);
        Hiden();
        GUITask obj = GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_TASK) as GUITask;
        obj.Show(true);
    }

    /// <summary>
    /// Clears the saved settings and quits, without checking s_bPay.
    /// </summary>
    private void OnClear()
    {
        GameSetting.ClearSetting();
        Application.Quit();
    }

    void _WaitShow(bool flag)
    {
        m_cWaiting.SetActive(flag);
    }

    /// <summary>
    /// Toggles the WAITING overlay through the current instance; it does nothing before Start has
    /// run.
    /// </summary>
    public static void WaitShow(bool flag)
    {
        if (ms_this!=null)
        {
            ms_this._WaitShow(flag);
        }
    }

    #region 界面显示隐藏
    /// <summary>
    /// For the current family, refreshes the three avatar sprites and moves the marker to the saved
    /// variant. It finds the HeroTable with a matching ID and sets the title, description and
    /// role-name sprites from it. It registers this screen's Show and Hiden with the top bar, then
    /// activates the screen.
    /// </summary>
    void _Show()
    {
        int index = 0;
        foreach (var each in m_arrAvatarSprite)
        {
            each.spriteName = "avatar_" + GameSetting.s_arrHeroSelect[0] + "_" + index;

            m_arrAvatarBtnSprite[index].normalSprite = "avatar_" + GameSetting.s_arrHeroSelect[0] + "_" + index;
            m_arrAvatarBtnSprite[index].hoverSprite = "avatar_" + GameSetting.s_arrHeroSelect[0] + "_" + index;
            m_arrAvatarBtnSprite[index].pressedSprite = "avatar_" + GameSetting.s_arrHeroSelect[0] + "_" + index;

            ++index;
        }

        // The marker goes to the saved variant s_arrHeroSelect[1], not to m_selectItem.
        m_cSelect.parent = m_arrAvatar[GameSetting.s_arrHeroSelect[1]];
        m_cSelect.localPosition = Vector3.zero;
        m_cSelect.localScale = Vector3.one;

        List<HeroTable> arrHeroTable = HeroTableManager.GetInstance().GetHeroTableList();
        foreach (HeroTable each in arrHeroTable)
        {
            if (each.ID == GameSetting.s_arrHeroSelect[0])
            {
                m_cHeroTable = each;
                if (GameSetting.s_arrHeroSelect[0] == 1 && GameSetting.s_arrHeroSelect[1] == 0)
                {
                    m_sprTitle.spriteName = "title_0";
                }
                else
                {
                    m_sprTitle.spriteName = "title_" + each.ID;
                }

                m_sprTitle.MakePixelPerfect();
                m_sprDesc.spriteName = "desc_" + each.ID + "_" + GameSetting.s_arrHeroSelect[1];
                m_sprDesc.MakePixelPerfect();
                m_sprRoleName.spriteName = "role_name_" + each.ID;
                m_sprRoleName.MakePixelPerfect();
            }
        }

        // The top bar receives this screen's static Show and Hiden, so it can bring the main
        // screen back or hide it.
        GUITopMono.TopShow(Show, Hiden);
        this.gameObject.SetActive(true);

        // When coming back after _Hiden, the saved variant's model is reactivated and the preview,
        // choose button and price widgets are reset to the "already chosen" state. m_bFlag stays
        // true afterwards.
        if (m_bFlag == true)
        {
            m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, GameSetting.s_arrHeroSelect[1]].SetActive(true);

            m_selectItem = GameSetting.s_arrHeroSelect[1];
            m_cBtnChoose.isEnabled = false;
            m_sprBtnChoose.enabled = true;
            m_sprBtnChoose.spriteName = "role_yixuanze";
            m_sprBtnChoose.MakePixelPerfect();

            m_cAvatarPrice.SetActive(false);
            m_cRolePrice.SetActive(false);
        }

        // The name label follows m_selectItem, which the block above may just have reset.
        if (m_selectItem != 0)
        {
            m_cAvatarName.SetActive(true);
            m_sprAvatarName.spriteName = "avatarname_" + GameSetting.s_arrHeroSelect[0] + "_" + m_selectItem;
        }
        else
        {
            m_cAvatarName.SetActive(false);
        }
    }

    /// <summary>
    /// Hides the model at m_selectItem, so it must run before m_selectItem changes; otherwise a
    /// different model would stay visible after the screen is gone.
    /// </summary>
    void _Hiden()
    {
        m_bFlag = true;
        this.gameObject.SetActive(false);
        m_arrHero[GameSetting.s_arrHeroSelect[0] - 1, m_selectItem].SetActive(false);
    }

    /// <summary>
    /// 隐藏界面
    /// </summary>
    public static void Hiden()
    {
        if (ms_this != null)
        {
            ms_this._Hiden();
        }
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    public static void Show()
    {
        if (ms_this != null)
        {
            ms_this._Show();
        }
    }
    #endregion

    /// <summary>
    /// Drops the widget references, then asks Unity to unload unused assets and forces a garbage
    /// collection.
    /// </summary>
    private void OnDestroy()
    {
        m_cAvatarPrice = null;
        m_cBtnChoose = null;
        m_cGift = null;
        m_cHeroTable = null;
        m_cName = null;
        m_cNewPlayerGift = null;
        m_cPriceType = null;
        m_cPriceType = null;
        m_cPurchase = null;
        m_cRolePrice = null;
        m_cRunGift = null;
        m_cSelect = null;
        m_cWaiting = null;
        m_sprBtnChoose = null;
        m_sprAvatarPrice = null;
        m_sprBuyNewPlayerGift = null;
        m_sprDesc = null;
        m_sprRoleName = null;
        m_sprTitle = null;
        m_labAvatarPrice = null;
        m_labRolePrice = null;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
