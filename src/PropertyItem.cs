/*
 * Shows one property item that can be bought, and performs the purchase on click. Awake finds the
 * child sprites, labels and buy button by path and hooks the button to OnBuy. SetData must be
 * called with a PropertyData before any click, because OnBuy reads the stored m_pd. A purchase
 * checks and deducts the diamond or gold balance held in GameSetting and saves it. It then raises
 * the item count on the label and in GameSetting.s_dicPropertyInfo, which is saved as well.
 */
using UnityEngine;

public class PropertyItem : MonoBehaviour
{
    UISprite m_sprHead = null;
    UISprite m_sprPrice = null;
    UISprite m_sprName = null;
    UILabel m_labDesc = null;
    UILabel m_labPrice = null;
    UILabel m_labPropNumber = null;

    PropertyData m_pd = null;

    /// <summary>
    /// Each lookup leaves its field null when the child path is missing, and SetData later uses the
    /// label and sprite fields without checking them.
    /// </summary>
    void Awake()
    {
        Transform trans = this.transform;
        Transform temp = trans.FindChild("spr_head");
        m_sprHead = temp ? temp.GetComponent<UISprite>() : null;
        temp = trans.FindChild("spr_head/lab_num");
        m_labPropNumber = temp ? temp.GetComponent<UILabel>() : null;
        temp = trans.FindChild("btn_buy");
        UIButton btnBuy = temp ? temp.GetComponent<UIButton>() : null;
        if(btnBuy)
        {
            EventDelegate.Add(btnBuy.onClick, OnBuy);
        }
        temp = trans.FindChild("spr_head/spr_price");
        m_sprPrice = temp ? temp.GetComponent<UISprite>() : null;
        temp = trans.FindChild("spr_head/lab_price");
        m_labPrice = temp ? temp.GetComponent<UILabel>() : null;
        temp = trans.FindChild("lab_desc");
        m_labDesc = temp ? temp.GetComponent<UILabel>() : null;
        temp = trans.FindChild("name");
        m_sprName = temp ? temp.GetComponent<UISprite>() : null;
    }

    public void SetData(PropertyData pd)
    {
        m_pd = pd;
        // The head sprite is named by the type ID, so TypeID 3 shows sprite "3" and a name sprite
        // "name_3".
        m_sprHead.spriteName = pd.TypeID.ToString();
        m_sprHead.MakePixelPerfect();
        // Price types other than 0, 1 and 2 leave the price sprite unchanged, though it is still
        // resized.
        if (pd.PriceType == 1)//讌ｻ遷ｳ
        {
            m_sprPrice.spriteName = "diamond";
        }
        else if (pd.PriceType == 2)//驥疲ｸ
        {
            m_sprPrice.spriteName = "gold";
        }else if(pd.PriceType == 0)//莨壼多
        {
            m_sprPrice.spriteName = "RMB";
        }
        m_sprPrice.MakePixelPerfect();
        m_labDesc.text = pd.Desc;
        m_labPrice.text = pd.Price.ToString();
        m_labPropNumber.text = pd.Number.ToString();
        m_sprName.spriteName = "name_" + pd.TypeID.ToString();
        m_sprName.MakePixelPerfect();
    }

    void OnBuy()
    {
        if(m_pd.PriceType == 1)//讌ｻ遷ｳ
        {
            if (GameSetting.s_iDiamondNumber < m_pd.Price)
            {
                SoundController.Play(2);
                Debug.Log("Diamond is not enough!");
                // When diamonds are short, nothing is deducted and a gift dialog of kind 0 opens;
                // accepting it adds 600 diamonds, saves them and refreshes the top bar, but the
                // item is not bought.
                GUIOverFlowGift.Show(0, delegate(bool flag)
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
            GameSetting.s_iDiamondNumber -= m_pd.Price;
            GameSetting.SaveDiamondNumber();
        }else if(m_pd.PriceType == 2)//驥疲ｸ
        {
            if(GameSetting.s_iGoldNumber < m_pd.Price)
            {
                SoundController.Play(2);
                Debug.Log("Gold is not enough!");
                // Same as the diamond case, with dialog kind 1 and 200000 gold granted on
                // acceptance.
                GUIOverFlowGift.Show(1, delegate(bool flag)
                {
                    if (flag)
                    {
                        GameSetting.s_iGoldNumber += 200000;
                        GameSetting.SaveGoldNumber();
                        GUITopMono.UpdateData();
                    }
                });
                return;
            }
            GameSetting.s_iGoldNumber -= m_pd.Price;
            GameSetting.SaveGoldNumber();
        }
        // Reached after a deduction succeeds, and also directly for price types other than 1 and
        // 2, which charge nothing here.
        SoundController.Play(4);
        GUITopMono.UpdateData();
        // The count is raised on the PropertyData object itself and written into the saved
        // dictionary under TypeID; the indexer adds the key if it is absent.
        m_pd.Number++;
        m_labPropNumber.text = m_pd.Number.ToString();
        GameSetting.s_dicPropertyInfo[m_pd.TypeID] = m_pd.Number;
        GameSetting.SavePropertyInfo();
    }

    /// <summary>
    /// Clears references so the destroyed item holds no sprites, labels or data.
    /// </summary>
    void OnDestroy()
    {
        m_sprHead = null;
        m_sprPrice = null;
        m_sprName = null;
        m_labDesc = null;
        m_labPrice = null;
        m_labPropNumber = null;
        m_pd = null;
    }
}
