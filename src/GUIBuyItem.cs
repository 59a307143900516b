/*
 * Runs a purchase popup for a currency pack. InitBuyItemInfo chooses a product code string and
 * icon from the currency type, hooks both buttons, and shows the popup. ConfirmBug sends the
 * payment request at most once until CloseBug or a new InitBuyItemInfo clears isOpen. CallPay
 * stores the code in GameSetting.s_strPayType and calls a Java method "Pay" on the current Android
 * activity; any exception is logged. CloseBug hides the popup, resumes the game through the
 * "Player" object, and shows the resume label.
 */
using UnityEngine;
using System;

public class GUIBuyItem : MonoBehaviour
{
    private string m_count;

    UISprite itemSpr;
    public UISprite itemTypeSpr;

    public UIButton buyBtn;
    public UIButton closeBtn;

    private MainApp2 m_MainApp;

    private bool isOpen;
    // Use this for initialization
    void Start()
    {
        m_MainApp = GameObject.Find("UI Root").GetComponent<MainApp2>();
    }

    public void InitBuyItemInfo(int currecyType)
    {
        isOpen = false;
        if (null == m_MainApp)
        {
            m_MainApp = GameObject.Find("UI Root").GetComponent<MainApp2>();
        }

        // Currency types other than 1 and 2 leave the code and icon from the previous call
        // unchanged.
        if (currecyType == 1)
        {
            m_count = "005";
            itemTypeSpr.spriteName = "zuanshilibao";
        }
        else if (currecyType == 2)
        {
            m_count = "004";
            itemTypeSpr.spriteName = "jinbilibao";
        }

        EventDelegate.Add(buyBtn.onClick, ConfirmBug);
        EventDelegate.Add(closeBtn.onClick, CloseBug);

        this.gameObject.SetActive(true);
    }

    //购买
    void ConfirmBug()
    {
        m_MainApp.IgnoreUseItem();

        // This guard blocks repeated payment calls while a request from this popup is still open.
        if (isOpen)
        {
            return;
        }
        isOpen = true;
        CallPay(m_count);
    }

    public void CallPay(string Money)
    {
        GameSetting.s_strPayType = Money;
        try
        {
            using (AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo_2 = jo.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    jo_2.Call("Pay", Money);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

    //取消
    public void CloseBug()
    {
        m_MainApp.IgnoreUseItem();

        this.gameObject.SetActive(false);
        isOpen = false;
        GameObject.Find("Player").SendMessage("CCallJsResumeGame", SendMessageOptions.DontRequireReceiver);
        m_MainApp.ShowResumeGameLab();
    }
}
