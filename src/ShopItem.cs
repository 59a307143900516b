/*
 * Displays one shop entry. Awake caches the price label, price-type sprite, description label and
 * the head and name sprites from the row prefab, and SetData fills them from a ShopData. GUIShop
 * instantiates one row per entry and calls SetData right after, by which point Unity has already
 * run Awake on an active instance.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour {

    UILabel m_labPrice;
    UILabel m_labDesc;
    UISprite m_sprPriceType;
    UISprite m_sprHead;
    UISprite m_sprName;

	// Use this for initialization
	void Awake () {
        Transform trans = this.transform;
        Transform tmpTrans = trans.FindChild("lab_desc");
        m_labDesc = tmpTrans ? tmpTrans.GetComponent<UILabel>() : null;

        tmpTrans = trans.FindChild("head/pricenum");
        m_labPrice = tmpTrans ? tmpTrans.GetComponent<UILabel>() : null;
        tmpTrans = trans.FindChild("head/pricetype");
        m_sprPriceType = tmpTrans ? tmpTrans.GetComponent<UISprite>() : null;

        tmpTrans = trans.FindChild("head");
        m_sprHead = tmpTrans ? tmpTrans.GetComponent<UISprite>() : null;

        tmpTrans = trans.FindChild("name");
        m_sprName = tmpTrans ? tmpTrans.GetComponent<UISprite>() : null;

        trans = null;
        tmpTrans = null;
	}
    /// <summary>
    /// Price text and currency sprite follow PriceType. Money prices get a ".00" suffix, so a price
    /// of 6 shows "6.00", while diamond and gold prices show the bare number. An unmatched type
    /// only logs, leaving the previous text.
    /// </summary>
    public void SetData(ShopData sd)
    {
        switch (sd.PriceType)
        {
            case (int)PayType.Money:
                m_labPrice.text = sd.Price.ToString() + ".00";
                m_sprPriceType.spriteName = "RMB";
                break;
            case (int)PayType.Diamond:
                m_labPrice.text = sd.Price.ToString();
                m_sprPriceType.spriteName = "diamond";
                break;
            case 2:
                m_labPrice.text = sd.Price.ToString();
                m_sprPriceType.spriteName = "gold";
                break;
            default:
                Debug.Log("pricetype is error!");
                break;
        }

        m_sprPriceType.MakePixelPerfect();

        // The description comes from GoodsType. Gold, diamond and energy show GoodsNumber with a
        // unit, while the other types use fixed text that does not read GoodsNumber.
        switch (sd.GoodsType)
        {
            case (int)GoodsType.Gold:
                m_labDesc.text = sd.GoodsNumber.ToString() + "金币";
                break;
            case (int)GoodsType.Diamond:
                m_labDesc.text = sd.GoodsNumber.ToString() + "钻石";
                break;
            case (int)GoodsType.Energy:
                // Energy with exactly 10 gets its own wording; otherwise, for example, 5 shows "5"
                // followed by the energy unit.
                if (sd.GoodsNumber == 10)
                {
                    m_labDesc.text = "回复10点体力"; 
                }
                else
                {
                    m_labDesc.text = sd.GoodsNumber.ToString() + "体力";
                }
                break;
            case (int)GoodsType.Revive:
                m_labDesc.text = "1个绿蘑菇";
                break;
            case (int)GoodsType.Life:
                m_labDesc.text = "4个红蘑菇";
                break;
            case (int)GoodsType.Magnet:
                m_labDesc.text = "5个磁铁";
                break;
            case (int)GoodsType.DoubleGold:
                m_labDesc.text = "游戏内获得金币加倍";
                break;
            case (int)GoodsType.Random:
                m_labDesc.text = "随机获得20~90钻石";
                break;
            default:
                Debug.Log("goodstype is error!");
                break;
        }

        // Both images are looked up by the entry ID: TypeID 20001 uses sprite "20001" for the head
        // and "name_20001" for the name.
        m_sprHead.spriteName = sd.TypeID.ToString();
        m_sprHead.MakePixelPerfect();
        m_sprName.spriteName = "name_" + sd.TypeID.ToString();
        m_sprName.MakePixelPerfect();
     }
}
