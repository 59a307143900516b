/*
 * Runs a gift purchase popup, reached through the static Show, which forwards to the instance
 * stored at its latest Awake. Awake wires the back and buy buttons and places the buy button 300
 * units above the screen's bottom edge. Then it hides the popup. While MainApp.s_bPay is set, both
 * buttons do nothing after their sound. Closing re-enables a hero model in GUIMainMono.m_arrHero
 * for whichever screen is active.
 */
using UnityEngine;

public class GUIOverFlowGift : MonoBehaviour
{
	private UISprite	m_sprType;

	private static GUIOverFlowGift	ms_this;

	private int m_iType;
	
	private MainApp.PayCallBack	m_delBuyCallBack;
	private GameObject			m_cMain;

	void Awake()
	{
		ms_this = this;
		
		Transform	t = transform;
		
		Transform	temp = t.FindChild("btn_back");
		UIButton	b = temp ? temp.GetComponent<UIButton>() : null;
		if(b)
		{
			EventDelegate.Add(b.onClick, OnBack);
		}
		
		temp = t.FindChild("btn_buy");
		temp.localPosition = new Vector3(0, 300 - UIData.ScrrenHeight/2, 0);
		b = temp ? temp.GetComponent<UIButton>() : null;
		if(b)
		{
			EventDelegate.Add(b.onClick, OnBuy);
		}

		temp = t.parent.FindChild("UI_MAIN");
		m_cMain = temp ? temp.gameObject : null;
		
		temp = t.FindChild("type");
		m_sprType = temp ? temp.GetComponent<UISprite>() : null;

		// Hidden only after Awake has stored ms_this, so Show works while the popup is inactive.
		this.gameObject.SetActive(false);
	}

	void OnBuy()
	{
		// 音效
		SoundController.Play(0);
		
		if(MainApp.s_bPay)
		{
			return;
		}
		MainApp.s_bPay = true;
		// Type 0 pays with "005" and any other type with "004". The callback is stored after the
		// pay call.
		GameSetting.CallPay(m_iType == 0 ? "005" : "004");
		MainApp.s_delPayCallBack  = m_delBuyCallBack;
	}

	void OnBack()
	{
		// 音效
		SoundController.Play((int)SoundEffectType.SoundClick);
		
		if(MainApp.s_bPay)
		{
			return;
		}
		if(m_cMain.activeSelf)
		{
			// On the main screen the hero shown uses the first selected hero and the main screen's
			// selected item. On the role screen it uses column 0.
			GUIMainMono.m_arrHero[GameSetting.s_arrHeroSelect[0]-1, m_cMain.GetComponent<GUIMainMono>().SelectItem].SetActive(true);
		}
		else if( (GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE) as GUIRole).IsShow())
		{
			GUIMainMono.m_arrHero[(GUIManager.GetInstance().GetGUI(GUI_DEFINE.GUIID_ROLE) as GUIRole).SelectRole-1, 0].SetActive(true);
		}
		this.gameObject.SetActive(false);
	}
	
	public void _Show(int type, MainApp.PayCallBack callback)
	{
	
		m_iType = type;
		m_delBuyCallBack = callback;
		
		this.gameObject.SetActive(true);
		// 	新手礼包_short 		zuanshilibao 
		// 	每日礼包_short		jinbilibao		
		m_sprType.spriteName = type == 0 ? "zuanshilibao" : "jinbilibao";
		m_sprType.MakePixelPerfect();
		
	}

	public static void Show(int type, MainApp.PayCallBack callback)
	{
		// Before any instance has woken, Show does nothing.
		if(ms_this == null)
		{
			return;
		}
		ms_this._Show(type, callback);
		
	}
	void OnDestroy()
	{
		m_cMain	= null;
		m_sprType = null;
	}
}
